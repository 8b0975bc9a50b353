/*
 * Applies the saved skin material to this character and can play a sit or run animation when the
 * object is enabled. In run mode the object also moves forward and deactivates itself after two
 * seconds.
 */
using System;
using UniRx;
using UnityEngine;

public class SkinInit : MonoBehaviour {

	[SerializeField] private Material[] skins;
	[SerializeField] private bool run = false;
	[SerializeField] private bool sit = false;

	void Start() {
		// Polls the saved skin number every fixed update. DistinctUntilChanged applies the
		// material on the first poll and afterwards only when the number changes.
		Observable.EveryFixedUpdate()
			.Select(_ => SaveGame.SaveProfileManager.skin.Number)
			.DistinctUntilChanged()
			.Subscribe(num => {
				var s = GetComponentInChildren<SkinnedMeshRenderer>();
				// Renderer.materials returns a copy, so the edit takes effect only when the array
				// is assigned back.
				var meshMaterials = s.materials;
				meshMaterials[0] = skins[SaveGame.SaveProfileManager.skin.Number];
				s.materials = meshMaterials;
			}).AddTo(this);
	}

	private void OnEnable() {
		if (sit)
			GetComponentInChildren<Animator>().SetTrigger("Sit");
		if (run) {
			GetComponentInChildren<Animator>().SetTrigger("Run");
			Run();
		}
	}

	private void Run() {
		GetComponentInChildren<Animator>().SetTrigger("Run");

		// Moves 3 units per second along the facing direction, for example 0.06 units per 0.02 s
		// step, until the object is disabled.
		Observable.EveryFixedUpdate()
			.TakeUntilDisable(this)
			.Select(_ => transform)
			.Subscribe(t => t.position += t.forward * 3 * Time.fixedDeltaTime)
			.AddTo(this);

		// Deactivating the object also ends the movement stream through TakeUntilDisable.
		Observable.Timer(TimeSpan.FromSeconds(2))
			.Subscribe(_ => {
				gameObject.SetActive(false);
			})
			.AddTo(this);
	}
}

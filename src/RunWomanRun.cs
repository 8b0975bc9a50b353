/*
 * Runs a minigame with a woman character who holds vegetables. Start moves the player to the start
 * point, sets a NumerousGoalsTask for GoalCount and swaps the idle camera for the scene camera. It
 * also starts timers that put a random vegetable in HandTransform and release it about 0.8 s
 * later. Clicking her body plays a hurt sound. OnDestroy destroys the objects in the static
 * _cutShit list and every FoodTrigger object, and gives the player back the joystick and idle
 * camera.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TaskSystem;
using Tools;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.SceneManagement;

public class RunWomanRun : MonoBehaviour
{
    [SerializeField]
    private Camera sceneCam;

    public List<GameObject> VegetablesPrefab;
    public Transform HandTransform;

    [SerializeField]
    private Transform _startPosition;

    [SerializeField]
    [Range(0, 30)]
    private int GoalCount = 20;

    [SerializeField]
    private TaskUI ui;

    public static Camera fixedCam { get; private set; }
    private Animator _animator;

    static public List<GameObject> _cutShit;
    GameObject _vegatableInHand;
    
    void Start()
    {
        Player.Instance.transform.position = _startPosition.position;
        Player.Instance.transform.rotation = _startPosition.rotation;
        Player.CurrentTask = new TaskSystem.NumerousGoalsTask(GoalCount, ui);

        _animator = GetComponent<Animator>();
        _cutShit = new List<GameObject>();

        _animator.SetTrigger("Grab");

        Player.IdleCamera.gameObject.SetActive(false);
        sceneCam.gameObject.SetActive(true);
        fixedCam = sceneCam;

        Observable.Timer(System.TimeSpan.Zero, System.TimeSpan.FromSeconds(1.667f))
            .Subscribe(_ => SpawnVegetable())
            .AddTo(this);
        Observable.Timer(System.TimeSpan.FromSeconds(.8f), System.TimeSpan.FromSeconds(1.6667f))
            .Subscribe(_ => DropVegetable())
            .AddTo(this);

        // Filled in by the raycast inside the first Where and read by the later steps, which
        // depend on that order.
        RaycastHit hres = default(RaycastHit);
        // Hits on a FoodTrigger or on this object's own collider are dropped. Only colliders with
        // a RunWomanRun in their parent chain pass, and the sound plays at most once every 3
        // seconds.
        TouchControls.ObservableClick
            .Select(x => new Vector3(x.x, x.y))
            .Where(x => x.RaycastFromScreen(fixedCam, out hres, 100))
            .Where(_ => hres.collider.GetComponent<FoodTrigger>() == false)
            .Where(_ => hres.collider.GetComponent<RunWomanRun>() == false)
            .Select(_ => hres.collider.GetComponentInParent<RunWomanRun>())
            .Where(x => x)
            .ThrottleFirst(System.TimeSpan.FromSeconds(3))
            .Subscribe(_ => AudioManager.Instance.Play("WomanHurt"))
            .AddTo(this);
    }

    private void SpawnVegetable()
    {
        // A tick is skipped while a vegetable is still held, so the hand holds at most one.
        if (_vegatableInHand)
            return;
        _vegatableInHand = Instantiate(VegetablesPrefab[UnityEngine.Random.Range(0, VegetablesPrefab.Count)]);
        // With gravity off, the vegetable stays at the hand's origin while it is parented there.
        _vegatableInHand.GetComponent<Rigidbody>().useGravity = false;
        _vegatableInHand.transform.SetParent(HandTransform);
        _vegatableInHand.transform.localPosition = Vector3.zero;
    }
    private void DropVegetable()
    {
        if (!_vegatableInHand)
            return;
        _vegatableInHand.transform.SetParent(null);
        _vegatableInHand.GetComponent<Rigidbody>().useGravity = true;
        _vegatableInHand = null;
    }

    private void OnDestroy()
    {
        _cutShit.ForEach(x => Destroy(x));
        _cutShit.Clear();
        Player.Instance.StartUsingJoy();
        Player.IdleCamera.gameObject.SetActive(true);
        FindObjectsOfType<FoodTrigger>()
            .ToList()
            .ForEach(x => Destroy(x.gameObject));
    }
}

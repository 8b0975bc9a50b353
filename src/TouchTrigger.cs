/*
 * Pickup whose effect runs through a zero-delay timer: a target advances the current task and
 * hides itself, while a non-target plays a sound and hides itself.
 */
using System;
using UnityEngine;
using UniRx;
using TaskSystem;

public class TouchTrigger : PowerUp
{
    /// <summary>
    /// Defaults to true, which picks the task branch; cleared in the inspector, it picks the sound
    /// branch.
    /// </summary>
    [SerializeField] private bool _isTarget = true;
    public int value;
    protected override IDisposable GetEffect(Collider other)
    {
        if (_isTarget)
        {
            return Observable.Timer(TimeSpan.Zero).Subscribe(_ =>
            {
                var t = Player.CurrentTask as NumerousGoalsTask;
                t++;
                gameObject.SetActive(false);
            });
        }
        else
        {
            return Observable.Timer(TimeSpan.Zero).Subscribe(_ =>
            {
                AudioManager.Instance.Play("DogEnd");
                gameObject.SetActive(false);
            });
        }
    }
}

using System;
using UnityEngine;
using UniRx;

public class SpeedUp : PowerUp
{ 
    private IDisposable _cooldown;
    private static IDisposable _activeSlow;

    [Range(0.1f, 5f)] public float speedMultiplyer = 1f;
    [Range(1f, 10f)] public float period = 5f;

    protected override IDisposable GetEffect(Collider other)
    {
        // Returns an empty subscription so AddTo still has something to hold.
        if (_cooldown != null)
            return Observable.Timer(TimeSpan.Zero).Subscribe();

        // The multiplier is copied so the restore divides by the same factor, e.g. 0.5 halves
        // speed, then the 5 s timer doubles it back.
        var mult = speedMultiplyer;

        var p = Player.Instance;
        Player.Instance.Velocity *= speedMultiplyer;
        AudioManager.Instance.Play("ManHurt");
        var disp = Observable.Timer(TimeSpan.FromSeconds(period))
            .Subscribe(
                _ =>
                {
                    // Guards against division by zero.
                    if (mult == 0f) { return; }
                    p.Velocity /= mult;
                    _activeSlow = null;
                    _cooldown = null;
                }
            );

        _activeSlow = disp;
        _cooldown = disp;
        return disp;
    }
}

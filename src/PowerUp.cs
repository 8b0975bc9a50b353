/*
 * Base pickup: a collider under a Player entering the trigger gets the subclass effect, whose
 * subscription then lives as long as that player.
 */
using UnityEngine;
using UniRx;

public class PowerUp : MonoBehaviour
{
    protected virtual System.IDisposable GetEffect(Collider other)
    {
        throw new System.NotImplementedException("AbstractEffect");
    }

    protected virtual void OnTriggerEnter(Collider other)
    {
        var player = other.GetComponentInParent<Player>();

        if (player)
            GetEffect(other).AddTo(player);
    }
}

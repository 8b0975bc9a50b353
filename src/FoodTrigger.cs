/*
 * Lets a food object be cut by tapping it: every instance listens to the shared click stream,
 * raycasts each click from the fixed camera, and reacts only when the hit collider carries this
 * same instance. A hit spawns two cut copies, plays a sound and destroys the object, and any
 * destruction advances the current task when it is a numerous-goals task.
 */
using System.Linq;
using UnityEngine;
using UniRx;
using Tools;

/// <summary>
/// Every instance subscribes to the global click stream until this object is destroyed.
/// </summary>
public class FoodTrigger : MonoBehaviour
{
    [SerializeField] private GameObject _cutVersion;
    private void Awake()
    {
        // Where writes the hit and the next Select reads it for the same click, so those two steps
        // must stay in this order.
        RaycastHit hres = default(RaycastHit);
        TouchControls.ObservableClick.Select(x => new Vector3(x.x, x.y))
                                     .Where(x => x.RaycastFromScreen(RunWomanRun.fixedCam, out hres, 100))
                                     .Select(_ => hres.collider.GetComponent<FoodTrigger>())
                                     .Subscribe(x =>
                                     {
                                         if (x != null && x == this)
                                         {
                                             RunWomanRun._cutShit.Add(Instantiate(_cutVersion, transform.position, Quaternion.identity));
                                             // The second copy is turned 180 degrees about Y, so
                                             // the pair face opposite ways.
                                             RunWomanRun._cutShit.Add(Instantiate(_cutVersion, transform.position, Quaternion.Euler(new Vector3(0,  180, 0))));
                                             AudioManager.Instance.Play("Knife");
                                             Destroy(gameObject);
                                         }
                                     })
                                     .AddTo(this);
    }

    private void OnDestroy()
    {
        if(Player.CurrentTask is TaskSystem.NumerousGoalsTask s)
        {
            s++;
        }
    }
}

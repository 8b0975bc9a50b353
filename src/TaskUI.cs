using TaskSystem;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class TaskUI : MonoBehaviour, ITaskUI
{
    [SerializeField] private Text progress;
    [SerializeField] private GameObject win, lose;

    public bool IsActive
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }

    public IObserver<Pair<int>> SubscribeUIUpdates()
    {
        return Observer.Create<Pair<int>>(p => progress.text = p.Current.ToString());
    }

    public void ShowResult(bool succes)
    {
        (succes ? win : lose).SetActive(true);
    }
}

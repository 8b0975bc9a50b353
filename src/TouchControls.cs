using UniRx;
using UnityEngine;

public static class TouchControls
{
    // Screen point of each press.
    public static IObservable<Vector2> ObservableClick => Observable.EveryUpdate()
        .Where(_ => Input.GetMouseButtonDown(0))
        .Select(_ => (Vector2)Input.mousePosition);

    // Pointer movement since the previous frame while the button is held, zero moves left out.
    public static IObservable<Vector2> ObservableDrag => Observable.EveryUpdate()
        .Select(_ => Input.GetMouseButton(0) ? (Vector2)Input.mousePosition : (Vector2?)null)
        .Pairwise()
        .Where(p => p.Previous.HasValue && p.Current.HasValue)
        .Select(p => p.Current.Value - p.Previous.Value)
        .Where(d => d.sqrMagnitude > 0);
}

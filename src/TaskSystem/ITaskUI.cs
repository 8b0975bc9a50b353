/*
 * Task UI contract: active flag, integer-pair update observer, and result display.
 */
using UnityEngine;

namespace TaskSystem
{
    public interface ITaskUI
    {
        bool IsActive { get; set; }

        UniRx.IObserver<UniRx.Pair<int>> SubscribeUIUpdates();
        void ShowResult(bool succes);
    }
}

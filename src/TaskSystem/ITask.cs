/*
 * Task contract: an observable TaskResolution status, completion and failure callbacks, condition
 * setup.
 */
using System;

namespace TaskSystem
{
	public interface ITask
	{
        // properties
		UniRx.IObservable<TaskResolution> Status { get; }

        // methods
		void OnCompletion();
		void OnFailure();
        void SetupConditions();

	}
}

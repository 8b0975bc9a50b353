using UniRx;

namespace TaskSystem
{
	public class NumerousGoalsTask : AbstractTask
	{
		private readonly int _goal;
		private int _count;
		private IObserver<Pair<int>> _progress;

		public NumerousGoalsTask(int goal, ITaskUI ui)
		{
			_goal = goal;
			this.ui = ui;
			SetupConditions();
		}

		public override void SetupConditions()
		{
			base.SetupConditions();
			ui.IsActive = true;
			_progress = ui.SubscribeUIUpdates();
			_progress.OnNext(new Pair<int>(_count, _count));
			// ReactiveProperty skips repeated values, so each result runs once.
			_status.Subscribe(s =>
			{
				if (s == TaskResolution.Completed)
					OnCompletion();
				else if (s == TaskResolution.Failed)
					OnFailure();
			});
		}

		public static NumerousGoalsTask operator ++(NumerousGoalsTask t)
		{
			if (t == null || t._status.Value != TaskResolution.InProgress)
				return t;
			t._count++;
			t._progress.OnNext(new Pair<int>(t._count - 1, t._count));
			if (t._count >= t._goal)
				t._status.Value = TaskResolution.Completed;
			return t;
		}
	}
}

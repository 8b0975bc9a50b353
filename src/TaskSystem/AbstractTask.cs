/*
 * Base for tasks that publish their resolution through an observable status and handle winning or
 * losing. Completion logs a win, adds 100 money and shows a success result; failure logs a loss
 * and shows a failure result.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;

namespace TaskSystem
{
	public abstract class AbstractTask : ITask
	{
		protected ITaskUI ui;
		protected ReactiveProperty<TaskResolution> _status;
		//---------------------------------------------------------------------
		protected AbstractTask() {}
		public UniRx.IObservable<TaskResolution> Status
		{
			get
			{
				// Returns null until SetupConditions has created the property.
				return _status;
			}
		}
		//---------------------------------------------------------------------
		public virtual void OnCompletion()
		{
			// The level number is the mini-game index: build index 5 logs "Win Level 3".
			App42Analytics.App42Display.Instance.pSetEventStr ("Win Level " + StaticSceneManager.MiniGames.Current.Value.GetMiniGameIdx());
			SaveGame.SaveProfileManager.Money.Value += 100;
			// Requires ui to be set beforehand, since nothing in this class assigns it.
			ui.ShowResult(true);
		}
		public virtual void OnFailure()
		{
			App42Analytics.App42Display.Instance.pSetEventStr ("Lose Level " + StaticSceneManager.MiniGames.Current.Value.GetMiniGameIdx());
			ui.ShowResult(false);
		}

		public virtual void SetupConditions() {
			_status = new ReactiveProperty<TaskResolution>(TaskResolution.InProgress);
		}
	}
}

/*
 * Starts an SDK from an API key, reporting success or failure by event.
 */
using System;
using UnityEngine;

namespace Tutela
{
	public interface ITutelaSDK
	{
		event EventHandler Initialized;
		event EventHandler<FailedToInitializeEventArgs> FailedToInitialize;

		void InitializeWithApiKey (string apiKey);
	}
}

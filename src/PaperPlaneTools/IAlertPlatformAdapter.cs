namespace PaperPlaneTools {
using System;
using UnityEngine;
	/// <summary>
	/// Represents an adapter for platform-specific operations.
	/// </summary>
	public interface IAlertPlatformAdapter {
		/// <summary>
		/// Sets an Action to perform on the dismissal of the current Alert.
		/// </summary>
		/// <param name="action">The Action to perform on dismissal.</param>
		void SetOnDismiss(Action action);

		/// <summary>
		/// Shows the specified Alert.
		/// </summary>
		/// <param name="alert">The Alert to show.</param>
		void Show(Alert alert);

		/// <summary>
		/// Dismisses the current Alert.
		/// </summary>
		void Dismiss();

		/// <summary>
		/// Called when a platform-specific event occurs.
		/// </summary>
		/// <param name="name">The name of the event.</param>
		/// <param name="value">The value passed with the event.</param>
		void HandleEvent(string name, string value);
	}
}

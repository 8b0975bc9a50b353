namespace Analytics
{
	/// <summary>Defines logging level for state of the SDK instance.</summary>
	public enum LogLevel
	{

		/// <summary>Logs no messages.</summary>
		None,

		/// <summary>Logs only critical messages. Good for debugging of the integration.</summary>
		CriticalOnly,

		/// <summary>Logs everything.</summary>
		Debug,

		/// <summary>Is not used.</summary>
		All
	}
}

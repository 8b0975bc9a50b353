namespace Analytics
{
	/// <summary>Returns result of recording the event.</summary>
	public enum EventRecordStatus
	{
		/// <summary>
		/// Failed is 0, the default of an unset status.
		/// </summary>
		Failed,
		Recorded,
		UniqueCountExceeded,
		ParamsCountExceeded,
		LogCountExceeded,
		LoggingDelayed
	}
}

/// <summary>
/// Each override logs its tap event before running the base action.
/// </summary>
public class PopUpPause : PopUp 
{
	public override void GoToMenu()
	{
		EventTracker.Instance.pSetEventStr ("Tap Menu PW");
		base.GoToMenu ();
	}

	public override void GoToShop()
	{
		EventTracker.Instance.pSetEventStr ("Tap Shop PW");
		base.GoToShop ();
	}

	public override void Replay()
	{
		EventTracker.Instance.pSetEventStr ("Tap Replay PW");
		base.Replay ();
	}
}

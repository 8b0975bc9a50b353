/// <summary>
/// Pause pop-up that logs an analytics event string for each menu, shop or replay tap, then runs
/// the base PopUp behaviour.
/// </summary>
public class PopUpPause : PopUp 
{
	public override void GoToMenu()
	{
		App42Analytics.App42Display.Instance.pSetEventStr ("Tap Menu PW");
		base.GoToMenu ();
	}

	public override void GoToShop()
	{
		App42Analytics.App42Display.Instance.pSetEventStr ("Tap Shop PW");
		base.GoToShop ();
	}

	public override void Replay()
	{
		App42Analytics.App42Display.Instance.pSetEventStr ("Tap Replay PW");
		base.Replay ();
	}
}

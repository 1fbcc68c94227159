/// <summary>
/// A button that keeps an on/off state: each accepted click flips it before the screen hears of
/// the click. On shows the normal texture, off the selected one.
/// </summary>
public class GUIToggleButton : GUIItemButton
{
	private bool mOn = true;

	public override void setOn(bool pOn)
	{
		mOn = pOn;
		base.setOn(pOn);
	}

	protected override void OnClicked()
	{
		setOn(!mOn);
	}
}

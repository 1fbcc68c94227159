using UnityEngine;

/// <summary>
/// Popup after time or lives were granted on the get-more screen. It shows the amount, holds that
/// screen's countdown and buttons, and one second after its entry animation loads "CountDown3" on
/// the scene's ScreenManager, so play resumes after the countdown, and closes itself.
/// </summary>
public class AddLifeOrTIme : GUIItemsManager
{
	/// <summary>
	/// Shows the amount granted, e.g. "+10".
	/// </summary>
	public GUIText TimeOrLifeText;

	private float startTime;

	private bool isTriger;

	void Start()
	{
		Init();
		GetMoreTimeGUIItemsManager aGetMoreScreen = GetMoreTimeGUIItemsManager.instance;
		TimeOrLifeText.text = "+" + aGetMoreScreen.TimeOrLifeValue;
		// The get-more countdown would otherwise run on and could end the game under this popup.
		aGetMoreScreen.OnPause();
		aGetMoreScreen.CheckButton(false);
	}

	public override void OnSelectedEvent(GUIItem item)
	{
	}

	public override void OnEntryAnimationCompleted()
	{
		isTriger = true;
		startTime = Time.time;
	}

	void Update()
	{
		if (isTriger && Time.time - startTime > 1f)
		{
			isTriger = false;
			GameObject.Find("ScreenManager").GetComponent<ScreenManager>().LoadScreen("CountDown3");
			_screenManager.closeScreenManager();
		}
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Base of every screen. Init slides the items that carry a MenuItemEntryAnim to their _EndPos,
/// then the screen is Settled and takes clicks. Exit slides the items that carry a MenuItemExitAnim
/// to their _EndPos, then the screen is destroyed. Clicks on the items arrive in OnSelectedEvent.
/// </summary>
public class GUIItemsManager : MonoBehaviour
{
	/// <summary>
	/// Seconds an entry or exit animation takes.
	/// </summary>
	public const float AnimTime = 0.3f;

	public eGUI_ITEMS_MANAGER_STATE meState;
	public ScreenManager _screenManager;

	/// <summary>
	/// Called first in every screen's Start: plays the entry animation.
	/// </summary>
	public void Init()
	{
		meState = eGUI_ITEMS_MANAGER_STATE.Entering;
		StartCoroutine(EntryAnimation());
	}

	/// <summary>
	/// Leaves the screen: plays the exit animation, calls OnExitAnimationCompleted and destroys the
	/// screen. Clicks are ignored from now on; a second call does nothing.
	/// </summary>
	public void Exit()
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Exiting)
			return;
		meState = eGUI_ITEMS_MANAGER_STATE.Exiting;
		StartCoroutine(ExitAnimation());
	}

	/// <summary>
	/// Turns off every active button of this screen. Buttons of a screen opened below this one
	/// (a popup on a ScreenManager inside it) belong to that screen and are left alone.
	/// CheckButton(true) or ScreenManager.EnableInput turns them on again.
	/// </summary>
	public void DisableAllButtons()
	{
		SetButtonsEnabled(false);
	}

	internal void SetButtonsEnabled(bool pEnabled)
	{
		foreach (GUIItemButton button in GetComponentsInChildren<GUIItemButton>())
		{
			if (button.FindManager() == this)
				button.enabled = pEnabled;
		}
	}

	public virtual void OnSelectedEvent(GUIItem item)
	{
	}

	public virtual void OnEntryAnimationCompleted()
	{
	}

	public virtual void OnExitAnimationCompleted()
	{
	}

	IEnumerator EntryAnimation()
	{
		MenuItemEntryAnim[] items = GetComponentsInChildren<MenuItemEntryAnim>();
		// _EndPos is read every frame, as screens may move it after Init.
		yield return Slide(items, i => items[i]._EndPos);
		if (meState != eGUI_ITEMS_MANAGER_STATE.Entering)
			yield break;
		meState = eGUI_ITEMS_MANAGER_STATE.Settled;
		OnEntryAnimationCompleted();
	}

	IEnumerator ExitAnimation()
	{
		MenuItemExitAnim[] items = GetComponentsInChildren<MenuItemExitAnim>();
		yield return Slide(items, i => items[i]._EndPos);
		OnExitAnimationCompleted();
		Destroy(gameObject);
	}

	/// <summary>
	/// Moves each item from where it stands to its end position over AnimTime.
	/// </summary>
	IEnumerator Slide(Component[] items, System.Func<int, Vector3> endPos)
	{
		Vector3[] start = new Vector3[items.Length];
		for (int i = 0; i < items.Length; i++)
		{
			start[i] = items[i].transform.localPosition;
		}
		float elapsed = 0f;
		while (elapsed < AnimTime)
		{
			yield return null;
			elapsed += Time.deltaTime;
			float fraction = Mathf.Clamp(elapsed / AnimTime, 0f, 1f);
			for (int i = 0; i < items.Length; i++)
			{
				if (items[i] != null)
					items[i].transform.localPosition = start[i] + (endPos(i) - start[i]) * fraction;
			}
		}
	}
}

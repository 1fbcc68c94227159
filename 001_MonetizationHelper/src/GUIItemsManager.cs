using UnityEngine;
using System.Collections;
using System.Collections.Generic;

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

	private List<GUIItemButton> mDisabledButtons = new List<GUIItemButton>();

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
	/// Turns off every active, enabled button of this screen and remembers them. Buttons of a screen
	/// opened below this one (a popup on a ScreenManager inside it) belong to that screen and are
	/// left alone. EnableAllButtons (or ScreenManager.EnableInput) turns the same buttons on again.
	/// </summary>
	public void DisableAllButtons()
	{
		foreach (GUIItemButton button in GetComponentsInChildren<GUIItemButton>())
		{
			if (button.enabled && button.FindManager() == this)
			{
				button.enabled = false;
				mDisabledButtons.Add(button);
			}
		}
	}

	/// <summary>
	/// Gives back the buttons DisableAllButtons took; a button that was already off stays off.
	/// </summary>
	public void EnableAllButtons()
	{
		foreach (GUIItemButton button in mDisabledButtons)
		{
			if (button != null)
				button.enabled = true;
		}
		mDisabledButtons.Clear();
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
		yield return Slide(GetComponentsInChildren<MenuItemEntryAnim>());
		if (meState != eGUI_ITEMS_MANAGER_STATE.Entering)
			yield break;
		meState = eGUI_ITEMS_MANAGER_STATE.Settled;
		OnEntryAnimationCompleted();
	}

	IEnumerator ExitAnimation()
	{
		yield return Slide(GetComponentsInChildren<MenuItemExitAnim>());
		OnExitAnimationCompleted();
		Destroy(gameObject);
	}

	/// <summary>
	/// The _EndPos of an item's MenuItemEntryAnim or MenuItemExitAnim.
	/// </summary>
	static Vector3 EndPos(Component pItem)
	{
		MenuItemEntryAnim entry = pItem as MenuItemEntryAnim;
		if (entry != null)
			return entry._EndPos;
		return ((MenuItemExitAnim)pItem)._EndPos;
	}

	/// <summary>
	/// Moves each item from where it stands to its end position over AnimTime. The end position is
	/// read every frame, as screens may move it after Init.
	/// </summary>
	IEnumerator Slide(Component[] items)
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
					items[i].transform.localPosition = start[i] + (EndPos(items[i]) - start[i]) * fraction;
			}
		}
	}
}

using UnityEngine;

/// <summary>
/// A menu item. A click on it (the engine sends OnMouseUpAsButton) is reported to the nearest
/// GUIItemsManager above it, which routes it by the item's name.
/// </summary>
public class GUIItem : MonoBehaviour
{
	public void OnMouseUpAsButton()
	{
		if (!enabled || !RespondsToClick())
			return;
		OnClicked();
		GUIItemsManager manager = FindManager();
		if (manager != null)
		{
			manager.OnSelectedEvent(this);
		}
	}

	/// <summary>
	/// Buttons refuse clicks while they are disabled.
	/// </summary>
	protected virtual bool RespondsToClick()
	{
		return true;
	}

	/// <summary>
	/// Runs before the click is reported, so a toggle shows its new state first.
	/// </summary>
	protected virtual void OnClicked()
	{
	}

	/// <summary>
	/// The screen this item belongs to: the first GUIItemsManager met walking up the parents.
	/// </summary>
	public GUIItemsManager FindManager()
	{
		for (Transform parent = transform.parent; parent != null; parent = parent.parent)
		{
			GUIItemsManager manager = parent.GetComponent<GUIItemsManager>();
			if (manager != null)
				return manager;
		}
		return null;
	}
}

using UnityEngine;

/// <summary>
/// Marks an item that slides out when its screen leaves: GUIItemsManager.Exit moves it from where
/// it is to _EndPos (localPosition) before the screen is destroyed.
/// </summary>
public class MenuItemExitAnim : MonoBehaviour
{
	public Vector3 _EndPos;
}

using UnityEngine;

/// <summary>
/// Marks an item that slides in when its screen starts: GUIItemsManager.Init moves it from where
/// it was placed to _EndPos (localPosition).
/// </summary>
public class MenuItemEntryAnim : MonoBehaviour
{
	public Vector3 _EndPos;
}

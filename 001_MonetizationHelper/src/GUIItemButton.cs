using UnityEngine;

/// <summary>
/// A clickable button drawn by the GUITexture on its object. It ignores clicks while the component
/// is disabled, while _RespondsToClick is false and while setDisabled(true) holds. The texture of a
/// state is put on the GUITexture when the state changes, so a texture the screen sets directly
/// stays until then.
/// </summary>
[RequireComponent(typeof(GUITexture))]
public class GUIItemButton : GUIItem
{
	public Texture _texNormalState;
	public Texture _texSelectedState;
	public Texture _texHoverState;
	public Texture _texDisabledState;
	public bool _RespondsToClick = true;

	private bool mDisabled = false;

	/// <summary>
	/// true shows the disabled texture and refuses clicks; false shows the normal texture again.
	/// </summary>
	public void setDisabled(bool pDisabled)
	{
		mDisabled = pDisabled;
		ShowTexture(pDisabled ? _texDisabledState : _texNormalState);
	}

	/// <summary>
	/// On shows the normal texture, off the selected one.
	/// </summary>
	public virtual void setOn(bool pOn)
	{
		ShowTexture(pOn ? _texNormalState : _texSelectedState);
	}

	protected override bool RespondsToClick()
	{
		return _RespondsToClick && !mDisabled;
	}

	protected void ShowTexture(Texture pTexture)
	{
		GetComponent<GUITexture>().texture = pTexture;
	}
}

using UnityEngine;

/// <summary>
/// A screen whose items lie on pages side by side, one screen width (1 in viewport units) apart:
/// page 1 holds the items at localPosition.x below 1, page 2 those from 1 to 2, and so on. A
/// horizontal mouse drag of at least a tenth of the screen width turns the page (drag left for
/// the next page, right for the previous one) by sliding the screen, and tells the store screen,
/// when one is open, the new page through ShopScreenGUIItemsManager.PageSwipeEvent.
/// </summary>
public class ScrollAndPaging : GUIItemsManager
{
	/// <summary>
	/// Page in view, 1-based.
	/// </summary>
	public int _CurPage = 1;
	/// <summary>
	/// Name of this screen (the prefab name, without "(Clone)"), passed on with the page.
	/// </summary>
	public string _SavePreviousPos;

	private const float SlideSpeed = 4f;
	private int mPageCount = 1;
	private float mTargetX;
	private bool mDragging = false;
	private Vector3 mDragStart;

	/// <summary>
	/// Paged screens call this instead of Init: it plays the entry animation and starts on page 1.
	/// </summary>
	public void InitScroll()
	{
		Init();
		_CurPage = 1;
		_SavePreviousPos = name.Replace("(Clone)", "");
		mTargetX = transform.localPosition.x;
		mPageCount = 1;
		for (int i = 0; i < transform.childCount; i++)
		{
			int page = (int)Mathf.Clamp(transform.GetChild(i).localPosition.x, 0f, 100f) + 1;
			if (page > mPageCount)
				mPageCount = page;
		}
	}

	/// <summary>
	/// Watches for a page drag once the screen is Settled and slides the screen to the page in
	/// view. Neither paged screen declares its own Update, so this one runs.
	/// </summary>
	protected void Update()
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if (Input.GetMouseButtonDown(0))
			{
				mDragging = true;
				mDragStart = Input.mousePosition;
			}
			if (Input.GetMouseButtonUp(0) && mDragging)
			{
				mDragging = false;
				Vector3 drag = Input.mousePosition - mDragStart;
				if (Mathf.Abs(drag.x) >= Screen.width * 0.1f && Mathf.Abs(drag.x) > Mathf.Abs(drag.y))
				{
					ChangePage(drag.x < 0f ? _CurPage + 1 : _CurPage - 1);
				}
			}
		}
		Vector3 position = transform.localPosition;
		position.x = Mathf.MoveTowards(position.x, mTargetX, SlideSpeed * Time.deltaTime);
		transform.localPosition = position;
	}

	void ChangePage(int page)
	{
		if (page < 1 || page > mPageCount)
			return;
		mTargetX += _CurPage - page;
		_CurPage = page;
		if (ShopScreenGUIItemsManager.instance != null)
		{
			ShopScreenGUIItemsManager.instance.PageSwipeEvent(_CurPage, _SavePreviousPos);
		}
	}
}

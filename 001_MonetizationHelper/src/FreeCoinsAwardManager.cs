using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the free awards (shares and a reward video) and the popup prefabs their screens open.
/// It picks which free award a screen offers and remembers the pick in typesoffreeawards, so the
/// success handler knows what was done.
/// </summary>
public class FreeCoinsAwardManager : MonoBehaviour
{
	/// <summary>
	/// Prefab with a ScreenManager, for popups over the current screen ("AddCoin",
	/// "AddLifeOrTIme", "ProcessingScreen").
	/// </summary>
	public GameObject PopupScreenManager;
	/// <summary>
	/// Prefab with a ScreenManager that shows "GetFreeBall".
	/// </summary>
	public GameObject GetFreeBallScreenManager;
	/// <summary>
	/// The award picked last.
	/// </summary>
	public TypesOfFreeAwards typesoffreeawards;
	/// <summary>
	/// Facebook 0, Twitter 1, video 2, Google+ 3. A share that was done is no longer available.
	/// </summary>
	public InternetSharingEvents[] totalinternetsharingevents;

	private static FreeCoinsAwardManager mInstance;

	public static FreeCoinsAwardManager Instance
	{
		get { return mInstance; }
	}

	void Awake()
	{
		mInstance = this;
	}

	/// <summary>
	/// A share done on an earlier run stays unavailable: GetMoreTimeGUIItemsManager saves it under
	/// "FBShare", "TwitterShare" or "GooglePlus".
	/// </summary>
	void Start()
	{
		string[] aShareKeys = { "FBShare", "TwitterShare", string.Empty, "GooglePlus" };
		for (int i = 0; i < aShareKeys.Length; i++)
		{
			if (aShareKeys[i] != string.Empty && GameSaveManager.instance.UpdateIntDataInDevice(aShareKeys[i], 0, true) == 1)
			{
				totalinternetsharingevents[i].IsAvailable = false;
			}
		}
	}

	/// <summary>
	/// Offers a random available award on a screen: its picture, the amount with its unit, and the
	/// button that runs it, disabled when pDisableButton is true. With no award available the offer
	/// is blanked and the button disabled.
	/// </summary>
	public void SelectRandomFreeInternetEvents(GUITexture pEventTexture, GUIText pValueText, string pValue, GUIText pUnitText, string pUnit, GUIItemButton pFreeButton, bool pDisableButton)
	{
		List<InternetSharingEvents> aAvailableEvents = new List<InternetSharingEvents>();
		foreach (InternetSharingEvents aEvent in totalinternetsharingevents)
		{
			if (aEvent.IsAvailable)
			{
				aAvailableEvents.Add(aEvent);
			}
		}

		if (aAvailableEvents.Count == 0)
		{
			pEventTexture.texture = null;
			pValueText.text = string.Empty;
			pUnitText.text = string.Empty;
			pFreeButton.setDisabled(true);
			return;
		}

		InternetSharingEvents aPicked = aAvailableEvents[Random.Range(0, aAvailableEvents.Count)];
		pEventTexture.texture = aPicked.EventTexture;
		pValueText.text = pValue;
		pUnitText.text = pUnit;
		pFreeButton.setDisabled(pDisableButton);
		typesoffreeawards = aPicked.typesoffreeawards;
	}

	/// <summary>
	/// The free ball is the first ball not yet owned; it is made available and saved so. Selecting
	/// it is left to the "GetFreeBall" popup.
	/// </summary>
	public void SetBallToAvailable()
	{
		BallHandling[] aBalls = BallandEnvironmentManager.instance.TotalBallsinGame;
		for (int i = 0; i < aBalls.Length; i++)
		{
			if (!aBalls[i].isAvailable)
			{
				aBalls[i].isAvailable = true;
				GameSaveManager.instance.UpdateIntDataInDevice("BallisAvailable" + i, 1, false);
				return;
			}
		}
	}
}

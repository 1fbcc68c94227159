using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's door to the phone's native layer (ads, analytics, store, game services). Each scene
/// holds one on an object named "ExternalInterfaceHandler". Requests go out at once; an answer is
/// handed to the request's callback on the next frame. Send_Score and Show_Score are served by the
/// game itself: the score goes to the local leaderboard and the leaderboard screen opens.
/// </summary>
public class ExternalInterfaceHandler : MonoBehaviour
{
	public delegate void ReceivedCallBack(eEXTERNAL_REQ_TYPE requestType, string requestedId, string receivedStatus);

	public eEXTERNAL_Build_Type _BuildType = eEXTERNAL_Build_Type.Free;

	private static ExternalInterfaceHandler mInstance;

	/// <summary>
	/// An answer waiting for the frame after its request.
	/// </summary>
	private class PendingAnswer
	{
		public eEXTERNAL_REQ_TYPE RequestType;
		public string RequestedId;
		public string ReceivedStatus;
		public ReceivedCallBack CallBack;
		public float SentTime;
	}

	private List<PendingAnswer> mPendingAnswers = new List<PendingAnswer>();

	/// <summary>
	/// Scripts reach the handler from their own Awake, which may run before this one's. The
	/// handler is then looked up by its object name, and made when the scene has none.
	/// </summary>
	public static ExternalInterfaceHandler Instance
	{
		get
		{
			if (mInstance == null)
			{
				GameObject aHandlerObject = GameObject.Find("ExternalInterfaceHandler");
				if (aHandlerObject == null)
				{
					aHandlerObject = new GameObject("ExternalInterfaceHandler");
				}
				mInstance = aHandlerObject.GetComponent<ExternalInterfaceHandler>();
				if (mInstance == null)
				{
					mInstance = aHandlerObject.AddComponent<ExternalInterfaceHandler>();
				}
			}
			return mInstance;
		}
	}

	public eEXTERNAL_Build_Type BuildType
	{
		get { return _BuildType; }
	}

	/// <summary>
	/// Activate in menus and pause, Deactivate in play: whether the app coming back from the
	/// background shows a full-screen ad.
	/// </summary>
	public eEXTERNAL_BackGround_FullAds ExternalBackGroundAds
	{
		get { return mExternalBackGroundAds; }
		set { mExternalBackGroundAds = value; }
	}

	private eEXTERNAL_BackGround_FullAds mExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;

	void Awake()
	{
		mInstance = this;
	}

	void OnApplicationPause(bool pPause)
	{
		if (!pPause && mExternalBackGroundAds == eEXTERNAL_BackGround_FullAds.Activate)
		{
			SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, string.Empty);
		}
	}

	public void SendRequest(eEXTERNAL_REQ_TYPE pRequestType, string pData, ReceivedCallBack pCallBack = null)
	{
		string aAnswer = NativeBridge.NativeLayer.Send(pRequestType.ToString(), pData);

		if (pRequestType == eEXTERNAL_REQ_TYPE.Send_Score)
		{
			PostLocalScore(pData);
		}
		else if (pRequestType == eEXTERNAL_REQ_TYPE.Show_Score)
		{
			GameObject.Find("ScreenManager").GetComponent<ScreenManager>().LoadScreen("LeaderBoardSelection");
		}

		if (aAnswer != null && pCallBack != null)
		{
			PendingAnswer aPending = new PendingAnswer();
			aPending.RequestType = pRequestType;
			aPending.RequestedId = pData;
			aPending.ReceivedStatus = aAnswer;
			aPending.CallBack = pCallBack;
			aPending.SentTime = Time.time;
			mPendingAnswers.Add(aPending);
		}
	}

	/// <summary>
	/// pData is "mode_score": 1 TimeAttack, 2 SuddenDeath, 3 Challenges, e.g. "1_250".
	/// </summary>
	private void PostLocalScore(string pData)
	{
		string[] aParts = pData.Split('_');
		string aLeaderBoard = string.Empty;
		switch (aParts[0])
		{
			case "1":
				aLeaderBoard = "TimeAttack";
				break;
			case "2":
				aLeaderBoard = "SuddenDeath";
				break;
			case "3":
				aLeaderBoard = "Challenges";
				break;
		}
		MonetizationHelper.ScoreHandler.Instance.PostScore(int.Parse(aParts[1]), aLeaderBoard);
	}

	/// <summary>
	/// Hands over the answers of earlier frames, oldest first. Each is removed before its callback
	/// runs, so a callback that sends a new request is answered on the frame after.
	/// </summary>
	void Update()
	{
		while (mPendingAnswers.Count > 0 && mPendingAnswers[0].SentTime < Time.time)
		{
			PendingAnswer aPending = mPendingAnswers[0];
			mPendingAnswers.RemoveAt(0);
			aPending.CallBack(aPending.RequestType, aPending.RequestedId, aPending.ReceivedStatus);
		}
	}
}

/*
 * Keeps a static instance, set by the first FlagHandler to start. CallBackFromExternal passes a
 * status string to the callback last stored by CheckForNetconnectivity, so a callback must be
 * registered first.
 */
using UnityEngine;

public class FlagHandler : MonoBehaviour 
{	


	private static FlagHandler mInstance = null;	

	// Use this for initialization
	void Start()
	{
		if(mInstance == null)
		{
			mInstance = this;
		}
	}
		
	public static FlagHandler Instance
	{
		get
		{
			return mInstance;
		}
	}
	
	
	public void FlagReceived(string pResult)
	{	
		
	}
	
	
	public delegate void CallBack(string pStatus);
	
	CallBack mCallback;

	public ScreenManager _ScreenManager;
	
	
	public void CheckForNetconnectivity(CallBack pCallback)
	{
			mCallback = pCallback;
	}
	
	
	public void CallBackFromExternal(string pStatus)
	{		
			mCallback.Invoke(pStatus);
	}	
}

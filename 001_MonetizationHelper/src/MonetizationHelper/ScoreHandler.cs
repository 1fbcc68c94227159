using UnityEngine;

namespace MonetizationHelper
{
	/// <summary>
	/// Reaches the local leaderboards. The ScoreHandlerImplementation is made on first use, on its
	/// own object that survives scene loads, and forgotten when that object is destroyed.
	/// </summary>
	public class ScoreHandler
	{
		private static ScoreHandlerImplementation mInstance;

		public static ScoreHandlerImplementation Instance
		{
			get
			{
				if (mInstance == null)
				{
					GameObject aHandlerObject = new GameObject("ScoreHandler");
					Object.DontDestroyOnLoad(aHandlerObject);
					mInstance = aHandlerObject.AddComponent<ScoreHandlerImplementation>();
				}
				return mInstance;
			}
		}

		public static void InstanceDestroyed()
		{
			mInstance = null;
		}
	}
}

/*
 * Keeps leaderboards in one JSON document and saves its printed text in PlayerPrefs under
 * ScoreHandlerData. Awake loads the saved text, or a Resources text asset of the same name when
 * none is saved, and InitializeLeaderboards parses it and saves it back at once. PostScore inserts
 * a dated entry into a named leaderboard's Data list at its sorted position and trims the list to
 * EntryCount. ClearAllScores deletes the saved key so the data is rebuilt from the asset.
 * Destruction is reported to ScoreHandler.
 */
using UnityEngine;
 
using System.Text;

namespace MonetizationHelper
{
	public class ScoreHandlerImplementation : MonoBehaviour {
	    private string mScoreData;
		private CJSON.JSONObject mJSONObject;
		private string mFileName = "ScoreHandlerData";
		
		void Awake() {
			string aCachedData =string.Empty;
			if(PlayerPrefs.HasKey("ScoreHandlerData"))
			{
				aCachedData = PlayerPrefs.GetString("ScoreHandlerData");
			}
			if(aCachedData !=string.Empty) 
			{
				InitializeLeaderboards(aCachedData);	
			} else {
		        TextAsset aLeaderboardInitializer = (TextAsset)Resources.Load(mFileName,typeof(TextAsset));	
			
				if(aLeaderboardInitializer!=null) {
					aCachedData = aLeaderboardInitializer.text;
					InitializeLeaderboards(aCachedData);	
				} else {
					Debug.Log("Missing leaderboard initializer file");
				}
				
			}
		}

	    public void InitializeLeaderboards(string pLeaderboardData) 
		{
			mScoreData = pLeaderboardData;
			mJSONObject = new CJSON.JSONObject(mScoreData);
			SaveData();
	    }

	    public string ScoreData 
		{  
	      get {
				return mScoreData;
		  }
	    }
		
		public string GetScoreDataFor(string pLeaderBoard)
		{
			CJSON.JSONObject arrayToReturn;
			// Returns the printed leaderboard object with all its fields, or an empty string when
			// no leaderboard has that name.
			arrayToReturn  = mJSONObject.GetField(pLeaderBoard);
			if(arrayToReturn!=null)
			{
				return arrayToReturn.print();
			} 
			return string.Empty;			
		}

	    public void PostScore(int pScore, string pLeaderBoardName) 
		{
			CJSON.JSONObject arrayToPost;

			arrayToPost  = mJSONObject.GetField(pLeaderBoardName);
			if(arrayToPost!=null)
			{
				CJSON.JSONObject aScoreData = arrayToPost.GetField("Data");
				int anEntryCount = (int)arrayToPost.GetField("EntryCount").n;
				CJSON.JSONObject aScoreObject = new CJSON.JSONObject(CJSON.JSONObject.Type.OBJECT);
				aScoreObject.AddField("Score",pScore);
				aScoreObject.AddField("Rank",0);
				string aDate = System.DateTime.Now.ToString("HH:mm yyyy-MM-dd");
				aScoreObject.AddField("Date",aDate);
				bool aSortType = arrayToPost.GetField("Descending").b;
				
				// aPosition counts the entries that rank ahead of the new score, and equal scores
				// are not counted, so the new entry goes before them. Example, descending, with
				// Data 90, 70, 50 and a post of 70: only 90 counts, so the position is 1 and the
				// result is 90, new 70, 70, 50.
				int aPosition = 0;
				//first find the correct place to add the score
				foreach(CJSON.JSONObject toCheck in aScoreData.list)
				{
					int aScore = (int)toCheck.GetField("Score").n;
					if(aSortType) {
						if(pScore < aScore) 
						{
							aPosition +=1;
						}
					} else {
						if(!aSortType) {
							if(pScore > aScore) 
							{
								aPosition +=1;
							}
						} 
					}
				}
				
				if(aScoreData.list.Count>0)
				{
					aScoreData.list.Insert(aPosition,aScoreObject);
				} else {
					aScoreData.Add(aScoreObject);
				}
				//now decide what to do about the old one
				if(aScoreData.list.Count>anEntryCount)
				{
					aScoreData.list.RemoveAt(anEntryCount);
				}
				SaveData();
			} else {
				Debug.Log("This leaderBoard has yet to be registered");
			}
	    }

	    private void SaveData() 
		{
			// When there is no parsed object, the last text is written back unchanged.
			if(mJSONObject!=null)
			{
				mScoreData = mJSONObject.print();
			}
	      PlayerPrefs.SetString("ScoreHandlerData", mScoreData);
	    }
		
		public void ClearAllScores() 
		{
		    PlayerPrefs.DeleteKey("ScoreHandlerData");
			mJSONObject = null;
			string aCachedData =string.Empty;
			// The key was deleted above, so this finds nothing and the data comes from the
			// Resources asset.
			if(PlayerPrefs.HasKey("ScoreHandlerData"))
			{
				aCachedData = PlayerPrefs.GetString("ScoreHandlerData");
			}
			if(aCachedData !=string.Empty) 
			{
				InitializeLeaderboards(aCachedData);	
			} else {
		        TextAsset aLeaderboardInitializer = (TextAsset)Resources.Load(mFileName,typeof(TextAsset));	
			
				if(aLeaderboardInitializer!=null) {
					aCachedData = aLeaderboardInitializer.text;
					InitializeLeaderboards(aCachedData);	
				} else {
					Debug.Log("Missing leaderboard initializer file");
				}
				
			}
		}

		void OnDestroy()
		{
			ScoreHandler.InstanceDestroyed();
		}
		
	}
}

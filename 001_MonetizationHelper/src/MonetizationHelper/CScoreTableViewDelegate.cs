using UnityEngine;

namespace MonetizationHelper
{
	/// <summary>
	/// Lists one leaderboard as text rows, "Rank. Score Date", one child object each, best first.
	/// _LeaderboardName is set right after the table is made, before Start.
	/// </summary>
	public class CScoreTableViewDelegate : MonoBehaviour
	{
		public string _LeaderboardName;

		/// <summary>
		/// Viewport distance between two rows.
		/// </summary>
		private float mRowSpacing = 0.06f;

		void Start()
		{
			string aBoardData = ScoreHandler.Instance.GetScoreDataFor(_LeaderboardName);
			if (aBoardData == string.Empty)
			{
				return;
			}
			CJSON.JSONObject aBoard = new CJSON.JSONObject(aBoardData);
			int aRank = 0;
			foreach (CJSON.JSONObject aEntry in aBoard.GetField("Data").list)
			{
				aRank += 1;
				// print() gives the date with its JSON quotes.
				string aDate = aEntry.GetField("Date").print().Trim('"');
				GameObject aRow = new GameObject("Row" + aRank);
				aRow.transform.SetParent(transform);
				aRow.transform.position = transform.position + new Vector3(0f, -mRowSpacing * (aRank - 1), 0f);
				aRow.AddComponent<GUIText>().text = aRank + ". " + (int)aEntry.GetField("Score").n + " " + aDate;
			}
		}
	}
}

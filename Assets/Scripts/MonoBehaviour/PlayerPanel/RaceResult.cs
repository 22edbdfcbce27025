/*
 * Fills the results table every frame. Row i shows the player who finished i-th: that player's
 * name and record, and in online multiplayer the updated points. The local player's row is yellow.
 * Rows for places not yet taken are blanked.
 */
using UnityEngine;

public class RaceResult : MonoBehaviour {
	
	[System.Serializable]
	public class raceResult_data {
		public GUIText placing;
		public GUIText name;
		public GUIText record;
		public GUIText point;
	}
	
	/// <summary>
	/// Needs at least as many rows as there are players.
	/// </summary>
	public raceResult_data[] raceResult;

	void Start () {
		ViewResult();
	}
	
	void Update () {
		ViewResult();
	}
	
	public void ViewResult() {	
		for (int i = 0; i < GameInfo.gamePlayers.Length; i++) {
			if (i < GameInfo.placing.Count) {
				// placing holds player indices in finishing order.
				int rIdx = (int)(GameInfo.placing[i]);
				if (rIdx == GameInfo.playerId) {
					raceResult[i].placing.material.color = Color.yellow;
					raceResult[i].name.material.color = Color.yellow;
					raceResult[i].record.material.color = Color.yellow;
				}
				raceResult[i].name.guiText.text = GameInfo.CheckingLongName(GameInfo.gamePlayers[rIdx].name);
				raceResult[i].record.guiText.text = GameInfo.gamePlayers[rIdx].record;
				if (GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer && GameInfo.MultiPlayerMode == GameInfo.MultiPlayerModes.online) {
					if (rIdx == GameInfo.playerId) {
                    	raceResult[i].point.material.color = Color.yellow;
                	}
					// Example: with 4 players, a second-place player with 10 points shows 10 + (4
					// - 2) = 12.
					int updatePoint = GameInfo.iNewPoint[rIdx] + (GameInfo.gamePlayers.Length-GameInfo.gamePlayers[rIdx].ranking);
                	// The n format uses the current culture and gives two decimals plus group
                	// separators, so 1234 becomes "1,234.00".
                	string result = string.Format("{0:n}", updatePoint);
                	result = result.Substring(0, result.Length-3);  // remove .00
					raceResult[i].point.guiText.text = result;
				}
			} else {
				// Only name and record are cleared; placing and point are left as they are.
				raceResult[i].name.guiText.text = string.Empty;
                raceResult[i].record.guiText.text = string.Empty;
			}
		}
	}
}

/*
 * On wake, fills the name and score labels from the stored leaderboard, so Names and Scores each
 * need at least LEADERBOARD_LENGTH labels. ClearLeaderboard restores the default entries rather
 * than emptying the board.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankingManager : MonoBehaviour {
	public List<UILabel> Names;
	public List<UILabel> Scores;
	
	private HighScoreManager highScoreManager;

	private void Awake() {
		highScoreManager = HighScoreManager.Instance;
		SetLeaderboard();
	}

	private void SetLeaderboard() {
		List<Structs.ScoreData> scores = highScoreManager.GetHighScore();
		
		for (int i = 0; i < Constants.LEADERBOARD_LENGTH; i++) {
			Names[i].text = scores[i].Name;
			Scores[i].text = scores[i].Score.ToString();
		}
	}

	private void ClearLeaderboard() {
		highScoreManager.Initialize();
		SetLeaderboard();
	}
}

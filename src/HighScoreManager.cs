/*
 * Keeps a ranked leaderboard in PlayerPrefs as numbered Name and Score key pairs, from one to
 * LEADERBOARD_LENGTH, behind a single instance made in the static constructor. SaveHighScore reads
 * every slot, with unset slots reading as John with 0, and inserts the new entry before the first
 * strictly lower score; if none is lower, nothing changes. It then writes the first
 * LEADERBOARD_LENGTH entries back, so the lowest one falls off. Initialize clears all slots, then
 * saves a fixed list of default entries.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using System.Collections.Generic;

public class HighScoreManager : ScriptableObject {

	private HighScoreManager () {
	}

	#region Singleton Pattern
	private static HighScoreManager instance;
	
	static HighScoreManager () {
		instance = ScriptableObject.CreateInstance<HighScoreManager> ();
	}
	
	public static HighScoreManager Instance {
		get {
			return instance;
		}
	}
	#endregion

	public void Initialize() {
		ClearLeaderBoard();
		
		// Init DartScore default
		SaveHighScore ("Bertha", 700);
		SaveHighScore ("George", 650);
		SaveHighScore ("John", 600);
		SaveHighScore ("Josepth", 550);
		SaveHighScore ("Marge", 500);
		SaveHighScore ("Steve", 400);
		SaveHighScore ("Tony", 300);
		SaveHighScore ("Valentina", 200);
	}

	public void SaveHighScore(string name, int score) {
		List<Structs.ScoreData> scores = new List<Structs.ScoreData>();
		for (int i = 1; i <= Constants.LEADERBOARD_LENGTH; i++) {
			Structs.ScoreData newScore = new Structs.ScoreData();
			newScore.Name = PlayerPrefs.GetString("HighScore_" + i + "_Name", "John");
			newScore.Score = PlayerPrefs.GetInt("HighScore_" + i + "_Score", 0);
			scores.Add(newScore);
		}

		if (scores.Count == 0) {
			Structs.ScoreData newScore = new Structs.ScoreData();
			newScore.Name = name;
			newScore.Score = score;
			scores.Add(newScore);
		} else {
			// Example: with slots 700, 650, 600, a score of 620 loses at j 1 and 2 and is inserted
			// at index 2, pushing 600 down. A tie stays below the existing score, and a score of 0
			// never beats an unset slot.
			for (int j = 1; j <= scores.Count && j <= Constants.LEADERBOARD_LENGTH; j++) {
				if (score > scores[j-1].Score) {
					Structs.ScoreData newScore = new Structs.ScoreData();
					newScore.Name = name;
					newScore.Score = score;
					scores.Insert(j-1, newScore);
					break;
				} else if (j == scores.Count && j < Constants.LEADERBOARD_LENGTH) {
					Structs.ScoreData newScore = new Structs.ScoreData();
					newScore.Name = name;
					newScore.Score = score;
					scores.Add(newScore);
					break;
				}
			}
		}

		// After an insert the list is one longer than the board, so bounding by LEADERBOARD_LENGTH
		// drops the last entry.
		for (int i = 1; i <= Constants.LEADERBOARD_LENGTH && i <= scores.Count; i++) {
			PlayerPrefs.SetString("HighScore_" + i + "_Name", scores[i-1].Name);
			PlayerPrefs.SetInt("HighScore_" + i + "_Score", scores[i-1].Score);
		}
	}

	public List<Structs.ScoreData> GetHighScore() {

		List<Structs.ScoreData> scores = new List<Structs.ScoreData>();
		
		for (int i = 1; i <= Constants.LEADERBOARD_LENGTH; i++) {
			Structs.ScoreData score = new Structs.ScoreData();
			score.Name = PlayerPrefs.GetString("HighScore_" + i + "_Name", "John");
			score.Score = PlayerPrefs.GetInt("HighScore_" + i + "_Score", 0);
			scores.Add(score);
		}
		
		return scores;
	}

	public void ClearLeaderBoard() {
		List<Structs.ScoreData> scores = GetHighScore();

		for (int i = 1; i <= scores.Count; i++) {
			PlayerPrefs.DeleteKey("HighScore_" + i + "_Name");
			PlayerPrefs.DeleteKey("HighScore_" + i + "_Score");
		}
	}
}

/*
 * When enabled, looks up the arcade level at the game manager's ActualArcadeLevel index and shows
 * its id, rounds and target. It then sets up a one-player game with those rounds and points.
 */
using UnityEngine;

public class ArcadeGoalManager : MonoBehaviour {
	public UILabel LevelLbl;
	public UILabel NumRounds;
	public UILabel TargetScore;

	private GameManager gameManager;
	
	private void Awake() {
		gameManager = GameManager.Instance;
	}
	
	private void OnEnable() {
		Structs.ArcadeLevelData level = gameManager.ArcadeLevels[gameManager.ActualArcadeLevel];
		
		LevelLbl.text = "Level " + level.Id;
		NumRounds.text = level.Rounds.ToString();
		TargetScore.text = level.Target.ToString();
		
		gameManager.Players = new string[1];
		gameManager.NumRounds = level.Rounds;
		gameManager.NumPoints = level.Target;
	}
}

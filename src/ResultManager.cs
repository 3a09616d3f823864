/*
 * Drives the result screen. On enable, Arcade shows only the win or fail label, chosen by
 * GameOver. Other modes fill one place per active player with face, name and either the total
 * score once the game is finished or the pole distance in mm otherwise. OnContinue picks what
 * follows: an arcade fail ends the game, an arcade win advances the level and continues or ends
 * after the last one, and other modes go to the next round or end.
 */
using UnityEngine;

public class ResultManager : MonoBehaviour
{
	public GameObject[] Places;
	public UISprite[] PlayerFaces;
	public UILabel[] PlayerNames;
	public UILabel[] PlayerScores;
	public UILabel WinnerLbl;
	public UILabel FailLbl;

	GameManager gameManager;

	private void Awake()
	{
		gameManager = GameManager.Instance;
	}

	private void OnEnable()
	{
		if(gameManager.GameMode.Equals("Arcade"))
		{
			SetResultArcade();
		}
		else
		{
			if(gameManager.GameplayManager.IsGameFinished)
			{
				SetResult();
			}
			else
			{
				SetPoleResult();
			}
		}
	}

	private void SetPoleResult()
	{
		// Showing the pole result ends the pole round, so later enables of PlayerUI and
		// RankingUIManager use the normal layout.
		gameManager.GameplayManager.PoleRound = false;

		for(int i = 0; i < gameManager.GameplayManager.PlayersManager.ActivePlayers.Count; i++)
		{
			Player player = gameManager.GameplayManager.PlayersManager.ActivePlayers[i];

			Places[i].SetActive(true);
			PlayerFaces[i].spriteName = player.NamePlayer;
			PlayerFaces[i].MakePixelPerfect();
			PlayerNames[i].text = player.NamePlayer;
			PlayerScores[i].text = player.PoleScore.ToString() + " mm";
		}
	}
	
	private void SetResult()
	{
		for(int i = 0; i < gameManager.GameplayManager.PlayersManager.ActivePlayers.Count; i++)
		{
			Player player = gameManager.GameplayManager.PlayersManager.ActivePlayers[i];

			Places[i].SetActive(true);
			PlayerFaces[i].spriteName = player.NamePlayer;
			PlayerFaces[i].MakePixelPerfect();
			PlayerNames[i].text = player.NamePlayer;
			PlayerScores[i].text = player.TotalScore.ToString();
		}
	}

	private void SetResultArcade()
	{
		if(gameManager.GameplayManager.GameOver)
		{
			FailLbl.gameObject.SetActive(true);
			WinnerLbl.gameObject.SetActive(false);
		}
		else
		{
			FailLbl.gameObject.SetActive(false);
			WinnerLbl.gameObject.SetActive(true);
		}
	}

	void OnContinue()
	{
		if(gameManager.GameMode.Equals("Arcade"))
		{
			//fail level
			if(gameManager.GameplayManager.GameOver)
			{
				gameManager.GameplayManager.BeginEnd();
			}
			else
			{
				//NewLevel
				NewLevel();
				// NewLevel has already advanced the index. For example, with 5 levels, passing
				// index 4 makes it 5 and the game ends.
				if(gameManager.ActualArcadeLevel < gameManager.ArcadeLevels.Count)
				{
					gameManager.GameplayManager.Continue();
				}
				else
				{
					gameManager.GameplayManager.BeginEnd();
				}
			}
		}
		else
		{
			if(gameManager.GameplayManager.IsGameFinished)
			{
				gameManager.GameplayManager.BeginEnd();
			}
			else
			{
				gameManager.GameplayManager.NextRound();
			}
		}
	}

	private void NewLevel()
	{
		gameManager.ActualArcadeLevel++;
		if(gameManager.ActualArcadeLevel >= gameManager.ArcadeLevels.Count)
		{
			return;
		}
		gameManager.NumPoints = gameManager.ArcadeLevels[gameManager.ActualArcadeLevel].Target;
		gameManager.NumRounds = gameManager.ArcadeLevels[gameManager.ActualArcadeLevel].Rounds;
		
		foreach(Player p in gameManager.GameplayManager.PlayersManager.ActivePlayers)
		{
			// Replaces each player's round scores with a zero-filled array sized to the new
			// level's rounds; TotalScore is not reset here.
			p.RoundScore = new int[gameManager.NumRounds];
		}
	}
}

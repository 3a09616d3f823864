/*
 * Fills the current player's HUD from PlayersManager. OnEnable picks the pole layout (basic and
 * pole panels) or the normal one (basic and normal panels) from PoleRound and fills it, while
 * RefreshUI refills without switching panels. The normal fill depends on GameMode: Classic shows
 * the round and per-dart scores, X01 shows points left and per-dart scores, and Arcade shows the
 * round, darts left, level target and level score. The pole fill sets only the face and name, and
 * an unmatched mode changes nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerUI : MonoBehaviour
{
	public GameObject BasicUI;
	public GameObject NormalUI;
	public GameObject PoleUI;
	public UISprite PlayerFace;
	public UILabel PlayerNameLbl;
	public UILabel RoundLbl;
	public List<UISprite> DartIcons;
	public List<UILabel> ScoresLbl;
	public UILabel NumDartsLbl;
	public UILabel TargetLbl;
	public UILabel TotalScoreLbl;

	GameManager gameManager;
	PlayersManager playersManager;

	private void OnEnable()
	{
		// Managers are fetched on the first enable only, so PlayersManager must already exist by
		// then.
		if(gameManager == null)
		{
			gameManager = GameManager.Instance;
			playersManager = gameManager.GameplayManager.PlayersManager;
		}

		if(gameManager.GameplayManager.PoleRound)
		{
			BasicUI.SetActive(true);
			NormalUI.SetActive(false);
			PoleUI.SetActive(true);

			RefreshPoleUI();
		}
		else
		{
			BasicUI.SetActive(true);
			NormalUI.SetActive(true);
			PoleUI.SetActive(false);

			RefreshNormalUI();
		}
	}

	/// <summary>
	/// A change of PoleRound reaches the panel layout only on the next enable.
	/// </summary>
	public void RefreshUI()
	{
		if(gameManager.GameplayManager.PoleRound)
		{
			RefreshPoleUI();
		}
		else
		{
			RefreshNormalUI();
		}
	}

	private void RefreshNormalUI()
	{
		switch(gameManager.GameMode)
		{
			case "Classic":
				UpdatePlayerFace(playersManager.ActualPlayer.NamePlayer);
				UpdatePlayerName(playersManager.ActualPlayer.NamePlayer);
				// ActualRound is zero-based, so index 0 shows round 1.
				UpdateRound(gameManager.GameplayManager.ActualRound + 1);
				UpdateDarts(playersManager.ActualPlayer.ActualDart);

				// The label count drives the loop, so DartScore needs at least that many entries.
				for(int i = 0; i < ScoresLbl.Count; i++)
				{
					ScoresLbl[i].text = playersManager.ActualPlayer.DartScore[i].ToString();
				}
				break;
			case "X01":
				UpdatePlayerFace(playersManager.ActualPlayer.NamePlayer);
				UpdatePlayerName(playersManager.ActualPlayer.NamePlayer);
				// Shows points left, e.g. 501 minus a total of 140 shows 361.
				UpdateTargetScore(gameManager.NumPoints - playersManager.ActualPlayer.TotalScore);
				UpdateDarts(playersManager.ActualPlayer.ActualDart);

				for(int i = 0; i < ScoresLbl.Count; i++)
				{
					ScoresLbl[i].text = playersManager.ActualPlayer.DartScore[i].ToString();
				}
				break;
			case "Arcade":
				UpdatePlayerFace(playersManager.ActualPlayer.NamePlayer);
				UpdatePlayerName(playersManager.ActualPlayer.NamePlayer);
				UpdateRound(gameManager.GameplayManager.ActualRound + 1);
				// Shows darts left, e.g. 1 after 2 of the NUM_DARTS_ARCADE (3) throws.
				UpdateNumDarts(Constants.NUM_DARTS_ARCADE - playersManager.ActualPlayer.ActualDart);
				// In Arcade, NumPoints holds the current level's target, which ResultManager sets
				// for each new level.
				UpdateTargetScore(gameManager.NumPoints);
				UpdateTotalScore(playersManager.ActualPlayer.GetArcadeLevelScore());
				break;
		}
	}

	private void RefreshPoleUI()
	{
		switch(gameManager.GameMode)
		{
			case "Classic":
				UpdatePlayerFace(playersManager.ActualPlayer.NamePlayer);
				UpdatePlayerName(playersManager.ActualPlayer.NamePlayer);
			break;

			case "X01":
				UpdatePlayerFace(playersManager.ActualPlayer.NamePlayer);
				UpdatePlayerName(playersManager.ActualPlayer.NamePlayer);
			break;

			case "Arcade":
				UpdatePlayerFace(playersManager.ActualPlayer.NamePlayer);
				UpdatePlayerName(playersManager.ActualPlayer.NamePlayer);
			break;
		}
	}

	public void UpdatePlayerFace(string name)
	{
		// Set spriteName for UI
		PlayerFace.spriteName = name;
	}

	public void UpdatePlayerName(string name)
	{
		PlayerNameLbl.text = name;
	}

	public void UpdateRound(int round)
	{
		RoundLbl.text = Localization.instance.Get("LABEL_ROUND") + " " + round;
	}

	public void UpdateDarts(int darts)
	{
		// The first darts icons are hidden. For example, darts 1 with three icons hides icon 0 and
		// colours icons 1 and 2 by player number; player numbers outside 1 to 4 keep the icon's
		// current colour.
		for(int i = 0; i < DartIcons.Count; i++)
		{
			if(i < darts)
			{
				DartIcons[i].alpha = 0;
			}
			else
			{
				DartIcons[i].alpha = 1;
				switch (playersManager.ActualPlayer.NumPlayer)
				{
					case 1:	DartIcons[i].color = Color.red; break;
					case 2:	DartIcons[i].color = Color.blue; break;
					case 3: DartIcons[i].color = Color.yellow; break;
					case 4: DartIcons[i].color = Color.green; break;
				}
			}
		}
	}

	public void UpdateDartScore(int dartNum, int score)
	{
		// dartNum is a zero-based index into ScoresLbl.
		ScoresLbl[dartNum].text = score.ToString();
	}

	public void UpdateNumDarts(int numDarts)
	{
		NumDartsLbl.text = numDarts.ToString();
	}

	public void UpdateTargetScore(int targetScore)
	{
		TargetLbl.text = targetScore.ToString();
	}

	public void UpdateTotalScore(int totalScore)
	{
		TotalScoreLbl.text = totalScore.ToString();
	}
}

/*
 * Fills one ranking table for the current round. It sets the round label, then for each active
 * player a face sprite named after the player, the name, that round's score and a total. Classic
 * shows the running total, while X01 and Arcade show NumPoints minus the total, the points still
 * left. Each label list needs at least one entry per active player.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankingUI : MonoBehaviour
{
	public UILabel RoundLbl;
	public List<UISprite> PlayerFaces;
	public List<UILabel> PlayerNames;
	public List<UILabel> RoundScore;
	public List<UILabel> TotalScore;

	GameManager gameManager;
	PlayersManager playersManager;

	private void Awake()
	{
		gameManager = GameManager.Instance;
		// Cached in Awake, so PlayersManager must exist on GameplayManager before this object
		// wakes.
		playersManager = gameManager.GameplayManager.PlayersManager;
	}

	public void SetTable()
	{
		switch(gameManager.GameMode)
		{
			case "Classic":
				RoundLbl.text = Localization.instance.Get("LABEL_ROUND") + " " + (gameManager.GameplayManager.ActualRound + 1).ToString();

				for(int i = 0; i < gameManager.GameplayManager.PlayersManager.ActivePlayers.Count; i++)
				{
					PlayerFaces[i].spriteName = playersManager.ActivePlayers[i].NamePlayer;
					PlayerNames[i].text = playersManager.ActivePlayers[i].NamePlayer;
					// RoundScore is read at the zero-based ActualRound, e.g. the third round reads
					// entry 2, so the array must cover that index.
					RoundScore[i].text = playersManager.ActivePlayers[i].RoundScore[gameManager.GameplayManager.ActualRound].ToString();
					TotalScore[i].text = playersManager.ActivePlayers[i].TotalScore.ToString();
				}
			break;

			case "X01":
				RoundLbl.text = Localization.instance.Get("LABEL_ROUND") + " " + (gameManager.GameplayManager.ActualRound + 1).ToString();
				
				for(int i = 0; i < gameManager.GameplayManager.PlayersManager.ActivePlayers.Count; i++)
				{
					PlayerFaces[i].spriteName = playersManager.ActivePlayers[i].NamePlayer;
					PlayerNames[i].text = playersManager.ActivePlayers[i].NamePlayer;
					RoundScore[i].text = playersManager.ActivePlayers[i].RoundScore[gameManager.GameplayManager.ActualRound].ToString();
					// For example, NumPoints 301 and a total of 120 shows 181.
					TotalScore[i].text = (gameManager.NumPoints - playersManager.ActivePlayers[i].TotalScore).ToString();
				}
			break;

			case "Arcade":
				RoundLbl.text = Localization.instance.Get("LABEL_ROUND") + " " + (gameManager.GameplayManager.ActualRound + 1).ToString();
				
				for(int i = 0; i < gameManager.GameplayManager.PlayersManager.ActivePlayers.Count; i++)
				{
					PlayerFaces[i].spriteName = playersManager.ActivePlayers[i].NamePlayer;
					PlayerNames[i].text = playersManager.ActivePlayers[i].NamePlayer;
					RoundScore[i].text = playersManager.ActivePlayers[i].RoundScore[gameManager.GameplayManager.ActualRound].ToString();
					TotalScore[i].text = (gameManager.NumPoints - playersManager.ActivePlayers[i].TotalScore).ToString();
				}
			break;
		}
	}
}

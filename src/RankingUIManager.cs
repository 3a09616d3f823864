/*
 * When enabled outside pole rounds and Arcade mode, activates and fills the table that matches the
 * player count, e.g. three players use Rankings[2]. Other counts show nothing, and no table is
 * turned off here.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankingUIManager : MonoBehaviour
{
	public List<RankingUI> Rankings;

	GameManager gameManager;

	private void Awake()
	{
		gameManager = GameManager.Instance;
	}

	private void OnEnable()
	{
		if(!gameManager.GameplayManager.PoleRound && !gameManager.GameMode.Equals("Arcade"))
		{
			switch(gameManager.Players.Length)
			{
				case 1:
					Rankings[0].gameObject.SetActive(true);
					Rankings[0].SetTable();
					break;
					
				case 2:
					Rankings[1].gameObject.SetActive(true);
					Rankings[1].SetTable();
					break;
					
				case 3:
					Rankings[2].gameObject.SetActive(true);
					Rankings[2].SetTable();
					break;
					
				case 4:
					Rankings[3].gameObject.SetActive(true);
					Rankings[3].SetTable();
					break;
			}
		}
	}
}

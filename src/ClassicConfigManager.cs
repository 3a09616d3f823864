/*
 * On continue, parses the chosen player and round counts, sizes the still-empty player-name array,
 * sets the rounds, then opens player selection, where the names are filled in.
 */
using UnityEngine;

public class ClassicConfigManager : MonoBehaviour {
	public UIPopupList PlayersPopUp;
	public UIPopupList RoundsPopUp;
	
	private GameManager gameManager;
	
	private void Awake() {
		gameManager = GameManager.Instance;
	}

	private void OnContinue() {
		gameManager.Players = new string[int.Parse(PlayersPopUp.selection)];
		gameManager.NumRounds = int.Parse(RoundsPopUp.selection);

		gameManager.MainMenuManager.GoPlayerSelectionMenu();
	}
}

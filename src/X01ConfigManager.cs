/*
 * On continue, parses the chosen player count and game type and sizes the player-name array. It
 * stores the type as the points total, together with the double-in and double-out choices, then
 * opens player selection.
 */
using UnityEngine;

public class X01ConfigManager : MonoBehaviour {
	public UIPopupList PlayersPopUp;
	public UIPopupList TypePopUp;
	public UICheckbox DoubleInChk;
	public UICheckbox DoubleOutChk;
	
	private GameManager gameManager;
	
	private void Awake() {
		gameManager = GameManager.Instance;
	}

	private void OnContinue() {
		gameManager.Players = new string[int.Parse(PlayersPopUp.selection)];
		gameManager.NumPoints = int.Parse(TypePopUp.selection);
		gameManager.DoubleIn = DoubleInChk.isChecked;
		gameManager.DoubleOut = DoubleOutChk.isChecked;
		
		gameManager.MainMenuManager.GoPlayerSelectionMenu();
	}
}

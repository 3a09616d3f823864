/*
 * Collects player names into the game manager's Players array, whose length was set by an earlier
 * config screen and picks which of four input groups and box arrays are in use. Enabling shows the
 * matching group and checks the boxes; submits and dropped figures recheck them. For one to four
 * players, Play is shown only while every box of the active set has text. figureNames remembers
 * the name a figure wrote into a box, so CheckSlots can undo just that name when the figure
 * leaves.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerSelectionManager : MonoBehaviour {
	public GameObject[] Inputs;
	public UIInput[] InputBoxesOnePlayer;
	public UIInput[] InputBoxesTwoPlayers;
	public UIInput[] InputBoxesThreePlayers;
	public UIInput[] InputBoxesFourPlayers;
	public GameObject PlayBtn;
	
	private GameManager gameManager;
	// The name each box took from the figure it held.
	private Dictionary<UIInput, string> figureNames = new Dictionary<UIInput, string>();
	
	private void Awake() {
		gameManager = GameManager.Instance;
	}
	
	private void OnEnable() {
		EnableInputs();
		CheckInputs();
	}

	private void OnSubmit() {
		CheckInputs();
	}
	
	/// <summary>
	/// Copies each active box's text into Players by index. A length outside one to four copies
	/// nothing, yet the play scene still opens.
	/// </summary>
	private void OnPlay() {
		switch (gameManager.Players.Length) {
		case 1:
			for(int i = 0; i < gameManager.Players.Length; i++) {
				gameManager.Players[i] = InputBoxesOnePlayer[i].text;
			}
			break;
		case 2:
			for(int i = 0; i < gameManager.Players.Length; i++) {
				gameManager.Players[i] = InputBoxesTwoPlayers[i].text;
			}
			break;
		case 3:
			for(int i = 0; i < gameManager.Players.Length; i++) {
				gameManager.Players[i] = InputBoxesThreePlayers[i].text;
			}
			break;
		case 4:
			for(int i = 0; i < gameManager.Players.Length; i++) {
				gameManager.Players[i] = InputBoxesFourPlayers[i].text;
			}
			break;
		}
		
		gameManager.MainMenuManager.GoPlayScene();
	}

	/// <summary>
	/// Shows the group at index Players.Length minus one and hides the other three; any other
	/// length changes nothing.
	/// </summary>
	private void EnableInputs() {
		switch (gameManager.Players.Length) {
		case 1:
			Inputs[0].SetActive(true);
			Inputs[1].SetActive(false);
			Inputs[2].SetActive(false);
			Inputs[3].SetActive(false);
			break;
		case 2:
			Inputs[0].SetActive(false);
			Inputs[1].SetActive(true);
			Inputs[2].SetActive(false);
			Inputs[3].SetActive(false);
			break;
		case 3:
			Inputs[0].SetActive(false);
			Inputs[1].SetActive(false);
			Inputs[2].SetActive(true);
			Inputs[3].SetActive(false);
			break;
		case 4:
			Inputs[0].SetActive(false);
			Inputs[1].SetActive(false);
			Inputs[2].SetActive(false);
			Inputs[3].SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Sent by a dropped figure: every name box that holds a figure takes its name; a box that a figure has
	/// left loses the name it gave, while a name typed since stays.
	/// </summary>
	private void CheckSlots() {
		foreach (UIInput[] boxes in new UIInput[][] { InputBoxesOnePlayer, InputBoxesTwoPlayers, InputBoxesThreePlayers, InputBoxesFourPlayers }) {
			foreach (UIInput input in boxes) {
				DragDropItem item = input.GetComponentInChildren<DragDropItem>();
				string given;
				if (item != null) {
					input.text = item.Name;
					figureNames[input] = item.Name;
				}
				else if (figureNames.TryGetValue(input, out given)) {
					// Example: a figure named Ann fills a box with Ann, and once it leaves, Ann is
					// cleared. If the user typed Bo in the meantime, Bo stays. The record is
					// dropped either way.
					if (input.text.Equals(given)) {
						input.text = string.Empty;
					}
					figureNames.Remove(input);
				}
			}
		}
		CheckInputs();
	}

	private void CheckInputs() {
		bool activePlay = true;
		
		// A Players length outside one to four checks no box, so activePlay stays true and Play is
		// shown.
		switch (gameManager.Players.Length) {
		case 1:
			foreach(UIInput input in InputBoxesOnePlayer) {
				if(input.text.Equals(string.Empty)) {
					activePlay = false;
				}
			}
			break;
		case 2:
			foreach(UIInput input in InputBoxesTwoPlayers) {
				if(input.text.Equals(string.Empty)) {
					activePlay = false;
				}
			}
			break;
		case 3:
			foreach(UIInput input in InputBoxesThreePlayers) {
				if(input.text.Equals(string.Empty)) {
					activePlay = false;
				}
			}
			break;
		case 4:
			foreach(UIInput input in InputBoxesFourPlayers) {
				if(input.text.Equals(string.Empty)) {
					activePlay = false;
				}
			}
			break;
		}
		
		if (activePlay) {
			PlayBtn.gameObject.SetActive(true);
		} else {
			PlayBtn.gameObject.SetActive(false);
		}
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// MainMenu's Director: shows one panel at a time, sets the game mode and starts the mode's scene
/// through the fade and LoadScene.
/// </summary>
public class MainMenuManager : MonoBehaviour {
	public GameObject FadePanel;
	public GameObject FadeIn;
	public GameObject FadeOut;
	public GameObject MainMenuPanel;
	public GameObject ClassicMenu;
	public GameObject X01Menu;
	public GameObject ArcadeMenu;
	public GameObject PlayerSelectionMenu;
	public GameObject RankingMenu;
	// Lighting presets handed on to the gameplay scenes, where RenderSettingsManager picks one.
	public List<Structs.RenderSetting> RenderSetting;

	private GameManager gameManager;

	private Structs.MenuState menuState;

	private void Awake() {
		gameManager = GameManager.Instance;
		gameManager.MainMenuManager = this;

		gameManager.ArcadeLevels = new ArcadeLevelsLoader().GetData(Resources.Load("ArcadeLevels") as TextAsset);
		gameManager.RenderSetting = RenderSetting;

		menuState = Structs.MenuState.MainMenu;
	}

	void Start () {
		// The panel must be active before fades are added under it by AddChild.
		FadePanel.gameObject.SetActive(true);

		ShowPanel(MainMenuPanel);
	}

	private void OnClassic() {
		gameManager.GameMode = "Classic";
		ShowPanel(ClassicMenu);
	}

	private void OnX01() {
		gameManager.GameMode = "X01";
		ShowPanel(X01Menu);
	}

	/// <summary>
	/// Every arcade run starts at the first level.
	/// </summary>
	private void OnArcade() {
		gameManager.GameMode = "Arcade";
		gameManager.ActualArcadeLevel = 0;
		ShowPanel(ArcadeMenu);
	}

	private void OnRanking() {
		ShowPanel(RankingMenu);
	}

	private void OnBack() {
		ShowPanel(MainMenuPanel);
	}

	public void GoPlayerSelectionMenu() {
		ShowPanel(PlayerSelectionMenu);
	}

	/// <summary>
	/// The guard stops repeated calls from stacking fades; LoadScene then opens SceneToLoad.
	/// </summary>
	public void GoPlayScene() {
		if (menuState != Structs.MenuState.PlayScene) {
			menuState = Structs.MenuState.PlayScene;

			switch (gameManager.GameMode) {
			case "Classic":
				gameManager.SceneToLoad = "ClassicScene";
				break;
			case "X01":
				gameManager.SceneToLoad = "X01Scene";
				break;
			case "Arcade":
				gameManager.SceneToLoad = "GameplayScene";
				break;
			}
			ShowFade();
		}
	}

	private void FadeCompleted() {
		Application.LoadLevel("LoadScene");
	}

	private void HideFade() {
		NGUITools.AddChild(FadePanel, FadeOut);
	}

	private void ShowFade() {
		NGUITools.AddChild(FadePanel, FadeIn);
	}

	private void ShowPanel(GameObject panel) {
		MainMenuPanel.SetActive(false);
		ClassicMenu.SetActive(false);
		X01Menu.SetActive(false);
		ArcadeMenu.SetActive(false);
		PlayerSelectionMenu.SetActive(false);
		RankingMenu.SetActive(false);

		panel.SetActive(true);
	}
}

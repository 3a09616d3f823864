using System;
using UnityEngine;

/// <summary>
/// Manages the UI of the presentation of each player's turn
/// </summary>
public class PresentationManager : MonoBehaviour {
	
	/// <summary>
	/// Reference to the gameObject with Arcade's information
	/// </summary>
	public GameObject ArcadeInfo;
	
	/// <summary>
	/// Reference to the label with the number of the Arcade level
	/// </summary>
	public UILabel LevelLbl;
	
	/// <summary>
	/// Reference to the label with the number of the rounds of the Arcade level
	/// </summary>
	public UILabel RoundsLbl;
	
	/// <summary>
	/// Reference to the label with the points obtained on the Arcade level
	/// </summary>
	public UILabel PointsLbl;
	
	/// <summary>
	/// Reference to the label with the Arcade level goal
	/// </summary>
	public UILabel GoalLbl;
	
	/// <summary>
	/// Reference to the label with the total points of the Arcade player
	/// </summary>
	public UILabel TotalPointsLbl;
	
	/// <summary>
	/// Reference to the label with the player's name
	/// </summary>
	public UILabel PlayerName;
	
	/// <summary>
	/// Reference to the image of the player's face
	/// </summary>
	public UISprite PlayerFace;
	
	/// <summary>
	/// Reference to the image with the information of a Pole round
	/// </summary>
	public GameObject TypeRound;
	
	/// <summary>
	/// The game manager
	/// </summary>
	private GameManager gameManager;
	
	/// <summary>
	/// To know if the screen it's going to be activated the first time after coming from the menu
	/// </summary>
	private bool firstTime = true;
	
	/// <summary>
	/// Cached here because OnEnable runs after Awake and uses it.
	/// </summary>
	void Awake () {
		gameManager = GameManager.Instance;
	}
	
	void OnEnable () {
		// OnEnable runs every time this screen is shown, so the splash sound plays only on the
		// first showing of this instance and the turn-change sound on every later one.
		if(firstTime) {
			firstTime = false;
			// Play sound of loading screen
			NGUITools.PlaySound(gameManager.GameplayManager.SoundBank.SplashSound, NGUITools.soundVolume);
		}
		else {
			// Play changing turn sound
			NGUITools.PlaySound(gameManager.GameplayManager.SoundBank.ChangeTurn, NGUITools.soundVolume);
		}
		
		// Exact, case-sensitive match; any other mode string gets the regular presentation.
		if(gameManager.GameMode.Equals("Arcade")) {
			EnableArcadePresentation();
		}
		else {
			EnablePresentation();
		}
	}
	
	/// <summary>
	/// Enables the presentation's information for a regular game mode
	/// </summary>
	private void EnablePresentation() {
		PlayerName.text = gameManager.GameplayManager.PlayersManager.ActualPlayer.NamePlayer;
		// The sprite is looked up by the player's name, so the atlas needs a sprite named exactly
		// like each player.
		PlayerFace.spriteName = gameManager.GameplayManager.PlayersManager.ActualPlayer.NamePlayer;
		// Resizes the widget to the new sprite's own size.
		PlayerFace.MakePixelPerfect();
		if(gameManager.GameplayManager.PoleRound) {
			TypeRound.gameObject.SetActive(true);
		}
		else {
			TypeRound.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Enables the presentation's information for the Arcade game mode
	/// </summary>
	private void EnableArcadePresentation() {
		PlayerName.text = gameManager.GameplayManager.PlayersManager.ActualPlayer.NamePlayer;
		PlayerFace.spriteName = gameManager.GameplayManager.PlayersManager.ActualPlayer.NamePlayer;
		PlayerFace.MakePixelPerfect();
		// Pole rounds are never flagged in Arcade mode.
		TypeRound.gameObject.SetActive(false);
		// ActualArcadeLevel counts from zero, so level 0 is shown as level 1.
		LevelLbl.text = Localization.instance.Get("LABEL_ARCADE_LEVEL") + " " + (gameManager.ActualArcadeLevel + 1);
		RoundsLbl.text = gameManager.NumRounds.ToString();
		PointsLbl.text = gameManager.GameplayManager.PlayersManager.ActualPlayer.GetArcadeLevelScore().ToString();
		GoalLbl.text = gameManager.NumPoints.ToString();
		TotalPointsLbl.text = gameManager.GameplayManager.PlayersManager.ActualPlayer.TotalScore.ToString();
		ArcadeInfo.SetActive(true);
	}
}

/*
 * Runs the splash screen. On start it shows the fade panel, does one-time first-run setup, makes
 * sure the music and sound manager objects exist, plays the splash sound and starts session and
 * banner services. GoMainMenu adds a fade-in child. FadeCompleted stores MainMenu as the scene to
 * load and opens LoadScene, whose LoadManager reads and clears it. HideFade matches the message
 * ActiveFade sends to the Director object.
 */
using UnityEngine;

public class SplashMenuManager : MonoBehaviour {
	public GameObject SoundPrefab;
	public GameObject FadePanel;
	public GameObject FadeIn;
	public GameObject FadeOut;
	
	private GameManager gameManager;
	private SoundBank soundBank;

	private Structs.MenuState menuState;

	void Start () {
		gameManager = GameManager.Instance;

		FadePanel.gameObject.SetActive(true);

		menuState = Structs.MenuState.SplashMenu;
		FirstInitialization();
		CheckSound();
		InitializeFlurry();
		InitializeMoPub();
	}

	private void FirstInitialization() {
		// The flag is set before the leaderboard defaults are written, so they are seeded only on
		// the first run.
		if (!PlayerPrefsX.GetBool(Constants.PREF_FIRST_INITIALIZATION)) {
			PlayerPrefsX.SetBool(Constants.PREF_FIRST_INITIALIZATION, true);
			
			HighScoreManager.Instance.Initialize();
		}
	}

	private void CheckSound() {
		if (soundBank == null) {
			soundBank = GameObject.Find("SoundBank").GetComponent<SoundBank>();
		}
		
		// Both objects are looked up again if either is missing. SoundPrefab is instantiated and
		// the lookups repeated only if a lookup still fails.
		if (!gameManager.MusicManager || !gameManager.SoundManager) {
			gameManager.MusicManager = GameObject.Find("MusicManager");
			gameManager.SoundManager = GameObject.Find("SoundManager");
			
			if(!gameManager.MusicManager || !gameManager.SoundManager) {
				Instantiate(SoundPrefab, Vector3.zero, Quaternion.identity);
				
				gameManager.MusicManager = GameObject.Find("MusicManager");
				gameManager.SoundManager = GameObject.Find("SoundManager");
			}
		}

		NGUITools.PlaySound(soundBank.SplashSound, NGUITools.musicVolume);
	}

	private void PlayVoiceSound() {
		int number = Random.Range(0, soundBank.DartsUp.Length);
		NGUITools.PlaySound(soundBank.DartsUp[number], NGUITools.soundVolume);
	}
	
	private void InitializeFlurry() {
		FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", false, false);
	}
	
	private void InitializeMoPub() {
		bool pem = PlayerPrefsX.GetBool("Full_App", false);
		if (!pem) gameManager.MopubController.CreateBanner();
	}

	private void GoMainMenu() {
		// The state guard keeps repeated calls from adding more than one fade-in.
		if (menuState != Structs.MenuState.MainMenu) {
			menuState = Structs.MenuState.MainMenu;
			ShowFade();
		}
	}

	private void FadeCompleted() {
		gameManager.SceneToLoad = "MainMenu";
		Application.LoadLevel("LoadScene");
	}
	
	private void HideFade() {
		NGUITools.AddChild(FadePanel, FadeOut);
	}

	private void ShowFade() {
		NGUITools.AddChild(FadePanel, FadeIn);
	}
}

/*
 * Switches the gameplay screen's HUD panels. Each Set method shows one of the presentation,
 * result, gameplay, replay or pause panels and hides the rest, except that presentation also shows
 * the ranking panel and SetCutsceneInHUD hides all six. ShowFade and HideFade add a new FadeIn or
 * FadeOut instance under FadePanel. FadeCompleted loads LoadScene only when the gameplay state is
 * MainMenu.
 */
using UnityEngine;

public class GameplayUIManager : MonoBehaviour
{
	public GameObject FadePanel;
	public GameObject FadeIn;
	public GameObject FadeOut;
	public GameObject PresentationHUD;
	public GameObject ResultHUD;
	public GameObject GameplayHUD;
	public GameObject ReplayHUD;
	public GameObject RankingHUD;
	public GameObject PauseHUD;
	public GameObject PointEffectPrefab;

	GameManager gameManager;
	GameplayManager gameplayManager;

	private void Awake()
	{
		gameManager = GameManager.Instance;
		// Cached once, so GameManager.GameplayManager must be assigned before this Awake; a later
		// reassignment is not seen here.
		gameplayManager = gameManager.GameplayManager;
	}
	
	private void Start()
	{
		FadePanel.gameObject.SetActive(true);
	}

	void FadeCompleted()
	{
		// Any other gameplay state leaves the scene as it is.
		switch(gameplayManager.GameplayState)
		{
			case Structs.GameplayState.MainMenu:
			{
				Application.LoadLevel("LoadScene");
				break;
			}
		}
	}

	public void SetPresentationHUD()
	{
		PresentationHUD.SetActive(true);
		ResultHUD.SetActive(false);
		GameplayHUD.SetActive(false);
		ReplayHUD.SetActive(false);
		RankingHUD.SetActive(true);
		PauseHUD.SetActive(false);
	}
	
	public void SetResultHUD()
	{
		PresentationHUD.SetActive(false);
		ResultHUD.SetActive(true);
		GameplayHUD.SetActive(false);
		ReplayHUD.SetActive(false);
		RankingHUD.SetActive(false);
		PauseHUD.SetActive(false);
	}
	
	public void SetCutsceneInHUD()
	{
		PresentationHUD.SetActive(false);
		ResultHUD.SetActive(false);
		GameplayHUD.SetActive(false);
		ReplayHUD.SetActive(false);
		RankingHUD.SetActive(false);
		PauseHUD.SetActive(false);
	}

	public void SetGameplayHUD()
	{
		PresentationHUD.SetActive(false);
		ResultHUD.SetActive(false);
		GameplayHUD.SetActive(true);
		ReplayHUD.SetActive(false);
		RankingHUD.SetActive(false);
		PauseHUD.SetActive(false);
	}
	
	public void SetReplayHUD()
	{
		PresentationHUD.SetActive(false);
		ResultHUD.SetActive(false);
		GameplayHUD.SetActive(false);
		ReplayHUD.SetActive(true);
		RankingHUD.SetActive(false);
		PauseHUD.SetActive(false);
	}
	
	public void SetPauseHUD()
	{
		PresentationHUD.SetActive(false);
		ResultHUD.SetActive(false);
		GameplayHUD.SetActive(false);
		ReplayHUD.SetActive(false);
		RankingHUD.SetActive(false);
		PauseHUD.SetActive(true);
	}

	public void HideFade()
	{
		// Neither fade method touches FadePanel's active state, which Start turns on.
		NGUITools.AddChild(FadePanel, FadeOut);
	}

	public void ShowFade()
	{
		NGUITools.AddChild(FadePanel, FadeIn);
	}
}

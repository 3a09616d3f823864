/*
 * Runs the pause screen. Enabling it stops game time, shows the normal window and unlocks the
 * cursor; disabling it restores time scale 1 and locks the cursor. The handlers switch windows,
 * return the current player to LastState, or leave for MainMenu.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour
{
	public GameObject NormalWindow;
	public GameObject ExitWindow;

	GameManager gameManager;

	private void Awake()
	{
		gameManager = GameManager.Instance;
	}

	private void OnEnable()
	{
		Time.timeScale = 0;
		ActivateNormalWindow();
		Screen.lockCursor = false;
	}

	void OnContinue()
	{
		gameManager.GameplayManager.PlayersManager.ActualPlayer.ChangeState(gameManager.GameplayManager.PlayersManager.ActualPlayer.LastState);
	}

	void OnExit()
	{
		// Time scale is restored before loading, since it persists across scenes.
		Time.timeScale = 1;
		Application.LoadLevel("MainMenu");
	}

	void OnNormalWindow()
	{
		ActivateNormalWindow();
	}

	void OnExitWindow()
	{
		ActivateExitWindow();
	}

	void ActivateNormalWindow()
	{
		NormalWindow.SetActive(true);
		ExitWindow.SetActive(false);
	}

	void ActivateExitWindow()
	{
		NormalWindow.SetActive(false);
		ExitWindow.SetActive(true);
	}

	private void OnDisable()
	{
		Time.timeScale = 1;
		Screen.lockCursor = true;
	}
}

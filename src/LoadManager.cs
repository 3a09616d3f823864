/*
 * Reads and clears the scene name queued in the game manager and drops its menu and gameplay
 * manager references. It then unloads unused assets, collects garbage and loads that scene.
 */
using UnityEngine;
using System;

public class LoadManager : MonoBehaviour {

	private GameManager gameManager;

	private string nextScene;

	void Start () {
		gameManager = GameManager.Instance;
		nextScene = gameManager.SceneToLoad;
		gameManager.SceneToLoad = string.Empty;

		gameManager.MainMenuManager = null;
		gameManager.GameplayManager = null;

		Resources.UnloadUnusedAssets();
		GC.Collect();
		Application.LoadLevel(nextScene);
	}
}

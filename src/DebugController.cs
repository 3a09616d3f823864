/*
 * Draws an immediate-mode debug overlay. A toggle in the top right corner sets GameManager's
 * DebugMenu flag every GUI pass. While that flag is on, a button shows or hides the debug panel in
 * gameplay scenes, or deletes all PlayerPrefs in the main menu.
 */
using UnityEngine;

public class DebugController : MonoBehaviour {

    private GameManager gameManager;
    private GameObject DebugPanel;

    void Awake () {
        gameManager = GameManager.Instance;
        // GameObject.Find only returns active objects, so the panel must be active when Awake runs
        // or DebugPanel stays null.
        DebugPanel = GameObject.Find("Debug - Panel");
    }

    void OnGUI () {
        if (gameManager.DebugMenu) {
            if (Application.loadedLevelName.Equals("GameplayScene") || Application.loadedLevelName.Equals("TestScene")) {
                if (GUI.Button(new Rect((Screen.width * 0.9f), (Screen.height * 0.05f), (Screen.width * 0.07f), (Screen.height * 0.05f)), "Debug")) {
                    DebugPanel.SetActive(!DebugPanel.activeSelf);
                }
            }
            else if (Application.loadedLevelName.Equals("MainMenu")) {
                if (GUI.Button(new Rect((Screen.width * 0.9f), (Screen.height * 0.05f), (Screen.width * 0.07f), (Screen.height * 0.05f)), "Reset"))
                {
                    PlayerPrefs.DeleteAll();
                }
            }
        }
        // The toggle is drawn whatever the flag's state, so the menu can always be switched back
        // on.
        GameManager.Instance.DebugMenu = GUI.Toggle(new Rect((Screen.width * 0.9f), (Screen.height * 0f), (Screen.width * 0.2f), (Screen.height * 0.1f)), GameManager.Instance.DebugMenu, "Debug Menu");
    }
}

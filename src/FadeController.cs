/*
 * Reacts to fade animation events. When the fade-in ends, it shows an ad banner if the app is not
 * the full version, an ad is available and the scene is not SplashMenu. Otherwise it tells
 * Director the fade is complete. After the banner path, OnClickFade hides the banner and sends the
 * same message.
 */
using UnityEngine;

public class FadeController : MonoBehaviour {

   public bool Hide;

    private GameObject director;
    //Reference to GameManager
    private GameManager gameManager;

    void Awake()
    {
        gameManager = GameManager.Instance;
        director = GameObject.Find("Director");
    }

    //Animation is completed
    void EndedShow()
    {
        bool FullApp = PlayerPrefsX.GetBool("Full_App", false);
        if (!FullApp && gameManager.MopubController.AdAvailable && !Application.loadedLevelName.Equals("SplashMenu")) {
            gameManager.MopubController.ShowBanner(true);
        }
        else {
            director.SendMessage("FadeCompleted");
            // With no scene queued the fade object destroys itself; otherwise it is kept.
            if(GameManager.Instance.SceneToLoad.Equals(string.Empty))
                Destroy(this.gameObject);
        }
    }

    void EndedHide()
    {
        Destroy(this.gameObject);
    }

    void OnClickFade() {
        gameManager.MopubController.ShowBanner(false);
        director.SendMessage("FadeCompleted");
        if (GameManager.Instance.SceneToLoad.Equals(string.Empty))
            Destroy(this.gameObject);
    }
}

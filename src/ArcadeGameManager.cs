/*
 * Drives an arcade match as a loop of turns and rounds on top of GameplayManager. Continue asks
 * PlayersManager for the next player and starts that player's presentation. Once every player has
 * thrown, it either orders players by pole score or advances the round counter. NextRound ends the
 * match when the counter reaches NumRounds, judging the summed round scores against NumPoints.
 * BeginEnd saves a high score and returns to the main menu.
 */
using UnityEngine;

public class ArcadeGameManager : GameplayManager 
{
	// Use this for initialization
	private void Start () 
	{
        // The timed analytics event opened here is closed in BeginEnd.
        FlurryAndroid.logEvent("ArcadeTime", true);
        // Invoke calls Continue by name after 0.1 s, so renaming Continue stops the match from
        // starting.
        Invoke("Continue", 0.1f);
	}

    public override void Continue()
    {
        if (playersManager.HaveNextPlayer())
        {
            BeginPresentation();
        }
        else if (poleRound)
        {
            SetPole();
            BeginResult();
        }
        else
        {
            // The counter advances before NextRound compares it. With NumRounds 3 the match ends
            // after the third full pass of players (counter 1, 2, then 3, which fails the check).
            actualRound++;
            NextRound();
        }
    }

    public override void NextRound()
    {
        ResetAllPlayers();
        if (actualRound < gameManager.NumRounds)
        {
            Continue();
        }
        else
        {
            if (CheckVictory())
            {
                NGUITools.PlaySound(soundBank.ArcadeGood, NGUITools.soundVolume);
                isGameFinished = true;
                gameOver = false;
                actualRound = 0;
            }
            else
            {
                NGUITools.PlaySound(soundBank.ArcadeBad, NGUITools.soundVolume);
                isGameFinished = true;
                gameOver = true;
                actualRound = 0;
            }
            BeginResult();
        }
    }

    public override void BeginPresentation()
    {
        dartsManager.CleanDartBoard();
        gameplayUIManager.SetPresentationHUD();
        cameraManager.SetBucleCamera();
    }

    public override void BeginResult()
    {
        // Clears the flag that Player.DartCollided sets when the level score first reaches
        // NumPoints, so the target sound can play again.
        playersManager.ActualPlayer.ArcadeSound = false;
        gameplayUIManager.SetResultHUD();
        cameraManager.SetBucleCamera();
    }

    public override void BeginCutsceneIn()
    {
        gameplayUIManager.SetCutsceneInHUD();
        cameraManager.SetCutsceneInCamera();
    }

    public override void BeginPlayerGameplay()
    {
        playersManager.StartTurn();
    }

    public override void BeginReplay()
    {
        gameplayUIManager.SetReplayHUD();
        replayManager.Play();
        cameraManager.SetReplayCamera();
    }

    public override void BeginEnd()
    {
        FlurryAndroid.endTimedEvent("ArcadeTime");
        HighScoreManager.Instance.SaveHighScore(playersManager.ActualPlayer.NamePlayer, playersManager.ActualPlayer.TotalScore);
        Application.LoadLevel("MainMenu");
    }

    public override bool CheckVictory()
    {
        bool hasWin = false;
        // Wins on the sum of the player's round scores. With NumPoints 200 and rounds of 80, 70
        // and 60, the sum 210 wins.
        if (playersManager.ActualPlayer.GetArcadeLevelScore() >= gameManager.NumPoints)
        {
            hasWin = true;
            playerWinner = playersManager.ActualPlayer;
        }
        return hasWin;
    }
}

/*
 * Runs an X01 match, where each player counts down from NumPoints. The turn loop matches the other
 * modes, but victory is an exact zero remainder, checked after every throw by Player.EndThrow,
 * which then invokes BeginResult. SetRanking orders players by points left, fewest first. It is
 * applied in BeginResult once the game is finished, or in NextRound when the rounds run out.
 */
using UnityEngine;
using System.Collections.Generic;

public class X01GameManager : GameplayManager 
{
	private void Start () 
	{
        FlurryAndroid.logEvent("X01Time", true);
        // Continue is called by name 0.1 s later, so it must keep that name.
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
            // After the pole pass, isGameFinished is still false, so BeginResult shows the pole
            // order without ranking by points.
            SetPole();
            BeginResult();
        }
        else
        {
            NextRound();
        }
    }

    public override void NextRound()
    {
        ResetAllPlayers();
        // Once actualRound reaches NumRounds, the game ends ranked by points left.
        if (actualRound < gameManager.NumRounds)
        {
            Continue();
        }
        else
        {
            SetRanking();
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
        // A checkout ends the game: rank by points left before the result shows them.
        if (isGameFinished)
        {
            SetRanking();
        }
        NGUITools.PlaySound(soundBank.Result, NGUITools.soundVolume);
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
        FlurryAndroid.endTimedEvent("X01Time");
        Application.LoadLevel("MainMenu");
    }

    public override void SetRanking()
    {
        SortedDictionary<float, Player> tempPlayers = new SortedDictionary<float, Player>();
        List<Player> finalPlayers = new List<Player>();

        foreach (Player player in playersManager.ActivePlayers)
        {
            // The key is the remainder plus NumPlayer/100. With NumPoints 301, player 1 on 250 and
            // player 2 on 280 give 51.01 and 21.02, so player 2 ranks first. On equal remainders
            // the lower NumPlayer wins.
            float tempScore = (gameManager.NumPoints - player.TotalScore) + ((float)player.NumPlayer / 100);
            tempPlayers.Add(tempScore, player);
        }

        // Ascending order is kept as is, so the fewest points left comes first.
        foreach (Player player in tempPlayers.Values)
        {
            finalPlayers.Add(player);
        }

        playersManager.ActivePlayers = finalPlayers;
        playerWinner = playersManager.ActivePlayers[0];
        isGameFinished = true;
    }

    public override bool CheckVictory()
    {
        bool hasWin = false;
        // Only an exact zero wins. Player.IsValidX01Score rolls a total back rather than letting
        // it pass NumPoints.
        if (gameManager.NumPoints - playersManager.ActualPlayer.TotalScore == 0)
        {
            hasWin = true;
            playerWinner = playersManager.ActualPlayer;
        }
        return hasWin;
    }
}

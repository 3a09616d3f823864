/*
 * Runs a classic match: players throw in turn, each full pass of players is one round, and after
 * NumRounds rounds players are ranked by total score. Continue and NextRound form the loop, with
 * HaveNextPlayer acting as the cursor over the turn order. A pole round first reorders players by
 * pole score before normal rounds. SetRanking writes the final order back to PlayersManager and
 * marks the game finished.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ClassicGameManager : GameplayManager 
{
	private void Start () 
	{
        FlurryAndroid.logEvent("ClassicTime", true);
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
            SetPole();
            BeginResult();
        }
        else
        {
            // Incremented before NextRound compares it with NumRounds, so the match ends after
            // NumRounds full passes.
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
        FlurryAndroid.endTimedEvent("ClassicTime");
        Application.LoadLevel("MainMenu");
    }

    public override void SetRanking()
    {
        SortedDictionary<float, Player> tempPlayers = new SortedDictionary<float, Player>();
        List<Player> finalPlayers = new List<Player>();

        foreach (Player player in playersManager.ActivePlayers)
        {
            // Adds NumPlayer/100 so equal totals still give distinct keys, since
            // SortedDictionary.Add throws on a duplicate key. Players 1 and 2 both on 120 become
            // 120.01 and 120.02.
            float tempScore = player.TotalScore + ((float)player.NumPlayer / 100);
            tempPlayers.Add(tempScore, player);
        }

        // Keys sort ascending, so reversing puts the highest total first. In the tie above, player
        // 2 ranks ahead of player 1.
        foreach (Player player in tempPlayers.Values.Reverse())
        {
            finalPlayers.Add(player);
        }

        playersManager.ActivePlayers = finalPlayers;
        playerWinner = playersManager.ActivePlayers[0];
        isGameFinished = true;
    }
}

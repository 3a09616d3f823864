/*
 * Wraps EZReplayManager's static record and playback calls. When a replay finishes,
 * CompletedReplay stops it and lets the current player's EndThrow decide what follows.
 */
using UnityEngine;

public class ReplayManager : MonoBehaviour 
{
    public void Play()
    {
        EZReplayManager.Play(-4, true, false, true);
    }

    public void Record()
    {
        EZReplayManager.Record();
    }

    public void Stop()
    {
        EZReplayManager.Stop();
    }

    public void StopReplay()
    {
        EZReplayManager.StopReplay();
    }

    public void CompletedReplay()
    {
        StopReplay();

        GameManager gameManager = GameManager.Instance;
        gameManager.GameplayManager.PlayersManager.ActualPlayer.EndThrow();
    }
}

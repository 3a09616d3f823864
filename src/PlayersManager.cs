/*
 * Keeps the roster for a match. It fixes the darts per turn from the game mode, activates one
 * Player object per name from GameManager, and walks the turn order through HaveNextPlayer. The
 * match controllers read and replace ActivePlayers to reorder turns and rankings, while
 * actualPlayer marks whose turn it is.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayersManager : MonoBehaviour 
{
    public Player[] players;
    public PlayerUI PlayersUI;

    private GameManager gameManager;
    private List<Player> activePlayers;
    private Player actualPlayer;

    private int actualPosition;
    private int numDarts;

    private void Awake()
    {
        gameManager = GameManager.Instance;

        // SetDarts must come first, because activating a Player in SetPlayers can run its Awake,
        // which sizes its dart array from NumDarts.
        SetDarts();
        SetPlayers();
    }

    private void SetDarts()
    {
        switch (gameManager.GameMode)
        {
            case "Classic":
                numDarts = Constants.NUM_DARTS_CLASSIC;
                break;

            case "X01":
                numDarts = Constants.NUM_DARTS_X01;
                break;

            case "Arcade":
                numDarts = Constants.NUM_DARTS_ARCADE;
                break;

            default:
                // For a mode name not listed above, the mode is taken from the loaded scene name
                // and written back to GameManager; any other scene falls back to Arcade.
                if (Application.loadedLevelName.Equals("ClassicScene"))
                {
                    gameManager.GameMode = "Classic";
                    numDarts = Constants.NUM_DARTS_CLASSIC;
                }
                else if (Application.loadedLevelName.Equals("X01Scene"))
                {
                    gameManager.GameMode = "X01";
                    numDarts = Constants.NUM_DARTS_X01;
                }
                else
                {
                    gameManager.GameMode = "Arcade";
                    numDarts = Constants.NUM_DARTS_ARCADE;
                }
                break;
        }
    }

    private void SetPlayers()
    {
        activePlayers = new List<Player>();

        // The players array needs at least as many entries as names. NumPlayer is 1-based and
        // serves as the tie-breaker in the ranking keys.
        for (int i = 0; i < gameManager.Players.Length; i++) 
		{
            players[i].gameObject.SetActive(true);
            players[i].NamePlayer = gameManager.Players[i];
			players[i].NumPlayer = i + 1;
            activePlayers.Add(players[i]);
        }

        actualPlayer = activePlayers[0];
    }

    /// <summary>
    /// Acts as a cursor over ActivePlayers: each call selects the next player and returns true, and
    /// the call after the last one resets the cursor and returns false. With two players the calls
    /// return true, true, false, then start over. The bound comes from GameManager.Players, while
    /// the selection reads the possibly reordered ActivePlayers.
    /// </summary>
    public bool HaveNextPlayer()
    {
        bool hasNext = false;

        if (actualPosition < gameManager.Players.Length)
        {
            hasNext = true;
            actualPlayer = activePlayers[actualPosition];
            actualPosition++;
        }
        else
        {
            hasNext = false;
            actualPosition = 0;
        }

        return hasNext;
    }

    /// <summary>
    /// Every player is set to Idle first, so only the current player reacts to input after MyTurn.
    /// </summary>
    public void StartTurn()
    {
        foreach (Player player in activePlayers)
        {
            player.PlayerState = Structs.PlayerState.Idle;
        }
        actualPlayer.MyTurn();
    }

    #region "Setter & Getters"

    public List<Player> ActivePlayers
    {
        get { return activePlayers; }
        set { activePlayers = value; }
    }

    public int NumDarts
    {
        get { return numDarts; }
        set { numDarts = value; }
    }

    public Player ActualPlayer
    {
        get { return actualPlayer; }
        set { actualPlayer = value; }
    }

    #endregion
}

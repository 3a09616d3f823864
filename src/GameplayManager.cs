/*
 * Serves as the base for the per-mode match controllers. It wires up the scene's managers, owns
 * the shared match state (pole flag, round counter, winner, finished and game-over flags) and
 * declares the virtual steps each mode overrides. Awake registers the instance on the GameManager
 * singleton, which Player and ReplayManager use to reach the other managers, so it has to run
 * before any Player wakes. The shared helpers SetPole and ResetAllPlayers reorder and reset the
 * active players between rounds.
 */
using UnityEngine;
using System.Collections.Generic;

using Structs;

public class GameplayManager : MonoBehaviour 
{
    public bool ActiveGyromote;
    public GameObject SoundPrefab;

    protected GameManager gameManager;

    protected GameplayUIManager gameplayUIManager;
    protected SoundBank soundBank;

    protected CameraManager cameraManager;
    protected PlayersManager playersManager;
    protected DartsManager dartsManager;
    protected DartboardManager dartboardManager;
    protected ReplayManager replayManager;

    protected Structs.GameplayState gameplayState;

    protected bool poleRound;
    protected int actualRound;

    protected Player playerWinner;
    protected bool isGameFinished;
    protected bool gameOver;

    private void Awake()
    {
        gameManager = GameManager.Instance;
        // Player.Awake reads PlayersManager through this reference, so this registration and
        // SetComponents below must finish before any Player object wakes.
        gameManager.GameplayManager = this;

        Screen.lockCursor = true;

        // With no player list, a single default name is filled in, which also makes poleRound
        // false below.
        if (gameManager.Players == null)
        {
            gameManager.Players = new string[] { "John" };
        }

        // Only matches with two or more players start with a pole round that sets the throwing
        // order.
        if (gameManager.Players.Length > 1)
        {
            poleRound = true;
        }
        else
        {
            poleRound = false;
        }

        CheckSound();
        SetComponents();
    }

    /// <summary>
    /// Locates the sound bank and makes sure the music and sound manager objects exist, looking
    /// them up by name and instantiating SoundPrefab when either is missing. It then stops the
    /// current music source and starts the main theme.
    /// </summary>
    private void CheckSound()
    {
        if (soundBank == null)
        {
            soundBank = GameObject.Find("SoundBank").GetComponent<SoundBank>();
        }
        
        if (!gameManager.MusicManager || !gameManager.SoundManager)
        {
            gameManager.MusicManager = GameObject.Find("MusicManager");
            gameManager.SoundManager = GameObject.Find("SoundManager");
            if (!gameManager.MusicManager || !gameManager.SoundManager)
            {
                // The lookups right after this expect the prefab to contain objects named
                // MusicManager and SoundManager.
                Instantiate(SoundPrefab, Vector3.zero, Quaternion.identity);
                gameManager.MusicManager = GameObject.Find("MusicManager");
                gameManager.SoundManager = GameObject.Find("SoundManager");
            }
        }
        GameObject.Find("MusicManager").GetComponent<AudioSource>().Stop();
        NGUITools.PlayMusic(soundBank.MainTheme, NGUITools.musicVolume);
    }

    /// <summary>
    /// Every lookup is by GameObject name; GameObject.Find returns null for a missing name, and
    /// GetComponent on it then throws.
    /// </summary>
    private void SetComponents()
    {
        gameplayUIManager = GameObject.Find("GUI").GetComponent<GameplayUIManager>();
        cameraManager = GameObject.Find("CameraManager").GetComponent<CameraManager>();
        playersManager = GameObject.Find("PlayersManager").GetComponent<PlayersManager>();
        dartsManager = GameObject.Find("DartsManager").GetComponent<DartsManager>();
        dartboardManager = GameObject.Find("Dartboard").GetComponent<DartboardManager>();
        replayManager = GameObject.Find("ReplayManager").GetComponent<ReplayManager>();
    }

    #region "Gameplay Methods"

    public virtual void Continue()
    {
        //Override
    }

    public virtual void NextRound()
    {
        //Override
    }

    public virtual void BeginPresentation()
    {
        //Override
    }

    public virtual void BeginResult()
    {
        //Override
    }

    public virtual void BeginCutsceneIn()
    {
        //Override
    }

    public virtual void BeginPlayerGameplay()
    {
        //Override
    }

    public virtual void BeginReplay()
    {
        //Override
    }

    public virtual void BeginEnd()
    {
        //Override
    }

    /// <summary>
    /// The state check keeps repeated calls from restarting the fade. The scene to load is stored
    /// on GameManager before the fade starts.
    /// </summary>
    private void GoHome()
    {
        if (gameplayState != Structs.GameplayState.MainMenu)
        {
            gameplayState = Structs.GameplayState.MainMenu;
            gameManager.SceneToLoad = "MainMenu";
            gameplayUIManager.ShowFade();
        }
    }

    public virtual bool CheckVictory()
    {
        return false;
    }

    public virtual void SetRanking()
    {
        //Override
    }

    /// <summary>
    /// Orders active players by pole score ascending, so the throw closest to the board centre (the
    /// smallest score from Player.SetPoleScore) goes first. NumPlayer/100 keeps equal scores
    /// distinct as dictionary keys: scores of 23 for players 1 and 2 become 23.01 and 23.02, so
    /// player 1 goes first.
    /// </summary>
    protected void SetPole()
    {
        SortedDictionary<float, Player> tempPlayers = new SortedDictionary<float, Player>();
        List<Player> finalPlayers = new List<Player>();

        foreach (Player player in playersManager.ActivePlayers)
        {
            float tempScore = player.PoleScore + ((float)player.NumPlayer / 100);
            tempPlayers.Add(tempScore, player);
        }

        foreach (Player player in tempPlayers.Values)
        {
            finalPlayers.Add(player);
        }

        // HaveNextPlayer walks this list by index, so the new order becomes the turn order for the
        // following rounds.
        playersManager.ActivePlayers = finalPlayers;
    }

    /// <summary>
    /// Runs at the start of every NextRound and gives each player a fresh per-turn dart array sized
    /// NumDarts.
    /// </summary>
    protected void ResetAllPlayers()
    {
        foreach (Player player in PlayersManager.ActivePlayers)
        {
            player.DartScore = new int[PlayersManager.NumDarts];
            // In X01 the current total becomes the bust restore point used by
            // Player.IsValidX01Score, and this round's score slot is cleared.
            if (gameManager.GameMode.Equals("X01"))
            {
                player.InitialRoundScore = player.TotalScore;
                // RoundScore is sized to NumRounds in Player.Awake, so this write needs
                // ActualRound below NumRounds.
                player.RoundScore[gameManager.GameplayManager.ActualRound] = 0;
            }
        }
    }

    #endregion

    #region "Setter & Getters"

    public GameplayUIManager GameplayUIManager
    {
        get { return gameplayUIManager; }
        set { gameplayUIManager = value; }
    }

    public SoundBank SoundBank
    {
        get { return soundBank; }
        set { soundBank = value; }
    }

    public CameraManager CameraManager
    {
        get { return cameraManager; }
        set { cameraManager = value; }
    }

    public PlayersManager PlayersManager
    {
        get { return playersManager; }
        set { playersManager = value; }
    }

    public DartsManager DartsManager
    {
        get { return dartsManager; }
        set { dartsManager = value; }
    }

    public DartboardManager DartboardManager
    {
        get { return dartboardManager; }
        set { dartboardManager = value; }
    }

    public ReplayManager ReplayManager
    {
        get { return replayManager; }
        set { replayManager = value; }
    }

    public Structs.GameplayState GameplayState
    {
        get { return gameplayState; }
        set { gameplayState = value; }
    }

    public bool IsGameFinished
    {
        get { return isGameFinished; }
        set { isGameFinished = value; }
    }

    public bool GameOver
    {
        get { return gameOver; }
        set { gameOver = value; }
    }

    public bool PoleRound
    {
        get { return poleRound; }
        set { poleRound = value; }
    }

    public int ActualRound
    {
        get { return actualRound; }
        set { actualRound = value; }
    }

    #endregion
}

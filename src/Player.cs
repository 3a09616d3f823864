/*
 * Holds one player's scores and turn state, and handles aiming, throwing and scoring a dart.
 * MyTurn hands the player a dart and switches to Pointing. Update then casts a ray on Fire1, and
 * ThrowDart starts recording and launches the dart. DartCollided receives the hit's multiplier and
 * points, scores the dart by game mode, and ends the throw either directly or after a replay.
 * EndThrow decides whether the same player throws again, the match controller moves to the next
 * player, or an X01 checkout ends the game.
 */
using UnityEngine;

public class Player : MonoBehaviour 
{
    private GameManager gameManager;
    private PlayersManager playersManager;
    private GameObject dart;

    /// <summary>
    /// lastState is the state restored when leaving Pause.
    /// </summary>
    private Structs.PlayerState playerState;
    private Structs.PlayerState lastState;

	private string namePlayer;
	private int numPlayer;

    private int actualDart;
	private int poleScore;
    private int[] dartScore;
    private int[] roundScore;
    private int totalScore;
	private int cacheScore;

	/// <summary>
	/// These start true when the matching rule is switched off in GameManager, so the X01 checks
	/// skip them.
	/// </summary>
	private bool doubleInDone;
	private bool doubleOutDone;
	private int initialRoundScore;
    private bool arcadeSound;

    private void Awake()
    {
        gameManager = GameManager.Instance;
        playersManager = gameManager.GameplayManager.PlayersManager;

        playerState = Structs.PlayerState.Idle;
        lastState = Structs.PlayerState.Idle;
        // Sizes come from PlayersManager.NumDarts and GameManager.NumRounds at wake time.
        // ResetAllPlayers replaces dartScore each round, but not roundScore.
        dartScore = new int[playersManager.NumDarts];
        roundScore = new int[gameManager.NumRounds];
		doubleInDone = !gameManager.DoubleIn;
		doubleOutDone = !gameManager.DoubleOut;
    }

    private void Update()
    {
        // Pointing
        if (playerState == Structs.PlayerState.Pointing)
        {
            // Input is read only in Pointing and Pause. ThrowDart sets Idle, so clicks are ignored
            // until MyTurn switches back to Pointing.
            if (Input.GetButtonDown("Fire1"))
            {
                CastARay(Input.mousePosition);
            }
            else if (Input.GetButtonDown("Jump"))
            {
                ChangeState(Structs.PlayerState.Pause);
            }
        }
        
        // Pause
        else if (playerState == Structs.PlayerState.Pause)
        {
            if (Input.GetButtonDown("Jump"))
            {
                // Resumes whatever state was active when Pause was entered.
                ChangeState(lastState);
            }
        }
    }

    private void CastARay(Vector3 mousePosition)
    {
        RaycastHit hit;

        // The ray starts from a fixed viewport point, half way across and 45% up the screen.
        Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.45f, 0));

        if (Physics.Raycast(ray, out hit, float.PositiveInfinity))
        {
            // Only colliders on layers 9 to 11 count as a target. Any other hit just logs a
            // message, and the player stays in Pointing.
            if (hit.collider.gameObject.layer >= 9 && hit.collider.gameObject.layer <= 11)
            {
                // The offset point sits 0.05 units toward negative z from the hit. SetPoleScore
                // measures from this point.
                Vector3 offset = new Vector3(0f, 0f, -0.05f);

                gameManager.GameplayManager.DartsManager.TargetPoint.position = hit.point;
                gameManager.GameplayManager.DartsManager.OffsetPoint.position = gameManager.GameplayManager.DartsManager.TargetPoint.position + offset;

                ThrowDart(hit);
            }
            else
            {
                Debug.Log("Target invalido");
            }
        }
    }

    /// <summary>
    /// Recording starts before the dart is launched, and the state drops to Idle so Update ignores
    /// input while the dart is in flight.
    /// </summary>
    private void ThrowDart(RaycastHit hit)
    {
        // Replay
        gameManager.GameplayManager.ReplayManager.Record();

        // Gameplay Camera
        gameManager.GameplayManager.CameraManager.FreezeGameplayCamera(true);
        gameManager.GameplayManager.CameraManager.SetFOV(5, 10, 0.2f);
        
        // State
        playerState = Structs.PlayerState.Idle;

        // Dart
        dart.GetComponent<Dart>().Shoot(hit);
    }

    #region "Setters & Getters"

    public Structs.PlayerState PlayerState
    {
        get { return playerState; }
        set { playerState = value; }
    }

    public Structs.PlayerState LastState
    {
        get { return lastState; }
        set { lastState = value; }
    }

    public string NamePlayer
    {
        get { return namePlayer; }
        set { namePlayer = value; }
    }

    public int NumPlayer
    {
        get { return numPlayer; }
        set { numPlayer = value; }
    }

    public int ActualDart
    {
        get { return actualDart; }
        set { actualDart = value; }
    }

	public int PoleScore
	{
	    get { return poleScore; }
	    set { poleScore = value; }
	}

    public int[] DartScore
    {
        get { return dartScore; }
        set { dartScore = value; }
    }

    public int[] RoundScore
    {
        get { return roundScore; }
        set { roundScore = value; }
    }

    public int TotalScore
    {
        get { return totalScore; }
        set { totalScore = value; }
    }

    public GameObject Dart
    {
        get { return dart; }
        set { dart = value; }
    }

	public int InitialRoundScore
	{
		get { return initialRoundScore; }
		set { initialRoundScore = value; }
	}

    public bool ArcadeSound
    {
        get { return arcadeSound; }
        set { arcadeSound = value; }
    }

    #endregion

    #region "Another Actions"

    /// <summary>
    /// Recording stops one second after the hit. In a pole round only the distance to the board
    /// centre counts and the dart counter is not advanced, so each player throws one pole dart
    /// before Continue moves on. Otherwise the dart is scored by GameManager.GameMode. A hit with a
    /// multiplier above 1 plays a replay first, and ReplayManager.CompletedReplay then calls
    /// EndThrow.
    /// </summary>
    public void DartCollided(int multiplicator, int points)
    {
        gameManager.GameplayManager.ReplayManager.Invoke("Stop", 1.0f);

        if (gameManager.GameplayManager.PoleRound)
        {
            SetPoleScore();
            playersManager.PlayersUI.RefreshUI();
            EndThrow();
        }
        else
        {
            switch (gameManager.GameMode)
            {
                case "Classic":
                    SetDartScore(points, multiplicator);
                    CreatePointsEffect(points, multiplicator, false, false, false);
                    break;

                case "X01":
                    IsValidX01Score(points, multiplicator);
                    break;

                case "Arcade":
                    SetDartScore(points, multiplicator);
                    CreatePointsEffect(points, multiplicator, false, false, false);
                    // The arcadeSound flag limits the sound to the first time the summed score
                    // reaches NumPoints, until ArcadeGameManager.BeginResult clears it.
                    if (GetArcadeLevelScore() >= gameManager.NumPoints && !arcadeSound)
                    {
                        arcadeSound = true;
                        NGUITools.PlaySound(gameManager.GameplayManager.SoundBank.ArcadeGood, NGUITools.soundVolume);
                    }
                    break;
            }

            // Incremented after scoring, because SetDartScore writes into dartScore at the old
            // index.
            actualDart++;
            playersManager.PlayersUI.RefreshUI();

            if (multiplicator > 1)
            {
                gameManager.GameplayManager.Invoke("BeginReplay", 1.0f);
            }
            else
            {
                EndThrow();
            }
        }
    }

    /// <summary>
    /// The checks run in order: a pole round always goes to Continue, an X01 checkout ends the
    /// game, and a player with darts left throws again. Otherwise the dart counter resets and the
    /// controller moves to the next player. Each follow-up runs through Invoke after 1 s.
    /// </summary>
    public void EndThrow()
    {
        if (gameManager.GameplayManager.PoleRound)
        {
            gameManager.GameplayManager.Invoke("Continue", 1.0f);
        }
        else if (gameManager.GameMode.Equals("X01") && gameManager.GameplayManager.CheckVictory())
        {
            gameManager.GameplayManager.IsGameFinished = true;
            // Random.Range with int bounds excludes the upper bound, so the index stays below
            // Winner.Length.
            int randomNumber = Random.Range(0, gameManager.GameplayManager.SoundBank.Winner.Length);
            NGUITools.PlaySound(gameManager.GameplayManager.SoundBank.Winner[randomNumber], NGUITools.soundVolume);
            gameManager.GameplayManager.Invoke("BeginResult", 1.0f);
        }
        else if (actualDart < playersManager.NumDarts)
        {
            Invoke("MyTurn", 1.0f);
        }
        else
        {
            actualDart = 0;
            gameManager.GameplayManager.Invoke("Continue", 1.0f);
        }
    }

    /// <summary>
    /// Applies X01 rules to one dart and records the result, with zeros for a dart that does not
    /// count. For example, with NumPoints 301, DoubleOut on and a total of 291: a single 10 would
    /// finish exactly but is not a double, so it scores 0. A double 5 finishes and counts. A treble
    /// 20 gives 301 - 351 = -50, a bust, so totalScore returns to initialRoundScore and the dart
    /// scores 0.
    /// </summary>
    private void IsValidX01Score(int points, int multiplicator)
    {
        bool doubleIn = false;
        bool doubleOut = false;
        bool busted = false;

        int tempPoints = points;
        int tempMultiplicator = multiplicator;

        /* DOUBLE INS */
        if (totalScore == 0 && !doubleInDone)
        {
            // Before the opening double, any dart other than a double scores nothing.
            if (multiplicator == 2)
            {
                doubleInDone = true;
                doubleIn = true;
                doubleOut = false;
                busted = false;
            }
            else
            {
                tempPoints = 0;
                tempMultiplicator = 0;
				doubleIn = false;
				doubleOut = false;
				busted = false;
            }
        }

        /* DOUBLE OUTS */
        else if (gameManager.NumPoints - (totalScore + (points * multiplicator)) == 0 && !doubleOutDone)
        {
            if (multiplicator == 2)
            {
                doubleOutDone = true;
                doubleIn = false;
                doubleOut = true;
                busted = false;
            }
            else
            {
                tempPoints = 0;
                tempMultiplicator = 0;
				doubleIn = false;
				doubleOut = false;
				busted = false;
			}
		}

		// Uses the values left after the double-in and double-out checks.
		int tempTotalScore = tempPoints * tempMultiplicator;
		int tempNewScore = gameManager.NumPoints - (totalScore + tempTotalScore);
		
        // Double Out ACTIVE
        if (gameManager.DoubleOut)
        {
			// With DoubleOut on, a remainder of 1 also busts, because no double scores 1. The
			// total rolls back to the score ResetAllPlayers saved at the round start.
			if (tempNewScore == 1 || tempNewScore < 0)
			{
				totalScore = initialRoundScore;

				tempPoints = 0;
				tempMultiplicator = 0;
				doubleIn = false;
				doubleOut = false;
				busted = true;
			}
        }

        // Double Out INACTIVE
        else
        {
			// Without DoubleOut, only overshooting NumPoints busts.
			if (tempNewScore < 0)
			{
				totalScore = initialRoundScore;

				tempPoints = 0;
				tempMultiplicator = 0;
				doubleIn = false;
				doubleOut = false;
				busted = true;
			}
        }
		
		SetDartScore(tempPoints, tempMultiplicator);
		CreatePointsEffect(tempPoints, tempMultiplicator, doubleIn, doubleOut, busted);
    }

    /// <summary>
    /// Adds the dart to the current dart slot, this round's total and the running total. actualDart
    /// must be below NumDarts and ActualRound below NumRounds for the array writes.
    /// </summary>
    private void SetDartScore(int points, int multiplicator)
    {
		int tempTotalScore = points * multiplicator;
        dartScore[actualDart] = tempTotalScore;
        roundScore[gameManager.GameplayManager.ActualRound] += tempTotalScore;
		totalScore += tempTotalScore;		
    }

	private void SetPoleScore()
	{
		// Converting to Vector2 drops z, so the depth offset added in CastARay does not affect the
		// distance.
		Vector2 dartTarget = gameManager.GameplayManager.DartsManager.OffsetPoint.transform.position;
		Vector2 dartboardCenter = gameManager.GameplayManager.DartsManager.DartboardCenter.transform.position;

		float distance = Vector2.Distance(dartTarget, dartboardCenter);
		// Scaled by 1000 and truncated toward zero, so a distance of 0.0237 gives 23. Lower is
		// closer, and SetPole puts it first.
		poleScore = (int) (distance * 1000);
	}

	/// <summary>
	/// Adds the effect as a child of the gameplay HUD and passes it the values received, which are
	/// zero for a dart that did not count.
	/// </summary>
	private void CreatePointsEffect(int points, int multiplicator, bool doubleIn, bool doubleOut, bool busted)
	{
		GameObject pointEffect = NGUITools.AddChild(gameManager.GameplayManager.GameplayUIManager.GameplayHUD, gameManager.GameplayManager.GameplayUIManager.PointEffectPrefab);
		pointEffect.GetComponent<PointsEffect>().Initialize(points, multiplicator, doubleIn, doubleOut, busted);
	}

    /// <summary>
    /// Both states are set to Pointing, so a pause entered before the first throw resumes into
    /// Pointing.
    /// </summary>
    public void MyTurn()
    {
        gameManager.GameplayManager.GameplayUIManager.SetGameplayHUD();
		gameManager.GameplayManager.CameraManager.SetGameplayCamera();
        playerState = Structs.PlayerState.Pointing;
        lastState = Structs.PlayerState.Pointing;

        dart = gameManager.GameplayManager.DartsManager.GetDart();
    }

    /// <summary>
    /// Sums every round slot, so the arcade total covers all rounds played so far.
    /// </summary>
    public int GetArcadeLevelScore()
    {
        int levelScore = 0;
        foreach (int score in roundScore)
        {
            levelScore += score;
        }
        return levelScore;
    }

    /// <summary>
    /// View and Pointing change the FOV only when coming directly from each other, so resuming from
    /// Pause into Pointing leaves the FOV as it was.
    /// </summary>
    public void ChangeState(Structs.PlayerState newState)
    {
        // State: Pointing
        if (newState == Structs.PlayerState.Pointing)
        {
            if (playerState == Structs.PlayerState.View)
            {
                gameManager.GameplayManager.CameraManager.SetFOV(10, 40, 0.2f);
            }

            gameManager.GameplayManager.GameplayUIManager.SetGameplayHUD();
			gameManager.GameplayManager.CameraManager.FreezeGameplayCamera(false);
        }
        
        // State: View
        else if (newState == Structs.PlayerState.View)
        {
            if (playerState == Structs.PlayerState.Pointing)
            {
                gameManager.GameplayManager.CameraManager.SetFOV(40, 10, 0.2f);
            }

            gameManager.GameplayManager.GameplayUIManager.SetGameplayHUD();
			gameManager.GameplayManager.CameraManager.FreezeGameplayCamera(false);
        }
        
        // State: Pause
        else if (newState == Structs.PlayerState.Pause) 
        {
            // Saved before playerState is overwritten at the end of the method.
            lastState = playerState;
            gameManager.GameplayManager.GameplayUIManager.SetPauseHUD();
			gameManager.GameplayManager.CameraManager.FreezeGameplayCamera(true);
        }

        playerState = newState;
    }

    #endregion
}

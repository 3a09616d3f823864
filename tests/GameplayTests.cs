/*
 * Plays matches end to end through the Game and Host helpers: each test starts a mode, aims,
 * throws at named board zones or drives raw input, lets frames pass with waits, and then checks
 * HUD label text, logged sounds and the current player's scores. Match settings such as the X01
 * start points and the double rules are written on GameManager.Instance before StartGame is
 * called. A match with more than one player opens with a pole round of one dart each. A tap on
 * ContinueBtn followed by a short wait moves on to the scored rounds, the next level or back to
 * the menu.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 11 to 16: throwing, turns, the pole round, and the Classic, X01 and Arcade matches.</summary>
public class GameplayTests
{
	/// <summary>
	/// Shared setup for the one-player X01 tests: 301 points for Ann, with double in and double out
	/// as given.
	/// </summary>
	private static void X01(bool doubleIn, bool doubleOut)
	{
		GameManager.Instance.NumPoints = 301;
		GameManager.Instance.DoubleIn = doubleIn;
		GameManager.Instance.DoubleOut = doubleOut;
		Game.StartGame("X01Scene", "X01", 1, "Ann");
	}

	/// <summary>
	/// One turn: aims once, then throws a dart at each named zone in order.
	/// </summary>
	private static void Turn(params string[] zones)
	{
		Game.Aim();
		foreach (string zone in zones) Game.Throw(zone);
	}

	[Fact]
	public void ThrowAimsFliesScoresTheZoneAndUpdatesTheHud()
	{
		Game.StartArcade(0);
		Game.Aim();
		Camera camera = GameObject.Find("GameplayCamera").camera;
		// A zone off the board logs an invalid target and uses no dart, so three darts are still
		// left afterwards.
		Game.Throw("off");
		Assert.True(Game.Logged("Target invalido"));
		Assert.Equal(Structs.PlayerState.Pointing, Game.Actual.PlayerState);
		Assert.Equal("3", Game.Text("DartsLeftLbl"));

		// The next throw goes through raw input instead of Game.Throw: a tilt of 0 and 4, a short
		// wait, then Fire1, so the dart is checked while still in flight.
		Host.Tilt(0, 4);
		Host.Wait(0.1f);
		Host.Press("Fire1");
		Host.Wait(0.1f);
		GameObject dart = GameObject.FindGameObjectsWithTag("Dart")[0];
		Assert.True(dart.renderer.enabled);
		Assert.True(dart.transform.position.z < -0.3f);
		Assert.Equal(Color.red, dart.renderer.materials.Single(m => m.name == "lambert12 (Instance)").color);
		Host.Wait(0.4f);
		// After landing, the 25 shows in the points effect, the Bull and DardoClava sounds, the
		// total and one dart fewer, and the camera's field of view is 5.
		Assert.Equal(5f, camera.fieldOfView, 3);
		Assert.Equal("BULL 25", Game.Text("PointsEffect(Clone)").Replace("\n", " "));
		Assert.Contains(Debug.History, line => line.StartsWith("Sound: Bull"));
		Assert.True(Game.Logged("Sound: DardoClava"));
		Assert.Equal("25", Game.Text("TotalLbl"));
		Assert.Equal("2", Game.Text("DartsLeftLbl"));
		Assert.Equal("100", Game.Text("TargetLbl"));
		// The points effect is gone again a second later.
		Host.Wait(1f);
		Assert.False(Game.Shown("PointsEffect(Clone)"));
	}

	[Fact]
	public void ADartLandingOnAnotherFallsOffAndScoresNothing()
	{
		Game.StartArcade(0);
		Game.Aim();
		Transform camera = GameObject.Find("GameplayCamera").transform;
		Vector3 aimedFrom = camera.position;
		Game.Throw("X1_50");
		// The camera goes back to where the first dart was aimed from, so the second dart follows
		// the same line, strikes the first and scores 0; the turn's dart list reads 50, 0, 0.
		camera.position = aimedFrom;
		Game.Throw("X1_50");
		Assert.Equal(new[] { 50, 0, 0 }, Game.Actual.DartScore);
		Assert.Equal(50, Game.Actual.TotalScore);
		Host.Wait(1f);
		// A second later the deflected dart has dropped below y -1.
		Assert.True(GameObject.FindGameObjectsWithTag("Dart")[1].transform.position.y < -1f);
	}

	[Fact]
	public void TurnsGoFromPresentationThroughCutsceneToThreeDartsThenTheNextPlayer()
	{
		// The pole round comes first: the TypeRound banner shows, and a presentation and a
		// cutscene must be tapped through before the gameplay HUD appears.
		Game.StartGame("ClassicScene", "Classic", 2, "Ann", "Bob");
		Assert.Equal("Ann", Game.Text("PlayerName"));
		Assert.True(Game.Shown("TypeRound"));
		Assert.True(Host.Tap("PresentationBtn"));
		Assert.False(Game.Shown("PresentationHUD"));
		Assert.True(Host.Tap("SkipCutsceneBtn"));
		Assert.True(Game.Shown("GameplayHUD"));
		// One pole dart ends Ann's pole turn, so Bob's name comes up next.
		Game.Throw("X1_50");
		Assert.Equal("Bob", Game.Text("PlayerName"));
		Game.Aim();
		Game.Throw("X1_25");
		Host.Tap("ContinueBtn");
		Host.Wait(0.1f);
		Assert.Equal("Round 1", Game.Text("RankingRoundLbl"));
		Assert.False(Game.Shown("TypeRound"));
		// The opener of round 1 comes from the pole result; the test keeps that name and checks
		// that the other player follows after three darts.
		string first = Game.Text("PlayerName");
		Game.Aim();
		Game.Throw("X1_50");
		Assert.Equal("Round 1", Game.Text("RoundLbl"));
		Game.Throw("X1_25");
		Game.Throw("X1_20");
		Assert.True(Game.Shown("PresentationHUD"));
		Assert.NotEqual(first, Game.Text("PlayerName"));
		Game.Aim();
		Game.Throw("X1_50");
		Game.Throw("X1_25");
		Game.Throw("X1_20");
		Assert.Equal(first, Game.Text("PlayerName"));
		Assert.Equal("Round 2", Game.Text("RankingRoundLbl"));
		// Both players threw 50 + 25 + 20, so the top ranking total is 95 when round 2 begins.
		Assert.Equal("95", Game.Text("RankTotal1"));
	}

	[Fact]
	public void PoleRoundOrdersPlayersByDistanceToTheBullInMillimetres()
	{
		Game.StartGame("ClassicScene", "Classic", 1, "Ann", "Bob");
		Game.Aim();
		Game.Throw("X1_25");
		Game.Aim();
		Game.Throw("X1_50");
		List<Player> order = GameManager.Instance.GameplayManager.PlayersManager.ActivePlayers;
		Assert.Equal("Bob", order[0].NamePlayer);
		// Bob's bull is nearer than Ann's 25 ring, so Bob goes first; distances are in
		// millimetres, 0 to 60 for the bull and 150 to 250 for the ring.
		Assert.InRange(order[0].PoleScore, 0, 60);
		Assert.InRange(order[1].PoleScore, 150, 250);
		Assert.Equal("Bob", Game.Text("PlaceName1"));
		Assert.Equal(order[0].PoleScore + " mm", Game.Text("PlaceScore1"));
		Assert.Equal(order[1].PoleScore + " mm", Game.Text("PlaceScore2"));
		// Pole darts add nothing to the match total.
		Assert.Equal(0, order[0].TotalScore);
		GameObject[] darts = GameObject.FindGameObjectsWithTag("Dart");
		// The last dart thrown, Bob's, is tinted blue, where the first player's dart in the
		// opening test is red.
		Assert.Equal(Color.blue, darts[darts.Length - 1].renderer.materials.Single(m => m.name == "lambert12 (Instance)").color);
	}

	[Fact]
	public void ClassicMatchRanksHighestFirstAndReturnsToTheMainMenu()
	{
		Game.StartGame("ClassicScene", "Classic", 1, "Ann", "Bob");
		Game.Aim();
		Game.Throw("X1_50");
		Game.Aim();
		Game.Throw("X1_25");
		Host.Tap("ContinueBtn");
		Host.Wait(0.1f);
		// Ann wins the pole with the bull and opens with 50 + 25 + 20 = 95; Bob then scores 60 +
		// 40 + 50 = 150 and ranks first, and the match, started with 1, ends on his last dart.
		Game.Aim();
		Game.Throw("X1_50");
		Game.Throw("X1_25");
		Game.Throw("X1_20");
		Game.Aim();
		Game.Throw("X3_20");
		Game.Throw("X2_20");
		Game.Throw("X1_50");
		Assert.True(Game.Logged("Sound: Result"));
		Assert.Equal("Bob", Game.Text("PlaceName1"));
		Assert.Equal("150", Game.Text("PlaceScore1"));
		Assert.Equal("Ann", Game.Text("PlaceName2"));
		Assert.Equal("95", Game.Text("PlaceScore2"));
		Host.Tap("ContinueBtn");
		Host.Wait(0.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void X01CountsDownFromADoubleInToADoubleOutCheckoutAndRanksByPointsLeft()
	{
		GameManager.Instance.NumPoints = 301;
		GameManager.Instance.DoubleIn = true;
		GameManager.Instance.DoubleOut = true;
		Game.StartGame("X01Scene", "X01", 1, "Ann", "Bob");
		Game.Aim();
		Game.Throw("X1_25");
		Game.Aim();
		Game.Throw("X1_50");
		Host.Tap("ContinueBtn");
		Host.Wait(0.1f);
		// Bob wins the pole and throws the first, third and fifth turns. Ann opens with X2_20 and
		// scores 40 + 60 + 60 = 160, then 60 + 20 + 20 = 100, then 1 and a double 20 for the last
		// 40, exactly 301 ending on a double. Bob's turns hold no double zone, and his place score
		// is 0.
		string[][] turns =
		{
			new[] { "X1_20", "X1_50", "X1_25" }, new[] { "X2_20", "X3_20", "X3_20" },
			new[] { "X1_20", "X1_50", "X1_25" }, new[] { "X3_20", "X1_20", "X1_20" },
			new[] { "X1_20", "X1_50", "X1_25" }, new[] { "X1_1", "X2_20" },
		};
		foreach (string[] turn in turns) Turn(turn);
		Assert.Contains(Debug.History, line => line.StartsWith("Sound: DoubleIn"));
		Assert.Contains(Debug.History, line => line.StartsWith("Sound: Winner"));
		Assert.Equal(new[] { "Ann", "Bob" }, new[] { Game.Text("PlaceName1"), Game.Text("PlaceName2") });
		Assert.Equal("301", Game.Text("PlaceScore1"));
		Assert.Equal("0", Game.Text("PlaceScore2"));
		Host.Tap("ContinueBtn");
		Host.Wait(0.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void X01BustsReturnToTheRoundStartAndAFinishMustBeADouble()
	{
		X01(false, true);
		// 180 leaves 121; the next two 60s would leave 1, which no double can finish, so the turn
		// busts and the total falls back to 180.
		Turn("X3_20", "X3_20", "X3_20");
		Game.Aim();
		Game.Throw("X3_20");
		Game.Throw("X3_20");
		Assert.Equal(180, Game.Actual.TotalScore);
		Assert.Contains(Debug.History, line => line.StartsWith("Sound: Busted"));
		// Later darts of 50, 50 and 1 bring the total to 281 with 20 left; the closing X1_20 would
		// reach zero on a single, which double out refuses, so the total stays 281 and the match
		// goes on.
		Game.Throw("X1_50");
		Turn("X1_50", "X1_1", "X1_20");
		Assert.Equal(281, Game.Actual.TotalScore);
		Assert.False(Game.Manager.GameplayManager.IsGameFinished);
	}

	[Fact]
	public void X01WithoutDoubleOutLeavesOneAndBustsOnlyPastZero()
	{
		X01(false, false);
		// Without double out, 180 + 60 + 60 = 300 leaves 1 and stands; a further 60 would go below
		// zero, so the turn busts back to 180.
		Turn("X3_20", "X3_20", "X3_20");
		Game.Aim();
		Game.Throw("X3_20");
		Game.Throw("X3_20");
		Assert.Equal(300, Game.Actual.TotalScore);
		Game.Throw("X3_20");
		Assert.Equal(180, Game.Actual.TotalScore);
	}

	[Fact]
	public void ArcadeRunWinsALevelFailsTheNextAndSavesTheHighScore()
	{
		// Level 1 needs 100, and 50 + 60 + 25 = 135 wins it; the log holds ArcadeGood exactly
		// twice for those three darts.
		Game.StartArcade(0);
		Game.Aim();
		Game.Throw("X1_50");
		Game.Throw("X3_20");
		Game.Throw("X1_25");
		Assert.Equal(2, Debug.History.Count(line => line == "Sound: ArcadeGood"));
		Assert.True(Game.Shown("WinnerLbl"));
		Assert.False(Game.Shown("FailLbl"));
		Host.Tap("ContinueBtn");
		Host.Wait(0.1f);
		// Level 2 shows a goal of 200 and carries the 135 run total.
		Assert.Equal("Level 2", Game.Text("LevelLbl"));
		Assert.Equal("200", Game.Text("GoalLbl"));
		Assert.Equal("135", Game.Text("TotalPointsLbl"));
		Game.Aim();
		Game.Throw("X1_20");
		Game.Throw("X1_25");
		Game.Throw("X1_50");
		Assert.Equal("95", Game.Text("PointsLbl"));
		// Two rounds of 20 + 25 + 50 make 190, short of 200, so the level fails and the run ends;
		// the saved high score is 135 + 190 = 325, checked in the seventh ranking row.
		Game.Aim();
		Game.Throw("X1_20");
		Game.Throw("X1_25");
		Game.Throw("X1_50");
		Assert.True(Game.Logged("Sound: ArcadeBad"));
		Assert.True(Game.Shown("FailLbl"));
		Host.Tap("ContinueBtn");
		Host.Wait(0.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Host.Tap("RankingBtn");
		Assert.Equal("Ann", Game.Text("Name7"));
		Assert.Equal("325", Game.Text("Score7"));
	}

	[Fact]
	public void ArcadeLevelIsWonOnTheSumOfItsRounds()
	{
		Game.StartArcade(1);
		Game.Aim();
		Game.Throw("X1_50");
		Game.Throw("X3_20");
		Game.Throw("X1_25");
		Game.Aim();
		Game.Throw("X1_20");
		Game.Throw("X1_25");
		Game.Throw("X1_50");
		// The level score is the sum of both rounds, 135 + 95 = 230.
		Assert.Equal(230, Game.Actual.GetArcadeLevelScore());
		Assert.True(Game.Shown("WinnerLbl"));
	}

	[Fact]
	public void RankingAndPoleOrderBreakTiesByPlayerNumber()
	{
		Game.StartGame("ClassicScene", "Classic", 1, "Ann", "Bob", "Cleo");
		GameplayManager manager = GameManager.Instance.GameplayManager;
		List<Player> players = manager.PlayersManager.ActivePlayers;
		// Ann and Bob tie on both total (60) and distance (20 mm), and Cleo leads on both.
		int[] totals = { 60, 60, 80 };
		int[] distances = { 20, 20, 10 };
		for (int i = 0; i < 3; i++)
		{
			players[i].TotalScore = totals[i];
			players[i].PoleScore = distances[i];
		}
		// SetPole is not public, so it is called through reflection.
		typeof(GameplayManager).GetMethod("SetPole", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(manager, null);
		// At the pole tie Ann goes before Bob, while at the ranking tie below Bob goes before Ann,
		// so the two orderings break ties in opposite directions.
		Assert.Equal(new[] { "Cleo", "Ann", "Bob" }, manager.PlayersManager.ActivePlayers.Select(p => p.NamePlayer));
		manager.SetRanking();
		Assert.Equal(new[] { "Cleo", "Bob", "Ann" }, manager.PlayersManager.ActivePlayers.Select(p => p.NamePlayer));
		// SetRanking also leaves the match marked finished.
		Assert.True(manager.IsGameFinished);
	}
}

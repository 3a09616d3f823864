/*
 * Drives the menu scenes end to end through the Host and Game helpers. Each test boots or starts a
 * scene, then taps, types, selects or drags objects by name, and uses Host.Wait to advance
 * simulated time. It then checks PlayerPrefs, the shared Game.Manager state, the loaded level name
 * and which objects are shown. PlayerPrefs, the loaded level and Game.Manager are global, so each
 * test begins with Game.FreshPrefs, Game.Boot or Unlocked to get a known start. Steps within a
 * test depend on panels opened by earlier steps.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 10: launch, fades, the main menu and its panels, names, figures, leaderboard, debug menu.</summary>
public class MenuTests
{
	[Fact]
	public void LaunchSeedsOnTheFirstRunOnlyAndOpensMainMenu()
	{
		// Preferences are wiped first so the splash finds none and takes its first-run path, which
		// the seeded 700 in the top slot confirms.
		Game.FreshPrefs();
		Host.Start("SplashMenu");
		Host.Wait(2f);
		Assert.Equal(700, PlayerPrefs.GetInt("HighScore_1_Score"));
		Assert.True(Game.Logged("Sound: SplashSound"));
		Assert.True(Game.Logged("Analytics: session started"));
		Assert.True(Game.Logged("Ad: banner created"));
		Assert.Contains(Debug.History, line => line.StartsWith("Sound: DartsUp"));
		// No fade-out exists yet, because the splash waits for the tap below before leaving.
		Assert.False(Game.Shown("FadeOut(Clone)"));
		Host.Tap("Splash");
		Host.Wait(1.2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(Game.Shown("MainPanel"));

		// Overwriting the top score and starting the splash again checks that seeding runs once
		// only: a second seeding would put 700 back in place of 999.
		PlayerPrefs.SetInt("HighScore_1_Score", 999);
		Host.Start("SplashMenu");
		Host.Wait(0.5f);
		Assert.Equal(999, PlayerPrefs.GetInt("HighScore_1_Score"));
	}

	[Fact]
	public void FreeVersionFadeWaitsForATapOnTheBanner()
	{
		Game.Boot();
		Host.Tap("ArcadeBtn");
		Host.Tap("ContinueBtn");
		Host.Type("Player1", "Ann");
		Host.Tap("PlayBtn");
		// After two seconds the banner is up and the scene is still MainMenu, so the free-version
		// fade holds on the banner instead of loading.
		Host.Wait(2f);
		Assert.True(Game.Logged("Ad: banner shown"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Host.Tap("Banner");
		Assert.True(Game.Logged("Ad: banner hidden"));
		Host.Wait(0.2f);
		Assert.Equal("GameplayScene", Application.loadedLevelName);
		// Once the gameplay scene is in, the pending scene name is expected to be cleared.
		Assert.Equal("", Game.Manager.SceneToLoad);
	}

	[Fact]
	public void PaidVersionFadeEndsWithoutTheBanner()
	{
		Game.Boot();
		// Full_App is set after Boot but before the taps, so the test relies on the flag being
		// read when the fade runs.
		PlayerPrefsX.SetBool("Full_App", true);
		Host.Tap("ArcadeBtn");
		Host.Tap("ContinueBtn");
		Host.Type("Player1", "Ann");
		Host.Tap("PlayBtn");
		Host.Wait(1.2f);
		Assert.False(Game.Logged("Ad: banner shown"));
		Assert.Equal("GameplayScene", Application.loadedLevelName);
	}

	[Fact]
	public void FreeVersionShowsTheShopAndLocksClassicAndX01()
	{
		Game.Boot();
		Assert.True(Game.Shown("ShopBtn"));
		// A false result from Host.Tap means the button did nothing, so the locked Classic and X01
		// buttons leave the main panel up.
		Assert.False(Host.Tap("ClassicBtn"));
		Assert.False(Host.Tap("X01Btn"));
		Assert.True(Game.Shown("MainPanel"));
		Assert.True(Host.Tap("RankingBtn"));
		Assert.True(Game.Shown("RankingPanel"));
		// Back returns to the main panel so the Arcade button can be reached.
		Host.Tap("BackBtn");
		Assert.True(Host.Tap("ArcadeBtn"));
		Assert.True(Game.Shown("ArcadePanel"));
		Assert.False(Game.Shown("MainPanel"));
	}

	[Fact]
	public void PurchasedVersionHidesTheShopAndUnlocksClassicAndX01()
	{
		Unlocked();
		Assert.False(Game.Shown("ShopBtn"));
		Assert.True(Host.Tap("X01Btn"));
		Assert.True(Game.Shown("X01Panel"));
	}

	private static void Unlocked()
	{
		// Sets Full_App after Boot and then restarts MainMenu, so the menu is built again with the
		// flag set, which the shop and lock checks need. The short wait lets the scene come up
		// before the caller taps.
		Game.Boot();
		PlayerPrefsX.SetBool("Full_App", true);
		Host.Start("MainMenu");
		Host.Wait(0.1f);
	}

	[Fact]
	public void ClassicSetupLeadsToTheNamesOfItsPlayers()
	{
		Unlocked();
		Host.Tap("ClassicBtn");
		// The players choice sets the length of Game.Manager.Players and picks which Inputs panel
		// appears, here Inputs2 rather than Inputs1.
		Host.Select("Players", "2");
		Host.Select("Rounds", "5");
		Host.Tap("ContinueBtn");
		Assert.Equal("Classic", Game.Manager.GameMode);
		Assert.Equal(2, Game.Manager.Players.Length);
		Assert.Equal(5, Game.Manager.NumRounds);
		Assert.True(Game.Shown("Inputs2"));
		Assert.False(Game.Shown("Inputs1"));
	}

	[Fact]
	public void X01SetupLeadsToTheNamesOfItsPlayers()
	{
		Unlocked();
		Host.Tap("X01Btn");
		Host.Select("Players", "3");
		Host.Select("Type", "301");
		// Only DoubleIn is unchecked, and DoubleOut is expected to stay true.
		Host.Check("DoubleIn", false);
		Host.Tap("ContinueBtn");
		Assert.Equal("X01", Game.Manager.GameMode);
		Assert.Equal(301, Game.Manager.NumPoints);
		Assert.False(Game.Manager.DoubleIn);
		Assert.True(Game.Manager.DoubleOut);
		Assert.True(Game.Shown("Inputs3"));
	}

	[Fact]
	public void ArcadeGoalShowsTheFirstLevelFromTheData()
	{
		Game.Boot();
		// ActualArcadeLevel is set to 2, yet the goal panel is expected to show level 1 and its
		// data, with NumPoints taking its target of 100.
		Game.Manager.ActualArcadeLevel = 2;
		Host.Tap("ArcadeBtn");
		Assert.Equal("Level 1", Game.Text("LevelLbl"));
		Assert.Equal("1", Game.Text("RoundsLbl"));
		Assert.Equal("100", Game.Text("TargetLbl"));
		Assert.Equal(100, Game.Manager.NumPoints);
		Host.Tap("ContinueBtn");
		Assert.True(Game.Shown("Inputs1"));
	}

	[Fact]
	public void PlayShowsOnlyWhenEveryBoxIsFilledAndLoadsTheModeScene()
	{
		Unlocked();
		Host.Tap("ClassicBtn");
		Host.Select("Players", "2");
		Host.Tap("ContinueBtn");
		Assert.False(Game.Shown("PlayBtn"));
		Host.Type("Player1", "Ann");
		Assert.False(Game.Shown("PlayBtn"));
		Host.Type("Player2", "Bob");
		Host.Tap("PlayBtn");
		// Play is tapped twice. The loop then advances 1/30 s at a time until MainMenu is left, so
		// the check sees LoadScene one frame before the mode scene.
		Host.Tap("PlayBtn");
		while (Application.loadedLevelName == "MainMenu") Host.Wait(1 / 30f);
		Assert.Equal("LoadScene", Application.loadedLevelName);
		Host.Wait(1 / 30f);
		Assert.Equal("ClassicScene", Application.loadedLevelName);
		Assert.Equal(new[] { "Ann", "Bob" }, Game.Manager.Players);
	}

	[Fact]
	public void FiguresDroppedOnNameBoxesGiveTheirNamesAndTakeThemAlongWhenTheyLeave()
	{
		Unlocked();
		Host.Tap("ClassicBtn");
		Host.Select("Players", "2");
		Host.Tap("ContinueBtn");
		// Joins both name boxes with a comma, so an empty box shows as an empty side, as in "Bob,"
		// and ",Bob".
		System.Func<string> names = () => GameObject.Find("Player1").GetComponent<UIInput>().text + "," + GameObject.Find("Player2").GetComponent<UIInput>().text;
		// Ann dropped on GridBasic is expected to end up under GridMii.
		Host.Drag("Ann", "GridBasic");
		Assert.Equal("GridMii", GameObject.Find("Ann").transform.parent.gameObject.name);
		Host.Drag("Bob", "Player1");
		Host.Drag("Dan", "Player2");
		Assert.Equal("Bob,Dan", names());
		Assert.True(Game.Shown("PlayBtn"));
		// Dropping Ann on a box Bob already holds sends Ann back to GridMii and leaves Bob's name
		// in place.
		Host.Drag("Ann", "Player1");
		Assert.Equal("GridMii", GameObject.Find("Ann").transform.parent.gameObject.name);
		// When Dan leaves Player2 his name goes with him, and with one box empty Play hides again.
		Host.Drag("Dan", "GridBasic");
		Assert.Equal("Bob,", names());
		Assert.False(Game.Shown("PlayBtn"));
		// Moving Bob from Player1 to Player2 clears the first box and fills the second.
		Host.Drag("Bob", "Player2");
		Assert.Equal(",Bob", names());
		Host.Drag("Ann", "Player1");
		// Zed is typed over Ann's name, and the typed name survives when Ann is taken back to the
		// grid.
		Host.Type("Player1", "Zed");
		Host.Drag("Ann", "GridMii");
		Assert.Equal("Zed,Bob", names());
		Assert.True(Game.Shown("PlayBtn"));
	}

	[Fact]
	public void LeaderboardShowsTheTopEightAndClearingReseeds()
	{
		Game.Boot();
		// Ann's 800 beats the seeded top score, so she takes the first row and Tony moves from
		// seventh place to eighth.
		HighScoreManager.Instance.SaveHighScore("Ann", 800);
		Host.Tap("RankingBtn");
		Assert.Equal("Ann", Game.Text("Name1"));
		Assert.Equal("800", Game.Text("Score1"));
		Assert.Equal("Tony", Game.Text("Name8"));
		// Unlike ClearLeaderBoard alone, which the rules tests show leaves zeros, the Clear button
		// is expected to show the seeded defaults again.
		Host.Tap("ClearBtn");
		Assert.Equal("Bertha", Game.Text("Name1"));
		Assert.Equal("200", Game.Text("Score8"));
	}

	[Fact]
	public void DebugMenuToggleAndResetWipesPreferences()
	{
		Game.Boot();
		Game.Manager.DebugMenu = false;
		// Clicks at fixed screen positions toggle the debug menu and press its reset. Each click
		// is followed by a short wait so that it is handled.
		Host.Click(900, 10);
		Host.Wait(0.1f);
		Assert.True(Game.Manager.DebugMenu);
		Assert.True(PlayerPrefs.HasKey(Constants.PREF_FIRST_INITIALIZATION));
		// Reset deletes the first-initialization key but leaves the debug menu on. Clicking the
		// first spot again then turns it off.
		Host.Click(880, 48);
		Host.Wait(0.1f);
		Assert.False(PlayerPrefs.HasKey(Constants.PREF_FIRST_INITIALIZATION));
		Assert.True(Game.Manager.DebugMenu);
		Host.Click(900, 10);
		Host.Wait(0.1f);
		Assert.False(Game.Manager.DebugMenu);
	}
}

/*
 * Checks the rules without going through the UI: the PlayerPrefs high-score table, the
 * arcade-level XML loader, GameManager settings with its Lotery chance test, and PlayerPrefsX
 * booleans. Seeded wipes preferences and initializes the table, so every leaderboard test starts
 * from the same eight defaults.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RulesTests
{
	private static List<Structs.ScoreData> Seeded()
	{
		// With the store empty, Initialize takes its seeding path.
		Game.FreshPrefs();
		HighScoreManager.Instance.Initialize();
		return HighScoreManager.Instance.GetHighScore();
	}

	[Fact]
	public void SeedingWritesTheEightDefaultsHighestFirst()
	{
		List<Structs.ScoreData> scores = Seeded();
		Assert.Equal(8, scores.Count);
		Assert.Equal("Bertha", scores[0].Name);
		Assert.Equal(700, scores[0].Score);
		Assert.Equal("Valentina", scores[7].Name);
		Assert.Equal(200, scores[7].Score);
	}

	[Fact]
	public void AScoreGoesAboveTheFirstItBeatsAndTheLastFallsOff()
	{
		Seeded();
		// 620 is below George's 650 but above John, so Ann takes index 2 and everyone below shifts
		// down one. Tony goes from index 6 to 7, and Valentina's 200 falls off.
		HighScoreManager.Instance.SaveHighScore("Ann", 620);
		List<Structs.ScoreData> scores = HighScoreManager.Instance.GetHighScore();
		Assert.Equal("Ann", scores[2].Name);
		Assert.Equal("John", scores[3].Name);
		Assert.Equal("Tony", scores[7].Name);
	}

	[Fact]
	public void ATieGoesBelowAndAScoreThatBeatsNobodyIsDropped()
	{
		Seeded();
		// Ann's 650 ties George, and a tie ranks below the existing entry, so she takes index 2.
		// Bob's 100 is below the lowest 200 and is not stored.
		HighScoreManager.Instance.SaveHighScore("Ann", 650);
		HighScoreManager.Instance.SaveHighScore("Bob", 100);
		List<Structs.ScoreData> scores = HighScoreManager.Instance.GetHighScore();
		Assert.Equal("George", scores[1].Name);
		Assert.Equal("Ann", scores[2].Name);
		Assert.DoesNotContain(scores, s => s.Name == "Bob");
	}

	[Fact]
	public void ClearingLeavesTheDefaultsOfAnEmptyTable()
	{
		Seeded();
		HighScoreManager.Instance.ClearLeaderBoard();
		// After ClearLeaderBoard every entry read back has score zero, and the stored name keys
		// are gone.
		Assert.All(HighScoreManager.Instance.GetHighScore(), s => Assert.Equal(0, s.Score));
		Assert.False(PlayerPrefs.HasKey("HighScore_1_Name"));
	}

	[Fact]
	public void TheShippedArcadeLevelsLoadInOrder()
	{
		// GetData parses the ArcadeLevels text asset; ids are expected to run 1, 2, 3 and targets
		// to rise.
		List<Structs.ArcadeLevelData> levels = new ArcadeLevelsLoader().GetData(Resources.Load("ArcadeLevels") as TextAsset);
		Assert.Equal(3, levels.Count);
		for (int i = 0; i < levels.Count; i++) Assert.Equal(i + 1, levels[i].Id);
		Assert.Equal(1, levels[0].Rounds);
		Assert.Equal(100, levels[0].Target);
		Assert.True(levels[2].Target > levels[1].Target);

		// An XML comment before the Level element must be skipped, so exactly one level is read,
		// with 2 rounds.
		TextAsset commented = new TextAsset { text = "<ArcadeLevels><!-- easy --><Level><Id>1</Id><Rounds>2</Rounds><Target>50</Target></Level></ArcadeLevels>" };
		levels = new ArcadeLevelsLoader().GetData(commented);
		Assert.Single(levels);
		Assert.Equal(2, levels[0].Rounds);
	}

	[Fact]
	public void LoterySettingsAndResolution()
	{
		GameManager manager = GameManager.Instance;
		// Obtaining GameManager.Instance is expected to have set the HD class for the default
		// height, a 30 fps target and the gyro.
		Assert.Equal("HD", manager.ScreenResolution);
		Assert.Equal(30, Application.targetFrameRate);
		Assert.True(Input.gyro.enabled);
		for (int i = 0; i < 50; i++)
		{
			// Over 50 tries each, Lotery(100) always succeeds and Lotery(-1) never does.
			Assert.True(manager.Lotery(100));
			Assert.False(manager.Lotery(-1));
		}
		int hits = 0;
		// At 25 percent, 2000 draws average 500 hits with a standard deviation of about 19.4, so
		// 400 to 600 allows roughly five deviations either side.
		for (int i = 0; i < 2000; i++) if (manager.Lotery(25)) hits++;
		Assert.InRange(hits, 400, 600);
	}

	[Fact]
	public void ResolutionClassFollowsTheScreenHeight()
	{
		// Initialize is non-public, so it is called by reflection to rerun the classification
		// after Screen.height changes.
		System.Reflection.MethodInfo initialize = typeof(GameManager).GetMethod("Initialize", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		GameManager manager = GameManager.Instance;
		try
		{
			// A height of 1536 is expected to classify as IPAD and 320 as SD.
			Screen.height = 1536;
			initialize.Invoke(manager, null);
			Assert.Equal("IPAD", manager.ScreenResolution);
			Screen.height = 320;
			initialize.Invoke(manager, null);
			Assert.Equal("SD", manager.ScreenResolution);
		}
		finally
		{
			// The default height of 640 is restored and reclassified even on failure, so later
			// tests see HD again.
			Screen.height = 640;
			initialize.Invoke(manager, null);
		}
		Assert.Equal("HD", manager.ScreenResolution);
	}

	[Fact]
	public void PlayerPrefsXBoolsWithAndWithoutADefault()
	{
		Game.FreshPrefs();
		// An unset key reads false or the given default. Once set, the stored value wins, as false
		// with a default of true shows.
		Assert.False(PlayerPrefsX.GetBool("Flag"));
		Assert.True(PlayerPrefsX.GetBool("Flag", true));
		PlayerPrefsX.SetBool("Flag", true);
		Assert.True(PlayerPrefsX.GetBool("Flag"));
		PlayerPrefsX.SetBool("Flag", false);
		Assert.False(PlayerPrefsX.GetBool("Flag", true));
	}
}

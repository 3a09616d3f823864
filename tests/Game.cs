using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game through the host as a user would, from a fresh preferences file.</summary>
public static class Game
{
	public static GameManager Manager { get { return GameManager.Instance; } }

	public static void FreshPrefs()
	{
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "darts-tests-prefs.txt");
		PlayerPrefs.DeleteAll();
	}

	/// <summary>The launch: SplashMenu, a tap, the fade, LoadScene, then MainMenu with its fade ended.</summary>
	public static void Boot()
	{
		FreshPrefs();
		Random.seed = 7;
		Host.Start("SplashMenu");
		Host.Wait(0.1f);
		Host.Tap("Splash");
		Host.Wait(2.5f);
	}

	/// <summary>Boots, then opens a game scene for the given mode and players, up to the first presentation.</summary>
	public static void StartGame(string scene, string mode, int rounds, params string[] players)
	{
		Boot();
		Manager.NumRounds = rounds;
		Manager.GameMode = mode;
		Manager.Players = players;
		Application.LoadLevel(scene);
		Host.Wait(0.5f);
	}

	/// <summary>An arcade run of one player from the given level (0 is the first).</summary>
	public static void StartArcade(int level)
	{
		Boot();
		Manager.ActualArcadeLevel = level;
		Manager.NumRounds = Manager.ArcadeLevels[level].Rounds;
		Manager.NumPoints = Manager.ArcadeLevels[level].Target;
		Manager.GameMode = "Arcade";
		Manager.Players = new[] { "Ann" };
		Application.LoadLevel("GameplayScene");
		Host.Wait(0.5f);
	}

	/// <summary>From the presentation through the cutscene to aiming.</summary>
	public static void Aim()
	{
		Assert.True(Host.Tap("PresentationBtn"));
		Assert.True(Host.Tap("SkipCutsceneBtn"));
		Host.Wait(0.1f);
	}

	/// <summary>Tilts at a zone of the placeholder board ("off" is the surround) and throws.</summary>
	public static void Throw(string zone)
	{
		switch (zone)
		{
			case "X1_50": Host.Tilt(0, 0); break;
			case "X1_25": Host.Tilt(0, 4); break;
			case "X1_20": Host.Tilt(-4, 0); break;
			case "X2_20": Host.Tilt(0, -4); break;
			case "X3_20": Host.Tilt(4, 0); break;
			case "X1_1": Host.Tilt(-4, 4); break;
			default: Host.Tilt(0, 8); break;
		}
		Host.Wait(0.1f);
		Host.Press("Fire1");
		Host.Wait(1.5f);
		// A double or triple is playing its replay by now: skipping it goes on to the throw's end.
		if (Shown("ReplayHUD"))
		{
			Host.Tap("SkipReplayBtn");
			Host.Wait(1.1f);
		}
	}

	public static Player Actual { get { return Manager.GameplayManager.PlayersManager.ActualPlayer; } }

	public static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

	public static bool Shown(string name) { return GameObject.Find(name) != null; }

	public static bool Logged(string line) { return Debug.History.Contains(line); }
}

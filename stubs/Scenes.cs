// Stand-in scenes (not Unity scene files): each builds, in code, the objects that the game's scripts find by name or
// are handed, wired as the Unity scenes wire them (buttons are colliders with a UIButtonMessage, animation events are
// Animation stand-ins); art is blank placeholders. Registered with Application.Levels by the host.
using System.Collections.Generic;
using System.Reflection;
using Structs;
using UnityEngine;

public static class StandInScenes
{
	public static void Register()
	{
		Application.Levels["SplashMenu"] = SplashMenu;
		Application.Levels["LoadScene"] = () => Make("Director").AddComponent<LoadManager>();
		Application.Levels["MainMenu"] = MainMenu;
		Application.Levels["ClassicScene"] = Gameplay<ClassicGameManager>;
		Application.Levels["X01Scene"] = Gameplay<X01GameManager>;
		Application.Levels["GameplayScene"] = Gameplay<ArcadeGameManager>;
	}

	private static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform._parent = parent.transform;
			parent.transform.children.Add(go.transform);
			// Children take their parent's layer here, which Unity's reparenting never does; Zone
			// sets its own layer after this call.
			go.layer = parent.layer;
		}
		go.active = active;
		return go;
	}

	private static GameObject Prefab(GameObject go)
	{
		Runtime.MakePrefab(go);
		return go;
	}

	private static GameObject Button(string name, GameObject parent, GameObject target, string functionName)
	{
		GameObject go = Make(name, parent);
		// Behind the gameplay camera, out of the way of its aiming ray.
		go.transform.localPosition = new Vector3(0, 0, -10);
		go.AddComponent<BoxCollider>();
		go.AddComponent<UILabel>().text = name;
		if (functionName != null)
		{
			UIButtonMessage message = go.AddComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = functionName;
		}
		return go;
	}

	private static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Make(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	private static UISprite Sprite(string name, GameObject parent, string spriteName = "")
	{
		UISprite sprite = Make(name, parent).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	private static GameObject FadePanel(GameObject parent = null)
	{
		GameObject panel = Make("FadePanel", parent, false);
		panel.AddComponent<ActiveFade>();
		return panel;
	}

	/// <summary>FadeIn covers the screen and ends with EndedShow; tapping it is OnClickFade. FadeOut uncovers it.</summary>
	private static GameObject Fade(bool hide)
	{
		GameObject fade = Make(hide ? "FadeOut" : "FadeIn");
		fade.AddComponent<UISprite>().spriteName = "Black";
		fade.AddComponent<FadeController>().Hide = hide;
		Animation animation = fade.AddComponent<Animation>();
		animation.endEvent = hide ? "EndedHide" : "EndedShow";
		if (!hide) Button("Banner", fade, fade, "OnClickFade");
		return Prefab(fade);
	}

	private static GameObject SoundPrefab()
	{
		GameObject root = Make("SoundPrefab");
		root.AddComponent<DontDestroyOnLoad>();
		Make("MusicManager", root).AddComponent<AudioSource>();
		Make("SoundManager", root).AddComponent<AudioSource>();
		return Prefab(root);
	}

	/// <summary>A blank clip named after each field, two variants for each array.</summary>
	private static void Bank()
	{
		SoundBank bank = Make("SoundBank").AddComponent<SoundBank>();
		foreach (FieldInfo field in typeof(SoundBank).GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public))
		{
			if (field.FieldType == typeof(AudioClip)) field.SetValue(bank, new AudioClip { name = field.Name });
			else field.SetValue(bank, new AudioClip[] { new AudioClip { name = field.Name + "1" }, new AudioClip { name = field.Name + "2" } });
		}
	}

	private static UIPopupList Popup(string name, GameObject parent, string selection, params string[] items)
	{
		UIPopupList popup = Make(name, parent).AddComponent<UIPopupList>();
		popup.items.AddRange(items);
		popup.selection = selection;
		return popup;
	}

	private static void SplashMenu()
	{
		GameObject director = Make("Director");
		SplashMenuManager splash = director.AddComponent<SplashMenuManager>();
		Animation voice = director.AddComponent<Animation>();
		voice.length = 1.5f;
		voice.endEvent = "PlayVoiceSound";
		Bank();
		GameObject ad = Make("MoPub");
		ad.AddComponent<MoPubController>();
		ad.AddComponent<DontDestroyOnLoad>();
		splash.FadePanel = FadePanel();
		splash.FadeIn = Fade(false);
		splash.FadeOut = Fade(true);
		splash.SoundPrefab = SoundPrefab();
		Sprite("Logo", null, "Logo");
		Button("Splash", null, director, "GoMainMenu");
	}

	private static RenderSetting Preset(string skybox, Color fogColor, float fogDensity)
	{
		return new RenderSetting
		{
			Fog = true, FogColor = fogColor, FogModes = FogMode.Exponential, FogDensity = fogDensity, LinearFogStart = 1f,
			LinearFogEnd = 30f, AmbientLight = fogColor, SkyboxMaterial = new Material(skybox), HaloStrength = 0.5f, FlareStrength = 1f
		};
	}

	private static void MainMenu()
	{
		GameObject director = Make("Director");
		MainMenuManager menu = director.AddComponent<MainMenuManager>();
		menu.FadePanel = FadePanel();
		menu.FadeIn = Fade(false);
		menu.FadeOut = Fade(true);
		menu.RenderSetting = new List<RenderSetting> { Preset("PubSkybox", Color.grey, 0.02f), Preset("ClubSkybox", Color.blue, 0.05f) };

		GameObject main = menu.MainMenuPanel = Make("MainPanel", null, false);
		MainPanel mainPanel = main.AddComponent<MainPanel>();
		mainPanel.ClassicBtn = Button("ClassicBtn", main, director, "OnClassic").AddComponent<UIButton>();
		mainPanel.X01Btn = Button("X01Btn", main, director, "OnX01").AddComponent<UIButton>();
		Button("ArcadeBtn", main, director, "OnArcade");
		Button("RankingBtn", main, director, "OnRanking");
		mainPanel.ShopBtn = Button("ShopBtn", main, null, null).AddComponent<UIButton>();

		GameObject classic = menu.ClassicMenu = Make("ClassicPanel", null, false);
		ClassicConfigManager classicConfig = classic.AddComponent<ClassicConfigManager>();
		classicConfig.PlayersPopUp = Popup("Players", classic, "1", "1", "2", "3", "4");
		classicConfig.RoundsPopUp = Popup("Rounds", classic, "3", "1", "3", "5", "10");
		Button("ContinueBtn", classic, classic, "OnContinue");
		Button("BackBtn", classic, director, "OnBack");

		GameObject x01 = menu.X01Menu = Make("X01Panel", null, false);
		X01ConfigManager x01Config = x01.AddComponent<X01ConfigManager>();
		x01Config.PlayersPopUp = Popup("Players", x01, "1", "1", "2", "3", "4");
		x01Config.TypePopUp = Popup("Type", x01, "501", "301", "501");
		x01Config.DoubleInChk = Make("DoubleIn", x01).AddComponent<UICheckbox>();
		x01Config.DoubleOutChk = Make("DoubleOut", x01).AddComponent<UICheckbox>();
		Button("ContinueBtn", x01, x01, "OnContinue");
		Button("BackBtn", x01, director, "OnBack");

		GameObject arcade = menu.ArcadeMenu = Make("ArcadePanel", null, false);
		ArcadeGoalManager goal = arcade.AddComponent<ArcadeGoalManager>();
		goal.LevelLbl = Label("LevelLbl", arcade);
		goal.NumRounds = Label("RoundsLbl", arcade);
		goal.TargetScore = Label("TargetLbl", arcade);
		Button("ContinueBtn", arcade, director, "GoPlayerSelectionMenu");
		Button("BackBtn", arcade, director, "OnBack");

		GameObject selection = menu.PlayerSelectionMenu = Make("PlayerSelectionPanel", null, false);
		PlayerSelectionManager players = selection.AddComponent<PlayerSelectionManager>();
		players.Inputs = new GameObject[4];
		UIInput[][] boxes = new UIInput[4][];
		for (int count = 1; count <= 4; count++)
		{
			GameObject group = players.Inputs[count - 1] = Make("Inputs" + count, selection);
			boxes[count - 1] = new UIInput[count];
			for (int i = 0; i < count; i++)
			{
				GameObject box = Make("Player" + (i + 1), group);
				box.AddComponent<BoxCollider>();
				UIInput input = boxes[count - 1][i] = box.AddComponent<UIInput>();
				input.eventReceiver = selection;
				box.AddComponent<DragDropContainer>().Slot = true;
			}
		}
		players.InputBoxesOnePlayer = boxes[0];
		players.InputBoxesTwoPlayers = boxes[1];
		players.InputBoxesThreePlayers = boxes[2];
		players.InputBoxesFourPlayers = boxes[3];
		players.PlayBtn = Button("PlayBtn", selection, selection, "OnPlay");
		Button("BackBtn", selection, director, "OnBack");
		Make("DragDropRoot", selection).AddComponent<DragDropRoot>();
		Grid("GridMii", selection, true, "Ann", "Bob", "Cleo");
		Grid("GridBasic", selection, false, "Dan", "Eve");

		GameObject ranking = menu.RankingMenu = Make("RankingPanel", null, false);
		RankingManager leaderboard = ranking.AddComponent<RankingManager>();
		leaderboard.Names = new List<UILabel>();
		leaderboard.Scores = new List<UILabel>();
		for (int i = 1; i <= Constants.LEADERBOARD_LENGTH; i++)
		{
			leaderboard.Names.Add(Label("Name" + i, ranking));
			leaderboard.Scores.Add(Label("Score" + i, ranking));
		}
		Button("ClearBtn", ranking, ranking, "ClearLeaderboard");
		Button("BackBtn", ranking, director, "OnBack");

		Make("Debug").AddComponent<DebugController>();
	}

	private static void Grid(string name, GameObject parent, bool mii, params string[] figures)
	{
		GameObject grid = Make(name, parent);
		grid.AddComponent<BoxCollider>();
		grid.AddComponent<DragDropContainer>().MiiContainer = mii;
		grid.AddComponent<UIGrid>();
		foreach (string figure in figures)
		{
			GameObject go = Make(figure, grid);
			go.AddComponent<BoxCollider>();
			go.AddComponent<UISprite>().spriteName = figure;
			DragDropItem item = go.AddComponent<DragDropItem>();
			item.Name = figure;
			item.Mii = mii;
		}
	}

	private static GameObject Cam(string name, GameObject parent, bool active)
	{
		GameObject go = Make(name, parent, active);
		go.AddComponent<Camera>();
		return go;
	}

	private static void Zone(GameObject board, string name, float x, float y, int layer, float size = 0.12f, float z = 0f)
	{
		GameObject zone = Make(name, board);
		zone.layer = layer;
		zone.transform.localPosition = new Vector3(x, y, z);
		zone.AddComponent<BoxCollider>().size = new Vector3(size, size, 0.01f);
	}

	/// <summary>ClassicScene, X01Scene and GameplayScene (Arcade): the same objects with the mode's game manager.</summary>
	private static void Gameplay<T>() where T : GameplayManager
	{
		// Only fog and skybox are reset on entering a gameplay scene, so the other RenderSettings
		// values stay as the previous scene left them, whereas a Unity scene load applies that
		// scene's own lighting settings.
		RenderSettings.fog = false;
		RenderSettings.skybox = new Material("SceneSkybox");

		GameObject director = Make("Director");
		director.AddComponent<T>().SoundPrefab = SoundPrefab();
		GameplayUIManager fades = director.AddComponent<GameplayUIManager>();
		Bank();

		GameObject cameraManager = Make("CameraManager");
		CameraManager cameras = cameraManager.AddComponent<CameraManager>();
		GameObject gameplayCamera = cameras.GpOneGameplayCamera = Cam("GameplayCamera", cameraManager, true);
		gameplayCamera.tag = "MainCamera";
		gameplayCamera.transform.localPosition = new Vector3(0, 0, -2.92f);
		gameplayCamera.camera.fieldOfView = 10;
		gameplayCamera.AddComponent<GyroController>();
		cameras.GpOneInterfaceCamera = Cam("InterfaceCamera", cameraManager, true);
		// The HUD is drawn above every world camera, a crossfading one too.
		cameras.GpOneInterfaceCamera.camera.depth = 2;
		cameras.GpOneBucleCameras = new GameObject[] { Cam("BucleCamera1", cameraManager, false), Cam("BucleCamera2", cameraManager, false) };
		cameras.GpOneCutsceneCameras = new GameObject[] { Cam("CutsceneCamera1", cameraManager, false), Cam("CutsceneCamera2", cameraManager, false) };
		foreach (GameObject cutscene in cameras.GpOneCutsceneCameras) Button("SkipCutsceneBtn", cutscene, director, "BeginPlayerGameplay");
		cameras.GpOneReplayCameras = new GameObject[] { Cam("ReplayCamera1", cameraManager, false), Cam("ReplayCamera2", cameraManager, false) };

		GameObject playersObject = Make("PlayersManager");
		PlayersManager players = playersObject.AddComponent<PlayersManager>();
		players.players = new Player[4];
		for (int i = 0; i < 4; i++) players.players[i] = Make("Player" + (i + 1), playersObject, false).AddComponent<Player>();

		GameObject dartsObject = Make("DartsManager");
		DartsManager darts = dartsObject.AddComponent<DartsManager>();
		darts.DartStartPoint = Make("DartStartPoint", dartsObject).transform;
		darts.DartStartPoint.localPosition = new Vector3(0, -0.3f, -1.5f);
		darts.TargetPoint = Make("TargetPoint", dartsObject).transform;
		darts.OffsetPoint = Make("OffsetPoint", dartsObject).transform;
		GameObject dart = Make("Dart");
		dart.tag = "Dart";
		dart.layer = 2;
		dart.AddComponent<Renderer>().sharedMaterials = new Material[] { new Material("lambert3"), new Material("lambert12") };
		dart.AddComponent<SphereCollider>().radius = 0.002f;
		dart.AddComponent<Dart>();
		darts.DartPrefab = Prefab(dart);

		GameObject board = Make("Dartboard");
		board.AddComponent<DartboardManager>();
		Zone(board, "X1_50", 0, 0, 9);
		Zone(board, "X1_25", 0.2f, 0, 9);
		Zone(board, "X1_20", 0, 0.2f, 9);
		Zone(board, "X2_20", -0.2f, 0, 10);
		Zone(board, "X3_20", 0, -0.2f, 11);
		Zone(board, "X1_1", 0.2f, 0.2f, 9);
		Zone(board, "Surround", 0, 0, 8, 1.2f, 0.02f);

		GameObject replay = Make("ReplayManager");
		replay.AddComponent<ReplayManager>();
		replay.AddComponent<EZReplayManager>();
		Make("RenderSettingsManager").AddComponent<RenderSettingsManager>();

		GameObject gui = Make("GUI");
		GameplayUIManager ui = gui.AddComponent<GameplayUIManager>();
		ui.FadePanel = FadePanel(gui);
		ui.FadeIn = Fade(false);
		ui.FadeOut = Fade(true);
		GameObject effect = Make("PointsEffect");
		effect.AddComponent<UILabel>();
		effect.AddComponent<PointsEffect>();
		ui.PointEffectPrefab = Prefab(effect);

		GameObject presentation = ui.PresentationHUD = Make("PresentationHUD", gui, false);
		PresentationManager show = presentation.AddComponent<PresentationManager>();
		show.ArcadeInfo = Make("ArcadeInfo", presentation, false);
		show.LevelLbl = Label("LevelLbl", show.ArcadeInfo);
		show.RoundsLbl = Label("RoundsLbl", show.ArcadeInfo);
		show.PointsLbl = Label("PointsLbl", show.ArcadeInfo);
		show.GoalLbl = Label("GoalLbl", show.ArcadeInfo);
		show.TotalPointsLbl = Label("TotalPointsLbl", show.ArcadeInfo);
		show.PlayerName = Label("PlayerName", presentation);
		show.PlayerFace = Sprite("PlayerFace", presentation);
		show.TypeRound = Sprite("TypeRound", presentation, "PoleRound").gameObject;
		Button("PresentationBtn", presentation, director, "BeginCutsceneIn");

		GameObject result = ui.ResultHUD = Make("ResultHUD", gui, false);
		ResultManager places = result.AddComponent<ResultManager>();
		places.Places = new GameObject[4];
		places.PlayerFaces = new UISprite[4];
		places.PlayerNames = new UILabel[4];
		places.PlayerScores = new UILabel[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject place = places.Places[i] = Make("Place" + (i + 1), result, false);
			places.PlayerFaces[i] = Sprite("PlaceFace" + (i + 1), place);
			places.PlayerNames[i] = Label("PlaceName" + (i + 1), place);
			places.PlayerScores[i] = Label("PlaceScore" + (i + 1), place);
		}
		places.WinnerLbl = Label("WinnerLbl", result, "LEVEL COMPLETED");
		places.FailLbl = Label("FailLbl", result, "LEVEL FAILED");
		places.WinnerLbl.gameObject.active = places.FailLbl.gameObject.active = false;
		Button("ContinueBtn", result, result, "OnContinue");

		GameObject hud = ui.GameplayHUD = Make("GameplayHUD", gui, false);
		PlayerUI playerUI = players.PlayersUI = Make("PlayerUI", hud).AddComponent<PlayerUI>();
		playerUI.BasicUI = Make("BasicUI", playerUI.gameObject);
		playerUI.NormalUI = Make("NormalUI", playerUI.gameObject);
		playerUI.PoleUI = Make("PoleUI", playerUI.gameObject);
		Label("PoleLbl", playerUI.PoleUI, "POLE ROUND");
		playerUI.PlayerFace = Sprite("HudFace", playerUI.BasicUI);
		playerUI.PlayerNameLbl = Label("HudName", playerUI.BasicUI);
		playerUI.RoundLbl = Label("RoundLbl", playerUI.NormalUI);
		playerUI.DartIcons = new List<UISprite>();
		playerUI.ScoresLbl = new List<UILabel>();
		for (int i = 1; i <= 3; i++)
		{
			playerUI.DartIcons.Add(Sprite("DartIcon" + i, playerUI.NormalUI, "Dart"));
			playerUI.ScoresLbl.Add(Label("DartScore" + i, playerUI.NormalUI));
		}
		playerUI.NumDartsLbl = Label("DartsLeftLbl", playerUI.NormalUI);
		playerUI.TargetLbl = Label("TargetLbl", playerUI.NormalUI);
		playerUI.TotalScoreLbl = Label("TotalLbl", playerUI.NormalUI);
		Button("HomeBtn", hud, director, "GoHome");

		GameObject replayHUD = ui.ReplayHUD = Make("ReplayHUD", gui, false);
		Label("ReplayLbl", replayHUD, "REPLAY");
		Button("SkipReplayBtn", replayHUD, replay, "CompletedReplay");

		GameObject ranking = ui.RankingHUD = Make("RankingHUD", gui, false);
		RankingUIManager rankings = ranking.AddComponent<RankingUIManager>();
		rankings.Rankings = new List<RankingUI>();
		for (int count = 1; count <= 4; count++)
		{
			RankingUI table = Make("Ranking" + count, ranking, false).AddComponent<RankingUI>();
			table.RoundLbl = Label("RankingRoundLbl", table.gameObject);
			table.PlayerFaces = new List<UISprite>();
			table.PlayerNames = new List<UILabel>();
			table.RoundScore = new List<UILabel>();
			table.TotalScore = new List<UILabel>();
			for (int i = 1; i <= count; i++)
			{
				table.PlayerFaces.Add(Sprite("RankFace" + i, table.gameObject));
				table.PlayerNames.Add(Label("RankName" + i, table.gameObject));
				table.RoundScore.Add(Label("RankRound" + i, table.gameObject));
				table.TotalScore.Add(Label("RankTotal" + i, table.gameObject));
			}
			rankings.Rankings.Add(table);
		}

		GameObject pause = ui.PauseHUD = Make("PauseHUD", gui, false);
		PauseManager pauseManager = pause.AddComponent<PauseManager>();
		pauseManager.NormalWindow = Make("NormalWindow", pause);
		Button("ResumeBtn", pauseManager.NormalWindow, pause, "OnContinue");
		Button("ExitWindowBtn", pauseManager.NormalWindow, pause, "OnExitWindow");
		pauseManager.ExitWindow = Make("ExitWindow", pause, false);
		Button("ExitBtn", pauseManager.ExitWindow, pause, "OnExit");
		Button("StayBtn", pauseManager.ExitWindow, pause, "OnNormalWindow");

		// The Director answers the fade messages with the same HUD as the GUI.
		foreach (FieldInfo field in typeof(GameplayUIManager).GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public)) field.SetValue(fades, field.GetValue(ui));

		Make("Debug").AddComponent<DebugController>();
		GameObject debugPanel = Make("Debug - Panel");
		Label("DebugLbl", debugPanel, "DEBUG");
		UIPopupList loopCamera = Popup("LoopCamera", debugPanel, "1", "1", "2");
		loopCamera.eventReceiver = cameraManager;
		loopCamera.functionName = "ChangeGPBucleCamera";
		UICheckbox hudCamera = Make("HUD", debugPanel).AddComponent<UICheckbox>();
		hudCamera.eventReceiver = cameraManager;
		hudCamera.functionName = "SetHUDCamera";
		UICheckbox spin = Make("Spin", debugPanel).AddComponent<UICheckbox>();
		spin.isChecked = false;
		spin.eventReceiver = board;
		spin.functionName = "set_Running";
	}
}

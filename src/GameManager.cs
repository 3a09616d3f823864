/*
 * Holds the settings and references shared across scenes as one ScriptableObject reached through
 * Instance: screen class, game mode, arcade levels and the current level index, match rules,
 * player names, and the scene managers and audio objects that other scripts register through the
 * setters. The static constructor creates that instance. Its OnEnable then sets frame rate, gyro
 * and landscape orientation and classifies the screen height. Every other property is a plain get
 * and set with no checks.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : ScriptableObject
{
	private string screenResolution = "HD";
	private bool debugMenu = false;
	private MoPubController mopubController;
	private MainMenuManager mainMenuManager;
	private GameplayManager gameplayManager;
	private string gameMode;
	private List<Structs.ArcadeLevelData> arcadeLevels;
	private int actualArcadeLevel;
	private List<Structs.RenderSetting> renderSetting;
	private string sceneToLoad = string.Empty;
	private int numRounds = 1;
	/// <summary>
	/// The defaults describe a one-round 501 game with double in and double out; ResultManager
	/// overwrites NumPoints and NumRounds for each arcade level.
	/// </summary>
	private int numPoints = 501;
	private bool doubleIn = true;
	private bool doubleOut = true;
	private string[] players;
	private GameObject musicManager;
	private GameObject soundManager;

	private static GameManager instance;

	private void OnEnable()
	{
		// Runs once the static constructor has created the instance, so frame rate, gyro and
		// orientation are set on first access; engine calls are refused inside the constructor.
		Initialize();
	}

	static GameManager()
	{
		instance = ScriptableObject.CreateInstance<GameManager>();
	}

	public static GameManager Instance
	{
		get { return instance; }
	}

	private void Initialize()
	{
		Application.targetFrameRate = 30;

		Input.gyro.enabled = true;

		Screen.orientation = ScreenOrientation.Landscape;
		
		// Heights 768 and 1536 give IPAD, 640 gives HD and 320 gives SD; any other height keeps
		// the HD default.
		if(Screen.height == 768 || Screen.height == 1536)
		{
			screenResolution = "IPAD";
		}
		else if(Screen.height == 640)
		{
			screenResolution = "HD";
		}
		else if(Screen.height == 320)
		{
			screenResolution = "SD";
		}
	}

	public bool Lotery(float percentage)
	{
		bool result = false;

		// Float Random.Range includes both ends, so a percentage of 30 is true for draws from 0 to
		// 30. A value of 100 or more is always true, and a negative value never is.
		float random = Random.Range(0f, 100f);

		if(random <= percentage)
		{
			result = true;
		}

		return result;
	}

	public MoPubController MopubController
	{
		get { return mopubController; }
		set { mopubController = value; }	
	}
	
	public string ScreenResolution
	{
		get { return screenResolution; }
		set { screenResolution = value; }	
	}

	public bool DebugMenu
	{
		get { return debugMenu; }
		set { debugMenu = value; }	
	}

	public List<Structs.ArcadeLevelData> ArcadeLevels
	{
		get { return arcadeLevels; }
		set { arcadeLevels = value; }	
	}

	public List<Structs.RenderSetting> RenderSetting
	{
		get { return renderSetting; }
		set { renderSetting = value; }	
	}

	public int ActualArcadeLevel
	{
		get { return actualArcadeLevel; }
		set { actualArcadeLevel = value; }	
	}

	public MainMenuManager MainMenuManager
	{
		get { return mainMenuManager; }
		set { mainMenuManager = value; }
	}

	/// <summary>
	/// GameplayUIManager and RankingUI copy this in Awake, so it must be set before those objects
	/// wake.
	/// </summary>
	public GameplayManager GameplayManager
	{
		get { return gameplayManager; }
		set { gameplayManager = value; }
	}

	public string SceneToLoad
	{
		get { return sceneToLoad; }
		set { sceneToLoad = value; }
	}

	public string GameMode
	{
		get { return gameMode; }
		set { gameMode = value; }
	}

	public string[] Players
	{
		get { return players; }
		set { players = value; }
	}

	public int NumRounds
	{
		get { return numRounds; }
		set { numRounds = value; }
	}

	public int NumPoints
	{
		get { return numPoints; }
		set { numPoints = value; }
	}

	public bool DoubleIn
	{
		get { return doubleIn; }
		set { doubleIn = value; }
	}

	public bool DoubleOut
	{
		get { return doubleOut; }
		set { doubleOut = value; }
	}

	public GameObject MusicManager
	{
		get { return musicManager; }
		set { musicManager = value; }
	}

	public GameObject SoundManager
	{
		get { return soundManager; }
		set { soundManager = value; }
	}
}

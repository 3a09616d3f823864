/*
 * Plain data shared by the game's scripts: three structs holding only public fields, with no
 * methods or checks, so a default instance is all zeros, nulls and false, and three enums whose
 * first member is each one's default.
 */
using UnityEngine;

namespace Structs
{
	public struct ArcadeLevelData
	{
		public int Id;
		public int Rounds;
		public int Target;
	}

	public struct ScoreData
	{
		public string Name;
		public int Score;
	}

	/// <summary>
	/// One lighting preset, copied into RenderSettings by RenderSettingsManager.
	/// </summary>
	public struct RenderSetting
	{
		public bool Fog;
		public Color FogColor;
		public FogMode FogModes;
		public float FogDensity;
		public float LinearFogStart;
		public float LinearFogEnd;
		public Color AmbientLight;
		public Material SkyboxMaterial;
		public float HaloStrength;
		public float FlareStrength;
	}

	public enum GameplayState
	{
		Gameplay,
		MainMenu
	}

	public enum PlayerState
	{
		Idle,
		Pointing,
		View,
		Pause
	}

	public enum MenuState
	{
		SplashMenu,
		MainMenu,
		PlayScene
	}
}

/*
 * Plays the gameplay scene through the Host and Game helpers. Game.StartArcade loads the first
 * arcade level, Game.Aim puts the player into aiming, and presses, tilts, taps and simulated waits
 * drive the scene. The checks read the player state on Game.Actual, the time scale, cursor lock,
 * which named objects are active, camera depths and fields of view, render settings and positions.
 * GameObject.Find returns only active objects, so Active tells whether a HUD or camera is switched
 * on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 17 to 23 and the debug panel: pause, going home, replay, cameras, lighting, the spinning board and
/// the UI components.</summary>
public class SceneTests
{
	private static bool Active(string name) { return GameObject.Find(name) != null; }

	[Fact]
	public void PauseStopsTimeAndResumesOrExitsToTheMainMenu()
	{
		Game.StartArcade(0);
		Game.Aim();
		// Jump pauses: time stops and the cursor is released. A second Jump restores Pointing, a
		// time scale of 1 and the cursor lock.
		Host.Press("Jump");
		Host.Wait(0.1f);
		Assert.Equal(Structs.PlayerState.Pause, Game.Actual.PlayerState);
		Assert.True(Active("PauseHUD"));
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Screen.lockCursor);
		Host.Press("Jump");
		Host.Wait(0.1f);
		Assert.Equal(Structs.PlayerState.Pointing, Game.Actual.PlayerState);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Screen.lockCursor);
		Host.Press("Jump");
		Host.Wait(0.1f);
		// After pausing again, ResumeBtn is the other way back to the gameplay HUD.
		Host.Tap("ResumeBtn");
		Assert.True(Active("GameplayHUD"));
		Host.Press("Jump");
		Host.Wait(0.1f);
		// ExitWindowBtn replaces the pause buttons with an exit prompt. ExitBtn then loads
		// MainMenu with the time scale back at 1.
		Host.Tap("ExitWindowBtn");
		Assert.False(Active("ResumeBtn"));
		Host.Tap("ExitBtn");
		Host.Wait(0.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void GoingHomeFadesOnceAndReachesTheMainMenuThroughLoadScene()
	{
		Game.StartArcade(0);
		Game.Aim();
		Host.Tap("HomeBtn");
		Host.Wait(0.5f);
		// A second tap during the fade must not start another one: the banner is shown once, and
		// MainMenu stays pending until the banner is tapped.
		Host.Tap("HomeBtn");
		Host.Wait(1.5f);
		Assert.Equal(1, Debug.History.Count(line => line == "Ad: banner shown"));
		Assert.Equal("MainMenu", Game.Manager.SceneToLoad);
		Host.Tap("Banner");
		Host.Wait(1 / 30f);
		// As in the menu, the load passes through LoadScene for one frame.
		Assert.Equal("LoadScene", Application.loadedLevelName);
		Host.Wait(1 / 30f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ATripleReplaysItsFlightSlowlyThenTheNextDartComesByItself()
	{
		Game.StartArcade(0);
		Game.Aim();
		// The tilt aims at the treble 20, as the later total of 60 confirms.
		Host.Tilt(4, 0);
		Host.Wait(0.1f);
		Host.Press("Fire1");
		Host.Wait(1.2f);
		GameObject dart = GameObject.FindGameObjectsWithTag("Dart")[0];
		float landed = dart.transform.position.z;
		Assert.False(Active("ReplayHUD"));
		// The replay starts between 1.2 s and 1.4 s after the throw, with the replay HUD and one
		// replay camera on and the player Idle.
		Host.Wait(0.2f);
		Assert.True(Active("ReplayHUD"));
		Assert.True(Active("ReplayCamera1") || Active("ReplayCamera2"));
		Assert.Equal(Structs.PlayerState.Idle, Game.Actual.PlayerState);
		Host.Wait(0.2f);
		// The dart is moved back behind z = -1 to fly its path again slowly.
		Assert.True(dart.transform.position.z < -1f);
		// Fire1 during the replay must not throw: one dart remains, partway along its path.
		Host.Press("Fire1");
		Host.Wait(0.3f);
		Assert.InRange(dart.transform.position.z, -1.4f, -0.5f);
		Assert.Single(GameObject.FindGameObjectsWithTag("Dart"));
		// The replay is still running at 6.4 s and is over by 7.9 s, so it lasts more than 5 s and
		// less than 6.7 s. The dart is then back where it landed, and aiming resumes with 2 darts
		// left.
		Host.Wait(4.5f);
		Assert.True(Active("ReplayHUD"));
		Host.Wait(1.5f);
		Assert.Equal(landed, dart.transform.position.z, 4);
		Assert.True(Active("GameplayHUD"));
		Assert.True(Active("GameplayCamera"));
		Assert.Equal(Structs.PlayerState.Pointing, Game.Actual.PlayerState);
		Assert.Equal(60, Game.Actual.TotalScore);
		Assert.Equal("2", Game.Text("DartsLeftLbl"));
	}

	[Fact]
	public void CamerasLoopCrossFadeAimAndZoom()
	{
		Game.StartArcade(0);
		CameraManager cameras = GameObject.Find("CameraManager").GetComponent<CameraManager>();
		Assert.True(Active("BucleCamera1"));
		// Each loop-camera choice leaves only the chosen BucleCamera active.
		Host.Select("LoopCamera", "2");
		Assert.False(Active("BucleCamera1"));
		Assert.True(Active("BucleCamera2"));
		Host.Select("LoopCamera", "1");
		Assert.True(Active("BucleCamera1"));
		Host.Select("LoopCamera", "2");
		Assert.False(Active("BucleCamera1"));
		// The presentation cross-fades: the outgoing loop camera keeps a positive depth for about
		// a second, then is switched off with its depth reset to 0.
		Host.Tap("PresentationBtn");
		Assert.True(Active("CutsceneCamera1") || Active("CutsceneCamera2"));
		Camera fading = GameObject.Find("BucleCamera2").camera;
		Assert.True(fading.depth > 0);
		Host.Wait(0.9f);
		Assert.True(Active("BucleCamera2"));
		Host.Wait(0.2f);
		Assert.False(Active("BucleCamera2"));
		Assert.Equal(0f, fading.depth);
		// Skipping lands on GameplayCamera near x = 0, y = 0, z = -2.92, with a field of view of
		// 10.
		Host.Tap("SkipCutsceneBtn");
		Camera gameplay = Camera.main;
		Assert.Equal("GameplayCamera", gameplay.gameObject.name);
		Assert.Equal(10f, gameplay.fieldOfView);
		Assert.InRange(gameplay.transform.position.x, -0.02f, 0.02f);
		Assert.InRange(gameplay.transform.position.y, -0.02f, 0.02f);
		Assert.Equal(-2.92f, gameplay.transform.position.z, 4);
		// Tilting forward turns the camera's forward vector downward.
		Host.Tilt(10, 0);
		Host.Wait(0.1f);
		Assert.True((gameplay.transform.rotation * new Vector3(0, 0, 1)).y < -0.1f);
		// View widens the field of view to 40, and Pointing narrows it back to 10 within 0.3 s.
		Game.Actual.ChangeState(Structs.PlayerState.View);
		Host.Wait(0.3f);
		Assert.Equal(40f, gameplay.fieldOfView);
		Game.Actual.ChangeState(Structs.PlayerState.Pointing);
		Host.Wait(0.3f);
		Assert.Equal(10f, gameplay.fieldOfView);
		Game.Throw("X3_20");
		Game.Throw("X2_20");
		Host.Wait(1f);
		// After two throws every world camera is at depth 0, while the interface camera stays
		// above 1 and so renders after them.
		Camera[] world = cameras.GpOneBucleCameras.Concat(cameras.GpOneCutsceneCameras).Concat(cameras.GpOneReplayCameras).Select(go => go.camera).Append(gameplay).ToArray();
		Assert.All(world, cam => Assert.Equal(0f, cam.depth));
		Assert.True(cameras.GpOneInterfaceCamera.camera.depth > 1f);
		// The HUD switch turns the interface camera off and back on.
		Host.Check("HUD", false);
		Assert.False(Active("InterfaceCamera"));
		Host.Check("HUD", true);
		Assert.True(Active("InterfaceCamera"));
	}

	[Fact]
	public void GameplayPicksAMainMenuLightingPresetOrKeepsItsOwn()
	{
		Game.StartArcade(0);
		Assert.Contains(RenderSettings.skybox.name, new[] { "PubSkybox", "ClubSkybox" });
		Assert.True(RenderSettings.fog);
		// With RenderSetting null, reloading the scene keeps its own skybox and no fog instead of
		// a menu preset.
		Game.Manager.RenderSetting = null;
		Application.LoadLevel("GameplayScene");
		Host.Wait(0.1f);
		Assert.Equal("SceneSkybox", RenderSettings.skybox.name);
		Assert.False(RenderSettings.fog);
	}

	[Fact]
	public void SpinningBoardTurnsItsSpeedInDegreesASecond()
	{
		Game.StartArcade(0);
		// Spin runs for one second and is then off for one. X1_25 is expected at radius 0.2 and
		// π/18, that is 10 degrees, and nothing turns once Spin is off.
		Host.Check("Spin", true);
		Host.Wait(1f);
		Host.Check("Spin", false);
		Host.Wait(1f);
		Vector3 zone = GameObject.Find("X1_25").transform.position;
		Assert.Equal(0.2f * (float)System.Math.Cos(System.Math.PI / 18), zone.x, 3);
		Assert.Equal(0.2f * (float)System.Math.Sin(System.Math.PI / 18), zone.y, 3);
	}

	[Fact]
	public void ViewportFollowsItsCornersAndTiledSpriteReportsTiled()
	{
		Game.StartArcade(0);
		Game.Aim();
		GameObject go = new GameObject("Viewport");
		go.AddComponent<Camera>();
		UIViewport viewport = go.AddComponent<UIViewport>();
		viewport.topLeft = new GameObject("TopLeft").transform;
		viewport.bottomRight = new GameObject("BottomRight").transform;
		viewport.fullSize = 2f;
		Camera source = Camera.main;
		// The corners are placed in world space. The expected rect is their main-camera screen
		// points divided by the 960 by 640 screen, with y taken from the bottom-right corner
		// because screen y grows upward.
		Vector3 a = new Vector3(0.1f, 0.05f, 0), b = new Vector3(0.3f, -0.1f, 0);
		viewport.topLeft.position = a;
		viewport.bottomRight.position = b;
		Host.Wait(0.1f);
		Vector3 sa = source.WorldToScreenPoint(a), sb = source.WorldToScreenPoint(b);
		Rect rect = go.camera.rect;
		Assert.Equal(sa.x / 960f, rect.x, 4);
		Assert.Equal(sb.y / 640f, rect.y, 4);
		Assert.Equal((sb.x - sa.x) / 960f, rect.width, 4);
		Assert.Equal((sa.y - sb.y) / 640f, rect.height, 4);
		// orthographicSize is expected to be fullSize times the rect height, here 2 × height.
		Assert.Equal(2f * rect.height, go.camera.orthographicSize, 4);
		Assert.Equal(UISprite.Type.Tiled, go.AddComponent<UITiledSprite>().type);
	}

	[Fact]
	public void DebugButtonTogglesTheDebugPanelInGameplay()
	{
		Game.StartArcade(0);
		GameObject panel = GameObject.Find("Debug - Panel");
		// DebugMenu is turned on so that clicks at this position reach the panel toggle: the first
		// click hides the panel and the second shows it.
		Game.Manager.DebugMenu = true;
		Host.Click(880, 48);
		Host.Wait(0.1f);
		Assert.False(panel.activeSelf);
		Host.Click(880, 48);
		Host.Wait(0.1f);
		Assert.True(panel.activeSelf);
		Game.Manager.DebugMenu = false;
	}
}

using UnityEngine;

public class RenderSettingsManager : MonoBehaviour {
	private GameManager gameManager;

	void Awake() {
		gameManager = GameManager.Instance;

		// Picks one lighting preset at random each time a scene wakes; with a null or empty list
		// the scene keeps its own settings.
		if (gameManager.RenderSetting != null && gameManager.RenderSetting.Count > 0) {
			// The int overload of Random.Range excludes the max, so the index stays within the
			// list.
			int number = Random.Range (0, gameManager.RenderSetting.Count);
			LoadRenderSettings(gameManager.RenderSetting[number]);
		}
	}

	private void LoadRenderSettings(Structs.RenderSetting settings) {
		RenderSettings.fog = settings.Fog;
		RenderSettings.fogColor = settings.FogColor;
		RenderSettings.fogMode = settings.FogModes;
		RenderSettings.fogDensity = settings.FogDensity;
		RenderSettings.fogStartDistance = settings.LinearFogStart;
		RenderSettings.fogEndDistance = settings.LinearFogEnd;
		RenderSettings.ambientLight = settings.AmbientLight;
		RenderSettings.skybox = settings.SkyboxMaterial;
		RenderSettings.haloStrength = settings.HaloStrength;
		RenderSettings.flareStrength = settings.FlareStrength;
	}
}

/*
 * Switches which scene camera is live. Each Set method first deactivates every gameplay, bucle,
 * cutscene and replay camera object and disables gyro control, then activates one camera and
 * records it in actualGpOneCamera. Cutscene, replay and some gameplay switches call DoCrossFade
 * before that record is overwritten, so the outgoing camera is turned back on above the new one.
 * Update then counts the fade time and restores that camera's depth, turning it off unless it is
 * live again.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
	public GameObject GpOneGameplayCamera;
	public GameObject GpOneInterfaceCamera;
	public GameObject[] GpOneBucleCameras;
	public GameObject[] GpOneCutsceneCameras;
	public GameObject[] GpOneReplayCameras;

	Camera actualGpOneCamera;

	Camera fadingCamera;
	float fadingDepth;
	float fadeDuration;
	float fadeElapsed;

	public void SetBucleCamera()
	{
		DeactivateAllCameras();

		SetGpOneCamera(GpOneBucleCameras[0].camera);
	}

	public void SetCutsceneInCamera()
	{
		// Int Random.Range excludes the upper bound, so any cutscene camera can be picked, e.g. 0
		// to 2 for three.
		int cameraIndex = Random.Range(0, GpOneCutsceneCameras.Length);
		DeactivateAllCameras();

		// This reads actualGpOneCamera before SetGpOneCamera replaces it; swapping these lines
		// would pass the new camera as both sides of the fade.
		DoCrossFade(actualGpOneCamera.camera, GpOneCutsceneCameras[cameraIndex].camera, 1f);

		SetGpOneCamera(GpOneCutsceneCameras[cameraIndex].camera);
	}

	public void SetGameplayCamera()
	{
		DeactivateAllCameras();

		ResetGameplayCameras();

		// Coming from a view whose object name contains Cutscene or Gameplay, the change is a hard
		// cut.
		if(!actualGpOneCamera.gameObject.name.Contains("Cutscene") && !actualGpOneCamera.gameObject.name.Contains("Gameplay"))
		{
			DoCrossFade(actualGpOneCamera.camera, GpOneGameplayCamera.camera, 1f);
		}

		SetGpOneCamera(GpOneGameplayCamera.camera);

		FreezeGameplayCamera(false);
	}

	public void SetReplayCamera()
	{
		int cameraIndex = Random.Range(0, GpOneReplayCameras.Length);
		DeactivateAllCameras();

		DoCrossFade(actualGpOneCamera.camera, GpOneReplayCameras[cameraIndex].camera, .5f);

		SetGpOneCamera(GpOneReplayCameras[cameraIndex].camera);
	}

	public void SetHUDCamera(bool active)
	{
		GpOneInterfaceCamera.SetActive(active);
	}

	public void ChangeGPBucleCamera(string num)
	{
		int gpCameraNum = int.Parse(num);

		// num is one-based: with three cameras and num 2, index 1 is activated and 0 and 2 are
		// turned off. A num outside 1 to Length turns all of them off and leaves actualGpOneCamera
		// unchanged.
		for(int i = GpOneBucleCameras.Length; i > 0; i--)
		{
			if(i == gpCameraNum)
			{
				SetGpOneCamera(GpOneBucleCameras[i - 1].camera);
			}
			else
			{
				GpOneBucleCameras[i - 1].gameObject.SetActive(false);
			}
		}
	}

	public void FreezeGameplayCamera(bool freeze)
	{
		GpOneGameplayCamera.gameObject.GetComponent<GyroController>().enabled = !freeze;
	}

	private void DeactivateAllCameras()
	{
		GpOneGameplayCamera.SetActive(false);
		foreach(GameObject cam in GpOneBucleCameras) cam.SetActive(false);
		foreach(GameObject cam in GpOneCutsceneCameras) cam.SetActive(false);
		foreach(GameObject cam in GpOneReplayCameras) cam.SetActive(false);
		FreezeGameplayCamera(true);
	}

	public void SetFOV(int newFOV, int oldFOV, float time)
	{
		TweenFOV cameraFOV = this.GpOneGameplayCamera.GetComponent<TweenFOV>();

		if(cameraFOV == null)
		{
			cameraFOV = this.GpOneGameplayCamera.AddComponent<TweenFOV>();

			cameraFOV.duration = time;
			cameraFOV.from = oldFOV;
			cameraFOV.to = newFOV;
			cameraFOV.Reset();
			cameraFOV.Play(true);
		}
		else
		{
			cameraFOV.duration = time;
			cameraFOV.from = oldFOV;
			cameraFOV.to = newFOV;
			cameraFOV.Reset();
			cameraFOV.Play(true);
		}
	}

	/// <summary>
	/// Keeps the old view drawn over the new one while it fades out over fadeTime, then turns it off. Its own depth
	/// comes back when the fade ends or the next one cuts it short.
	/// </summary>
	public void DoCrossFade(Camera cameraOut, Camera cameraIn, float fadeTime)
	{
		if(fadingCamera != null)
		{
			fadingCamera.depth = fadingDepth;
		}
		fadingCamera = cameraOut;
		fadingDepth = cameraOut.depth;
		fadeDuration = fadeTime;
		fadeElapsed = 0f;

		// For example, cameraIn at depth 0 puts cameraOut at depth 1.
		cameraOut.depth = cameraIn.depth + 1;
		cameraOut.gameObject.SetActive(true);
	}

	private void Update()
	{
		if(fadingCamera != null)
		{
			// Time.deltaTime is scaled, so a fade stalls while Time.timeScale is 0.
			fadeElapsed += Time.deltaTime;
			if(fadeElapsed >= fadeDuration)
			{
				fadingCamera.depth = fadingDepth;
				// The view that is live again is never turned off.
				if(fadingCamera != actualGpOneCamera)
				{
					fadingCamera.gameObject.SetActive(false);
				}
				fadingCamera = null;
			}
		}
	}

	private void ResetGameplayCameras()
	{
		// Gives the camera a small random offset of up to 0.02 on x and y each time gameplay
		// resumes.
		float _xPos = Random.Range(-0.02f, 0.02f);
		float _yPos = Random.Range(-0.02f, 0.02f);
		GpOneGameplayCamera.transform.position = new Vector3(_xPos, _yPos, -2.92f);
		GpOneGameplayCamera.transform.rotation = Quaternion.identity;
		GpOneGameplayCamera.camera.fieldOfView = 10;
	}

	private void SetGpOneCamera(Camera cam)
	{
		this.actualGpOneCamera = cam;
		actualGpOneCamera.gameObject.SetActive(true);
	}
}

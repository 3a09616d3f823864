using UnityEngine;

/// <summary>
/// Turns the gameplay camera with the device's attitude while enabled, so tilting aims.
/// </summary>
public class GyroController : MonoBehaviour
{
	private void Update()
	{
		transform.localRotation = Input.gyro.attitude;
	}
}

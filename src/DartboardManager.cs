/*
 * Spins its object about its local z axis at RotationSpeed degrees per second while Running is
 * true.
 */
using UnityEngine;

public class DartboardManager : MonoBehaviour
{
	private bool running;
	public float RotationSpeed = 10f;


	void Update ()
	{
		if (running)
		{
			transform.Rotate(new Vector3(0, 0, RotationSpeed * Time.deltaTime));
		}
	}

	public bool Running {
		get {
			return running;
		}
		set {
			running = value;
		}
	}
}

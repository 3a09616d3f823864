/*
 * Each time this is enabled, sends HideFade to the object named Director; no receiver is required.
 */
using UnityEngine;

public class ActiveFade : MonoBehaviour {

	private GameObject director;
	
	private void Awake() {
		director = GameObject.Find("Director");
	}
	
	private void OnEnable() {
		director.SendMessage("HideFade", SendMessageOptions.DontRequireReceiver);
	}
}

// Stand-in for the EZReplayManager replay asset (not the asset): records the transforms of marked objects each frame
// from Record to Stop, and Play puts them back frame by frame (a negative speed plays that many times slower);
// at the end, with exitOnFinished, or on StopReplay, the objects return to where they were live; a replay that exits
// when finished then sends CompletedReplay to its own object.
using System.Collections.Generic;
using UnityEngine;

public class EZReplayManager : MonoBehaviour
{
	private static EZReplayManager instance;
	private static List<GameObject> marked = new List<GameObject>();
	private List<Dictionary<GameObject, Pose>> frames = new List<Dictionary<GameObject, Pose>>();
	private Dictionary<GameObject, Pose> live;
	private bool recording, exitOnFinished;
	private float position, step;

	private struct Pose
	{
		public Vector3 position;
		public Quaternion rotation;
	}

	private void Awake()
	{
		instance = this;
		marked.Clear();
	}

	public static void mark4Recording(GameObject go, bool isParent)
	{
		marked.Add(go);
	}

	public static void Record()
	{
		instance.frames.Clear();
		instance.recording = true;
	}

	public static void Stop()
	{
		instance.recording = false;
	}

	public static void Play(int speed, bool playImmediately, bool backwards, bool exitOnFinished)
	{
		instance.recording = false;
		instance.live = Capture();
		instance.position = 0;
		instance.step = speed < 0 ? 1f / -speed : System.Math.Max(1, speed);
		instance.exitOnFinished = exitOnFinished;
	}

	public static void StopReplay()
	{
		if (instance.live == null) return;
		Apply(instance.live);
		instance.live = null;
	}

	private static Dictionary<GameObject, Pose> Capture()
	{
		Dictionary<GameObject, Pose> frame = new Dictionary<GameObject, Pose>();
		foreach (GameObject go in marked)
		{
			if (go) frame[go] = new Pose { position = go.transform.position, rotation = go.transform.rotation };
		}
		return frame;
	}

	private static void Apply(Dictionary<GameObject, Pose> frame)
	{
		foreach (KeyValuePair<GameObject, Pose> pair in frame)
		{
			if (pair.Key) { pair.Key.transform.position = pair.Value.position; pair.Key.transform.rotation = pair.Value.rotation; }
		}
	}

	private void LateUpdate()
	{
		if (recording) frames.Add(Capture());
		else if (live != null)
		{
			if ((int)position < frames.Count) Apply(frames[(int)position]);
			position += step;
			if ((int)position >= frames.Count && exitOnFinished)
			{
				StopReplay();
				gameObject.SendMessage("CompletedReplay", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

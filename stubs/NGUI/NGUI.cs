// Stand-in for the NGUI user-interface library (not NGUI itself): widgets, labels, sprites, buttons, button messages,
// popup lists, checkboxes, inputs, grids, the UI camera's event state, NGUITools, TweenFOV and Localization.
// Written from what the game's scripts call; see the README.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1f;
	public Color color = Color.white;

	/// <summary>There is no art to size the widget from, so it keeps its size.</summary>
	public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled }

	public string spriteName = string.Empty;

	public virtual Type type
	{
		get { return Type.Simple; }
	}
}

public class UISlicedSprite : UISprite
{
	public override Type type
	{
		get { return Type.Sliced; }
	}
}

/// <summary>A button is enabled while its collider is, so a disabled one takes no taps.</summary>
public class UIButton : MonoBehaviour
{
	public bool isEnabled
	{
		get { Collider c = collider; return c != null && c.enabled; }
		set { Collider c = collider; if (c != null) c.enabled = value; }
	}
}

/// <summary>On a click, sends functionName to target (its own object when none is set).</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	private void OnClick()
	{
		(target ? target : gameObject).SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>A new selection is sent as functionName's text argument to eventReceiver, where one is set.</summary>
public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public GameObject eventReceiver;
	public string functionName;
	private string mSelection;

	public string selection
	{
		get { return mSelection; }
		set
		{
			if (mSelection == value) return;
			mSelection = value;
			if (eventReceiver) eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
		}
	}
}

/// <summary>A new checked state is sent as functionName's argument to eventReceiver, where one is set.</summary>
public class UICheckbox : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName;
	private bool mChecked = true;

	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			if (mChecked == value) return;
			mChecked = value;
			if (eventReceiver) eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
		}
	}
}

/// <summary>Holds typed text; submitting sends functionName to eventReceiver.</summary>
public class UIInput : MonoBehaviour
{
	public string text = string.Empty;
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";

	internal void Submit(string value)
	{
		text = value;
		if (eventReceiver) eventReceiver.SendMessage(functionName, text, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>Lays its active children out in one row of cellWidth steps.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 0.1f;

	public void Reposition()
	{
		int index = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.gameObject.activeSelf) child.localPosition = new Vector3(cellWidth * index++, 0, 0);
		}
	}
}

public class UICamera : MonoBehaviour
{
	public static RaycastHit lastHit;
	public static int currentTouchID = -1;
}

public static class NGUITools
{
	public static float soundVolume = 1f;
	public static float musicVolume = 1f;

	public static void PlaySound(AudioClip clip) { PlaySound(clip, 1f); }

	public static void PlaySound(AudioClip clip, float volume)
	{
		if (clip != null) Debug.Log("Sound: " + clip.name);
	}

	public static void PlayMusic(AudioClip clip, float volume)
	{
		if (clip != null) Debug.Log("Music: " + clip.name);
	}

	/// <summary>Instantiates the prefab under the parent, keeping the prefab's local placement.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		return Runtime.Instantiate(prefab, parent.transform, true, Vector3.zero, Quaternion.identity);
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T found = t.gameObject.GetComponent<T>();
			if (found != null) return found;
		}
		return null;
	}

	/// <summary>NGUI redraws the panel above a moved widget; with nothing drawn there is nothing to mark.</summary>
	public static void MarkParentAsChanged(GameObject go) { }

	public static void Destroy(Object obj) { Object.Destroy(obj); }
}

/// <summary>Moves its camera's field of view from from to to over duration seconds of scaled time.</summary>
public class TweenFOV : MonoBehaviour
{
	public float from;
	public float to;
	public float duration = 1f;
	private float elapsed;

	public void Reset() { elapsed = 0f; }

	public void Play(bool forward)
	{
		enabled = true;
		camera.fieldOfView = from;
	}

	private void Update()
	{
		elapsed += Time.deltaTime;
		float t = duration <= 0 ? 1 : System.Math.Min(1f, elapsed / duration);
		camera.fieldOfView = from + (to - from) * t;
		if (t >= 1f) enabled = false;
	}
}

/// <summary>Reads "key = value" lines from the English text file in src/Resources.</summary>
public class Localization
{
	private static Localization mInstance;
	private Dictionary<string, string> values = new Dictionary<string, string>();

	public static Localization instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new Localization();
				TextAsset asset = Resources.Load("English") as TextAsset;
				foreach (string line in asset.text.Split('\n'))
				{
					int equals = line.IndexOf('=');
					if (equals > 0) mInstance.values[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
				}
			}
			return mInstance;
		}
	}

	public string Get(string key)
	{
		string value;
		return values.TryGetValue(key, out value) ? value : key;
	}
}

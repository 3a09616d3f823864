// Stand-in for the Unity engine (not Unity itself): Application, Time, Screen, Input, Random, PlayerPrefs (kept in a
// file), Resources (text assets from src/Resources), Debug, GUI, rendering, audio, physics, cameras and animation
// end events. Written from what the game's scripts call; see the README.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class ExecuteInEditMode : System.Attribute { }

	public class RequireComponent : System.Attribute { public RequireComponent(System.Type type) { } }

	public class AddComponentMenu : System.Attribute { public AddComponentMenu(string menu) { } }

	public enum ScreenOrientation { Portrait, Landscape }

	public enum FogMode { Linear, Exponential, ExponentialSquared }

	public static class Application
	{
		/// <summary>The scene registry: each level name builds its objects.</summary>
		public static readonly Dictionary<string, System.Action> Levels = new Dictionary<string, System.Action>();
		private static int frameRate;
		public static int targetFrameRate { get { return frameRate; } set { ScriptableObject.Refuse("set_targetFrameRate"); frameRate = value; } }
		public static string loadedLevelName = string.Empty;

		public static void LoadLevel(string name)
		{
			// An unregistered name throws here, unlike Unity, which logs an error and stays in the
			// current level.
			if (!Levels.ContainsKey(name)) throw new System.ArgumentException("No level named " + name);
			Runtime.pendingLevel = name;
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float time;
		/// <summary>
		/// Every frame counts as a fixed 1/30 second times timeScale, unlike Unity, which measures
		/// the real frame time: at timeScale 1 this is about 0.0333, at 0.5 about 0.0167, at 0
		/// exactly 0.
		/// </summary>
		public static float deltaTime { get { return timeScale / 30f; } }
	}

	public static class Screen
	{
		public static int width = 960;
		private static int screenHeight = 640;
		private static ScreenOrientation screenOrientation;
		public static int height { get { ScriptableObject.Refuse("get_height"); return screenHeight; } set { screenHeight = value; } }
		public static ScreenOrientation orientation { get { return screenOrientation; } set { ScriptableObject.Refuse("set_orientation"); screenOrientation = value; } }
		public static bool lockCursor;
	}

	public class Gyroscope
	{
		public bool enabled;
		public Quaternion attitude = Quaternion.identity;
	}

	public static class Input
	{
		private static HashSet<string> pressed = new HashSet<string>();
		private static HashSet<string> down = new HashSet<string>();
		public static Vector3 mousePosition;
		private static readonly Gyroscope gyroscope = new Gyroscope();
		public static Gyroscope gyro { get { ScriptableObject.Refuse("get_gyro"); return gyroscope; } }

		public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }

		/// <summary>The host's press: the button reads as down during the next frame.</summary>
		internal static void Press(string buttonName) { pressed.Add(buttonName); }

		internal static void BeginFrame()
		{
			down = pressed;
			pressed = new HashSet<string>();
		}

		internal static void Clear()
		{
			pressed.Clear();
			down.Clear();
			gyroscope.attitude = Quaternion.identity;
		}
	}

	public static class Random
	{
		private static System.Random generator = new System.Random();

		public static int seed { set { generator = new System.Random(value); } }

		/// <summary>Both ends included.</summary>
		public static float Range(float min, float max) { return min + (max - min) * generator.Next(0, 1000001) / 1000000f; }

		/// <summary>The maximum is excluded.</summary>
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
	}

	/// <summary>Preferences kept in a text file, one "key, tab, type:value" line each; saved on every change.</summary>
	public static class PlayerPrefs
	{
		private static string filePath = "PlayerPrefs.txt";
		private static Dictionary<string, string> values;

		public static string FilePath
		{
			get { return filePath; }
			set { filePath = value; values = null; }
		}

		private static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(filePath))
				{
					foreach (string line in File.ReadAllLines(filePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				}
				return values;
			}
		}

		private static void Set(string key, string typed)
		{
			Values[key] = typed;
			Save();
		}

		private static string Get(string key, string type)
		{
			string typed;
			return Values.TryGetValue(key, out typed) && typed.StartsWith(type + ":") ? typed.Substring(type.Length + 1) : null;
		}

		private static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values) lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(filePath, lines);
		}

		public static void SetInt(string key, int value) { Set(key, "i:" + value); }
		public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s:" + value); }

		public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, "i"); return v == null ? defaultValue : int.Parse(v); }
		public static float GetFloat(string key, float defaultValue = 0f) { string v = Get(key, "f"); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, "s") ?? defaultValue; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key)) Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>Loads text assets from the Resources folder beside the program (src/Resources, copied by the build).</summary>
	public static class Resources
	{
		/// <summary>
		/// Only text is loaded: the first file named after the path with any extension comes back
		/// as a TextAsset whatever its kind, unlike Unity, which returns the asset in its own type;
		/// a missing folder or file gives null, as in Unity.
		/// </summary>
		public static Object Load(string path)
		{
			string folder = Path.Combine(System.AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			if (!Directory.Exists(folder)) return null;
			foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
			{
				return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			return null;
		}

		/// <summary>
		/// Does nothing in this stub, unlike Unity, which unloads the assets that nothing
		/// references any more.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class Debug
	{
		/// <summary>Every line logged since the host last cleared it.</summary>
		public static readonly List<string> History = new List<string>();

		public static void Log(object message)
		{
			History.Add(message.ToString());
			System.Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			History.Add("Error: " + message);
			System.Console.WriteLine("Error: " + message);
		}
	}

	/// <summary>Immediate-mode controls; the host's click is taken by the first control drawn under it.</summary>
	public static class GUI
	{
		internal static Vector2? click;

		private static bool Clicked(Rect position)
		{
			if (click == null || !position.Contains(click.Value)) return false;
			click = null;
			return true;
		}

		/// <summary>
		/// Draws nothing and ignores text; it is true only when the host's pending click lies
		/// inside position, while Unity draws the button.
		/// </summary>
		public static bool Button(Rect position, string text) { return Clicked(position); }

		public static bool Toggle(Rect position, bool value, string text) { return Clicked(position) ? !value : value; }
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor;
		public static FogMode fogMode;
		public static float fogDensity;
		public static float fogStartDistance;
		public static float fogEndDistance;
		public static Color ambientLight;
		public static Material skybox;
		public static float haloStrength;
		public static float flareStrength;
	}

	public class Material : Object
	{
		public Color color = Color.white;

		public Material(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		private Material[] instances;

		/// <summary>This renderer's own copies, named "&lt;name&gt; (Instance)" as Unity names them.</summary>
		public Material[] materials
		{
			get
			{
				if (instances == null)
				{
					instances = new Material[sharedMaterials.Length];
					for (int i = 0; i < instances.Length; i++)
					{
						instances[i] = new Material(sharedMaterials[i].name + " (Instance)") { color = sharedMaterials[i].color };
					}
				}
				return instances;
			}
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Only logs the object's name, since nothing plays in this stub; Unity stops the clip that
		/// is playing.
		/// </summary>
		public void Stop()
		{
			Debug.Log("Stops " + gameObject.name);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;

		/// <summary>
		/// Colliders other than boxes and spheres are never hit or overlapped in this stub, unlike
		/// Unity.
		/// </summary>
		internal virtual bool Raycast(Ray ray, out float distance) { distance = 0; return false; }

		internal virtual bool Overlaps(Vector3 point, float radius) { return false; }
	}

	/// <summary>A box in its object's space, scaled and turned with it.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override bool Raycast(Ray ray, out float distance)
		{
			distance = 0;
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] os = { o.x - center.x, o.y - center.y, o.z - center.z }, ds = { d.x, d.y, d.z }, half = { size.x / 2, size.y / 2, size.z / 2 };
			for (int i = 0; i < 3; i++)
			{
				if (System.Math.Abs(ds[i]) < 1e-9f)
				{
					if (System.Math.Abs(os[i]) > half[i]) return false;
					continue;
				}
				float t1 = (-half[i] - os[i]) / ds[i], t2 = (half[i] - os[i]) / ds[i];
				near = System.Math.Max(near, System.Math.Min(t1, t2));
				far = System.Math.Min(far, System.Math.Max(t1, t2));
			}
			if (near > far || far < 0) return false;
			// A ray that starts inside the box hits at distance 0 here, whereas Unity's raycasts
			// do not detect a collider that contains the ray's origin.
			distance = near < 0 ? 0 : near;
			return true;
		}

		internal override bool Overlaps(Vector3 point, float radius)
		{
			Vector3 p = transform.InverseTransformPoint(point) - center;
			Vector3 closest = new Vector3(Clamp(p.x, size.x / 2), Clamp(p.y, size.y / 2), Clamp(p.z, size.z / 2));
			return Vector3.Distance(transform.TransformPoint(closest + center), point) <= radius;
		}

		private static float Clamp(float v, float half) { return v < -half ? -half : (v > half ? half : v); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		private float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * System.Math.Max(s.x, System.Math.Max(s.y, s.z)); } }

		internal override bool Raycast(Ray ray, out float distance)
		{
			Vector3 m = ray.origin - transform.TransformPoint(center);
			float b = Vector3.Dot(m, ray.direction), c = Vector3.Dot(m, m) - WorldRadius * WorldRadius;
			float disc = b * b - c;
			distance = disc < 0 ? 0 : -b - (float)System.Math.Sqrt(disc);
			// As with boxes, an origin inside the sphere gives a hit at distance 0, which Unity
			// does not report.
			if (distance < 0) distance = 0;
			return disc >= 0 && -b + System.Math.Sqrt(disc) >= 0;
		}

		internal override bool Overlaps(Vector3 point, float radius)
		{
			return Vector3.Distance(transform.TransformPoint(center), point) <= radius + WorldRadius;
		}
	}

	public static class Physics
	{
		private static IEnumerable<Collider> Colliders()
		{
			foreach (GameObject go in Runtime.objects)
			{
				if (!go || !go.activeInHierarchy) continue;
				foreach (Component c in go.components) if (c is Collider && ((Collider)c).enabled) yield return (Collider)c;
			}
		}

		/// <summary>The nearest hit along the ray; layer 2 (Ignore Raycast) is passed over, as Unity's default mask does.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			bool found = false;
			foreach (Collider c in Colliders())
			{
				float d;
				if (c.gameObject.layer != 2 && c.Raycast(ray, out d) && d <= distance && (!found || d < hit.distance))
				{
					found = true;
					hit.distance = d;
					hit.point = ray.origin + ray.direction * d;
					hit.collider = c;
				}
			}
			return found;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders()) if (c.Overlaps(position, radius)) found.Add(c);
			return found.ToArray();
		}
	}

	/// <summary>A perspective camera looking along its forward axis, on the screen's aspect.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 1f;
		public float depth;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Runtime.objects)
				{
					Camera cam = go.tag == "MainCamera" && go.activeInHierarchy ? go.GetComponent<Camera>() : null;
					if (cam != null && cam.enabled) return cam;
				}
				return null;
			}
		}

		private float TanHalf { get { return (float)System.Math.Tan(fieldOfView * System.Math.PI / 360.0); } }
		private float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 local = new Vector3((2 * position.x - 1) * TanHalf * Aspect, (2 * position.y - 1) * TanHalf, 1);
			return new Ray(transform.position, transform.rotation * local);
		}

		/// <summary>
		/// Maps onto the whole screen and ignores rect, unlike Unity, which maps into the camera's
		/// viewport rect.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float x = (local.x / local.z / (TanHalf * Aspect) + 1) / 2 * Screen.width;
			float y = (local.y / local.z / TanHalf + 1) / 2 * Screen.height;
			return new Vector3(x, y, local.z);
		}
	}

	/// <summary>Plain stand-in for an animation: when enabled it plays its clip and, after the clip's length in
	/// scaled time, sends its end event to its object, as the clip's animation event would.</summary>
	public class Animation : MonoBehaviour
	{
		public float length = 1f;
		public string endEvent;

		private void OnEnable()
		{
			Invoke("Ended", length);
		}

		private void Ended()
		{
			if (endEvent != null) gameObject.SendMessage(endEvent);
		}
	}
}

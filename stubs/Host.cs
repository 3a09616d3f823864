// The host (not Unity): stands in for the Unity player, the device and NGUI's event dispatch. It loads a scene, runs
// frames, and performs the user's actions; Run reads them as typed commands, one a line (see the README).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Host
{
	static Host()
	{
		StandInScenes.Register();
	}

	/// <summary>Ends everything that runs, kept objects too, and builds the scene.</summary>
	public static void Start(string scene)
	{
		Runtime.Reset();
		Debug.History.Clear();
		Runtime.LoadNow(scene);
	}

	public static void Wait(float seconds)
	{
		for (int i = 0; i < (int)System.Math.Round(seconds * 30); i++) Runtime.Frame();
	}

	/// <summary>OnClick to the active object, only where its collider is enabled.</summary>
	public static bool Tap(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null || go.collider == null || !go.collider.enabled)
		{
			System.Console.WriteLine("Nothing to tap: " + name);
			return false;
		}
		UICamera.lastHit = new RaycastHit { collider = go.collider, point = go.transform.position };
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return true;
	}

	private static T Widget<T>(string name) where T : Component
	{
		GameObject go = GameObject.Find(name);
		T widget = go == null ? null : go.GetComponent<T>();
		if (widget == null) System.Console.WriteLine("No " + typeof(T).Name + " named " + name);
		return widget;
	}

	public static void Type(string name, string text)
	{
		UIInput input = Widget<UIInput>(name);
		if (input != null) input.Submit(text);
	}

	public static void Select(string name, string value)
	{
		UIPopupList popup = Widget<UIPopupList>(name);
		if (popup != null && popup.items.Contains(value)) popup.selection = value;
	}

	public static void Check(string name, bool on)
	{
		UICheckbox checkbox = Widget<UICheckbox>(name);
		if (checkbox != null) checkbox.isChecked = on;
	}

	/// <summary>Presses the object, drags it, and lets it go over the target.</summary>
	public static void Drag(string name, string target)
	{
		GameObject item = GameObject.Find(name), over = GameObject.Find(target);
		if (item == null || over == null || over.collider == null)
		{
			System.Console.WriteLine("Cannot drag " + name + " to " + target);
			return;
		}
		UICamera.currentTouchID = -1;
		item.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		item.SendMessage("OnDrag", new Vector2(0, 0), SendMessageOptions.DontRequireReceiver);
		item.SendMessage("OnDrag", new Vector2(10, 10), SendMessageOptions.DontRequireReceiver);
		UICamera.lastHit = new RaycastHit { collider = over.collider, point = over.transform.position };
		item.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>The device's attitude: X degrees about the horizontal axis (down), Y about the vertical (right).</summary>
	public static void Tilt(float x, float y)
	{
		Input.gyro.attitude = Quaternion.Euler(x, y, 0);
	}

	public static void Press(string button)
	{
		Input.Press(button);
	}

	/// <summary>A click at screen point (x, y), top left at 0 0, taken by the next OnGUI.</summary>
	public static void Click(float x, float y)
	{
		GUI.click = new Vector2(x, y);
	}

	/// <summary>The active labels' and inputs' texts and sprites' names.</summary>
	public static List<string> Screen()
	{
		List<string> lines = new List<string>();
		foreach (GameObject go in Runtime.objects)
		{
			if (!go || !go.activeInHierarchy) continue;
			UILabel label = go.GetComponent<UILabel>();
			UISprite sprite = go.GetComponent<UISprite>();
			UIInput input = go.GetComponent<UIInput>();
			if (label != null) lines.Add(go.name + ": " + label.text.Replace("\n", " "));
			if (input != null) lines.Add(go.name + ": " + input.text);
			if (sprite != null) lines.Add(go.name + " [" + sprite.spriteName + "]");
		}
		return lines;
	}

	/// <summary>Reads commands until the input ends: wait S, tap NAME, type NAME TEXT, select NAME VALUE,
	/// check NAME on|off, drag NAME TARGET, tilt X Y, press BUTTON, click X Y, screen.</summary>
	public static void Run(TextReader input)
	{
		string line;
		while ((line = input.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new char[] { ' ' }, 3);
			if (words[0].Length == 0 || words[0].StartsWith("#")) continue;
			try { Command(words); }
			catch (System.IndexOutOfRangeException) { System.Console.WriteLine("Missing argument: " + line); }
			catch (System.FormatException) { System.Console.WriteLine("Not a number: " + line); }
		}
	}

	private static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	private static void Command(string[] words)
	{
		switch (words[0])
		{
			case "wait": Wait(Number(words[1])); break;
			case "tap": Tap(words[1]); break;
			case "type": Type(words[1], words.Length > 2 ? words[2] : string.Empty); break;
			case "select": Select(words[1], words[2]); break;
			case "check": Check(words[1], words[2] == "on"); break;
			case "drag": Drag(words[1], words[2]); break;
			case "tilt": Tilt(Number(words[1]), Number(words[2].Split(' ')[0])); break;
			case "press": Press(words[1]); break;
			case "click": Click(Number(words[1]), Number(words[2].Split(' ')[0])); break;
			case "screen":
				System.Console.WriteLine("-- screen: " + Application.loadedLevelName);
				foreach (string text in Screen()) System.Console.WriteLine("   " + text);
				break;
			default: System.Console.WriteLine("Unknown command: " + words[0]); break;
		}
	}
}

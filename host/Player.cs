// The start: loads Title and runs frames (60 per second of game time) from typed commands, the
// Unity player's part and no more. Settings: PERSISTENT_DATA_PATH (default ./save) and URL_MAP
// ("from=to" URL prefixes, ';'-separated, to point fetches at this machine); LANG picks the
// system language (ja Japanese, zh Chinese, else English).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Turns each typed command into engine calls followed by frames; every answer goes out through
/// Debug.Log.
/// </summary>
public static class Player
{
	/// <summary>
	/// Must equal Scenes.UILayer: Tap projects objects on this layer through the UICamera instead
	/// of Camera.main.
	/// </summary>
	const int UILayer = 5;

	public static void Main()
	{
		string lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
		// Only the prefix is tested, so "ja_JP.UTF-8" gives Japanese, and an unset LANG, read as
		// empty, gives English.
		SystemLanguage language = lang.StartsWith("ja") ? SystemLanguage.Japanese : lang.StartsWith("zh") ? SystemLanguage.Chinese : SystemLanguage.English;
		foreach (string pair in (Environment.GetEnvironmentVariable("URL_MAP") ?? string.Empty).Split(';', StringSplitOptions.RemoveEmptyEntries))
		{
			// Splitting at the first '=' only keeps later '=' in the target, so "a=b=c" maps "a"
			// to "b=c"; a repeated prefix keeps its last target.
			string[] parts = pair.Split('=', 2);
			Engine.urlMap[parts[0]] = parts[1];
		}
		Boot(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "save"), language);
		string line;
		while (!Engine.quitting && (line = Console.ReadLine()) != null) Run(line);
		if (!Engine.quitting) Application.Quit();
	}

	public static void Boot(string dataPath, SystemLanguage language)
	{
		Engine.Start(dataPath, language);
		Engine.sceneBuilder = Scenes.Build;
		Engine.LoadScene("Title");
		Frames(10);
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n && !Engine.quitting; i++) Engine.Frame();
	}

	static void Say(string line) { Debug.Log(line); }

	public static void Run(string line)
	{
		// Words split on runs of spaces; an empty line or one starting with # does nothing.
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		// rest is everything after the command word with its inner spaces kept, so "tap UI Root"
		// targets the object named "UI Root".
		string rest = line.Trim().Substring(words[0].Length).Trim();
		switch (words[0])
		{
		case "wait":
			// Seconds become frames rounded to the nearest: "wait 1.5" runs 90 frames; the
			// invariant culture keeps '.' as the decimal point whatever the locale.
			Frames((int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60));
			break;
		case "tap":
			Tap(rest);
			break;
		case "drag":
			Drag(Float(words[1]), Float(words[2]), Float(words[3]));
			break;
		case "key":
			Engine.ReleaseKey();
			Frames(1);
			break;
		case "send":
			GameObject target = GameObject.Find(words[1]);
			if (target == null) { Say("no object " + words[1]); break; }
			// A fourth word is passed as an int argument, as in "send Name Method 3"; with three
			// words the message goes without one.
			if (words.Length > 3) target.SendMessage(words[2], int.Parse(words[3]));
			else target.SendMessage(words[2]);
			Frames(1);
			break;
		case "gui":
			Engine.ClickGui(rest);
			Frames(1);
			// The click is tried first; the warning only reports that no button's full caption, or
			// first caption line, equals rest.
			if (!Engine.GuiButtons.Any(b => b == rest || b.Split('\n')[0] == rest)) Say("no button " + rest);
			break;
		case "pause":
			Engine.Pause(true);
			break;
		case "resume":
			Engine.Pause(false);
			Frames(1);
			break;
		case "look":
			Look();
			break;
		case "show":
			Show(rest);
			break;
		case "scene":
			Engine.LoadScene(rest);
			Frames(1);
			break;
		case "quit":
			Application.Quit();
			break;
		default:
			Say("unknown command " + words[0]);
			break;
		}
	}

	static float Float(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static Camera UICamera { get { GameObject go = GameObject.Find("UICamera"); return go == null ? null : go.GetComponent<Camera>(); } }

	// Presses and releases over the object's screen point; the game's own raycasts decide what is
	// hit. On a UI object NGUI's OnClick follows, as its UICamera sends it.
	static void Tap(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) { Say("no object " + name); return; }
		// Objects on the UI layer are projected through the UICamera, all others through
		// Camera.main.
		Camera cam = go.layer == UILayer ? UICamera : Camera.main;
		Vector3 v = cam.WorldToViewportPoint(go.transform.position);
		// Viewport coordinates outside 0 to 1, or z at or behind the camera plane, mean the point
		// is off screen and nothing is pressed.
		if (v.z <= 0 || v.x < 0 || v.x > 1 || v.y < 0 || v.y > 1) { Say(name + " is not on screen"); return; }
		Vector3 point = new Vector3(v.x * Screen.width, v.y * Screen.height, 0);
		RaycastHit hit;
		GameObject clicked = Physics.Raycast(UICamera.ScreenPointToRay(point), out hit, 1000f) ? hit.collider.gameObject : null;
		Engine.SetPointer(true, point);
		Frames(1);
		Engine.SetPointer(false, point);
		Frames(1);
		// OnClick is sent only when the hit object has a component declaring an instance OnClick
		// of any visibility.
		if (clicked && clicked.components.Any(c => c.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null))
			clicked.SendMessage("OnClick");
	}

	// Presses at the screen's centre, moves by (dx, dy) pixels over s seconds and releases.
	static void Drag(float dx, float dy, float seconds)
	{
		Vector3 start = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		// One step per frame at 60 per second: 0.5 s gives n = 30 and 31 pressed frames from no
		// offset to the full one; a zero time still gives n = 1.
		int n = Math.Max(1, (int)Math.Round(seconds * 60));
		for (int i = 0; i <= n && !Engine.quitting; i++)
		{
			Engine.SetPointer(true, start + new Vector3(dx, dy, 0) * ((float)i / n));
			Engine.Frame();
		}
		Engine.SetPointer(false, start + new Vector3(dx, dy, 0));
		Frames(1);
	}

	static void Look()
	{
		foreach (GameObject go in Engine.Objects)
		{
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && label.enabled && go.activeInHierarchy && label.text != string.Empty) Say(go.name + ": " + label.text);
		}
	}

	static void Show(string name)
	{
		GameObject go = GameObject.Find(name) ?? Engine.Objects.FirstOrDefault(o => o.name == name);
		if (go == null) { Say("no object " + name); return; }
		Say(name + ": active " + go.activeInHierarchy + ", position " + go.transform.position + ", scale " + go.transform.localScale);
		UIWidget widget = go.GetComponent<UIWidget>();
		if (widget != null) Say("  colour " + widget.color + (widget is UILabel l ? ", text \"" + l.text + "\"" : string.Empty) + (widget is UISprite s ? ", sprite " + s.spriteName : string.Empty));
		AudioSource audio = go.GetComponent<AudioSource>();
		if (audio != null) Say("  audio " + (audio.clip == null ? "none" : audio.clip.name) + (audio.isPlaying ? " playing" : " stopped"));
	}
}

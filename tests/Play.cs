using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the host's commands, with PlayerPrefs in a folder of its own.
public sealed class Play : IDisposable
{
	public readonly string dir = Path.Combine(Path.GetTempPath(), "pockle-test-" + Guid.NewGuid().ToString("N"));
	readonly SystemLanguage language;

	public Play(SystemLanguage language = SystemLanguage.English)
	{
		this.language = language;
		Engine.Output = line => { };
		Engine.log.Clear();
		Engine.errors.Clear();
		Engine.urlMap.Clear();
		Player.Boot(dir, language);
	}

	// Opens Main as a returning player (or the first launch with playCount 1) at the given level.
	public static Play InMain(int level = 1, int playCount = 2, int points = 0)
	{
		Play p = new Play();
		PlayerPrefs.SetInt("KEY_PLAY_COUNT", playCount);
		PlayerPrefs.SetInt("KEY_LEVEL", level);
		PlayerPrefs.SetInt("KEY_POINT", points);
		// Today's morning and night messages count as shown, so no test depends on the hour.
		PlayerPrefs.SetInt("KEY_DAY", DateTime.Now.Day);
		PlayerPrefs.SetInt("KEY_MORNING_MESSAGE_COUNT", 1);
		PlayerPrefs.SetInt("KEY_NIGHT_MESSAGE_COUNT", 1);
		p.Do("scene Main");
		return p;
	}

	public void Do(params string[] commands)
	{
		foreach (string c in commands) Player.Run(c);
	}

	// Quits, lets the player change what is saved while away, and starts again.
	public void Restart(Action away = null)
	{
		Application.Quit();
		if (away != null) { away(); PlayerPrefs.Save(); }
		Player.Boot(dir, language);
	}

	// Any live scene object, shown or not, by name or by a path from a named object.
	public GameObject Find(string path)
	{
		string[] parts = path.Split('/', 2);
		foreach (GameObject go in Engine.Objects.Where(o => o.name == parts[0]))
		{
			Transform t = parts.Length == 1 ? go.transform : go.transform.Find(parts[1]);
			if (t != null) return t.gameObject;
		}
		return null;
	}
	public T Get<T>(string name) where T : class { return Find(name).GetComponent<T>(); }
	public T Common<T>() where T : class { return Get<T>("Common"); }
	public string Text(string name) { return Get<UILabel>(name).text; }
	public bool Logged(string part) { return Engine.log.Any(l => l.Contains(part)); }

	public void Dispose()
	{
		string errors = string.Join("\n", Engine.errors);
		Engine.errors.Clear();
		try { Directory.Delete(dir, true); } catch (IOException) { }
		Assert.True(errors.Length == 0, errors);
	}
}

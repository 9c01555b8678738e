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
	public static Play Main(int level = 1, int playCount = 2, int points = 0)
	{
		Play p = new Play();
		PlayerPrefs.SetInt("KEY_PLAY_COUNT", playCount);
		PlayerPrefs.SetInt("KEY_LEVEL", level);
		PlayerPrefs.SetInt("KEY_POINT", points);
		p.Do("scene Main");
		return p;
	}

	public void Do(params string[] commands)
	{
		foreach (string c in commands) Player.Run(c);
	}

	public void Restart()
	{
		Application.Quit();
		Player.Boot(dir, language);
	}

	public GameObject Find(string name) { return GameObject.Find(name); }
	public T Get<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }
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

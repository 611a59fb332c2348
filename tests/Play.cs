using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test as the example starts the game, and plays it as a player would.</summary>
public abstract class Play : IDisposable
{
	protected Play()
	{
		Host.Reset();
		Host.SetBuildList(Scenes.BuildList);
		menuGUI_Control.isEarnCount = 0;
		Scenes.Phone = false;
	}

	/// <summary>Loads a scene of the build list and runs it long enough to draw its screen.</summary>
	protected static void Start(int scene)
	{
		Do("load " + scene);
		Wait(0.1f);
	}

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands) Program.Run(Program.Words(command));
	}

	protected static void Wait(float seconds) => Host.Run(seconds);

	/// <summary>Clicks the middle of the button drawn with that style in the last GUI pass.</summary>
	protected static void Tap(string style)
	{
		Host.Drawn button = Host.Screen.First(d => d.kind.EndsWith("button") && d.style == style);
		Do($"click {button.rect.x + button.rect.width / 2} {button.rect.y + button.rect.height / 2}");
	}

	/// <summary>Whether the last GUI pass drew something with that texture, text or style.</summary>
	protected static bool Shows(string what) => Host.Screen.Any(d => d.text == what || d.style == what);
	protected static string Label(string style) => Host.Screen.First(d => d.kind == "label" && d.style == style).text;
	protected static GameObject Obj(string name) => Host.FindAny(name);
	protected static T Part<T>(string name) where T : Component => Obj(name).GetComponent<T>();
	protected static int Pref(string key) => PlayerPrefs.GetInt(key);
	protected static int Count(string logged) => Host.Log.Count(l => l.Contains(logged));

	/// <summary>Runs frames until the condition holds, failing after the given seconds.</summary>
	protected static void Until(Func<bool> condition, float seconds)
	{
		for (int i = 0; !condition(); i++)
		{
			Assert.True(i < seconds * 60, "timed out");
			Host.Step();
		}
	}

	/// <summary>No job's path may throw or send a message that nothing receives.</summary>
	public void Dispose() => Assert.DoesNotContain(Host.Log, l => l.StartsWith("[exception]") || l.StartsWith("[error]"));
}

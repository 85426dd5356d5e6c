// Starts the game from its first scene, as the start does, each test in a data folder of its own.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	public static StringWriter Log;

	public static Session Boot(bool online = true, string dataDir = null)
	{
		Environment.SetEnvironmentVariable("RUNNER_DATA_DIR", dataDir ?? Path.Combine(Path.GetTempPath(), "runner-tests", Guid.NewGuid().ToString("N")));
		Environment.SetEnvironmentVariable("WELDEREX_OFFLINE", online ? null : "1");
		Welderex.Billing.SetPayingForTest(false);
		Host.Reset();
		Log = new StringWriter();
		Host.log = Log;
		UnityEngine.Random.seed = 7;
		return new Session();
	}

	/// <summary>Boots, plays the intro and waits on the menu of "test".</summary>
	public static Session Menu(bool tutorialDone = false, string dataDir = null)
	{
		Session s = Boot(true, dataDir);
		if (tutorialDone) PlayerPrefs.SetInt("tutorial899", 1);
		Assert.True(s.RunUntil("test", 15));
		s.Do("wait 1.5");
		return s;
	}

	/// <summary>From the menu into a run, with the given upgrade levels saved before the start.</summary>
	public static Session Run(params (string key, int level)[] levels)
	{
		Session s = Boot();
		PlayerPrefs.SetInt("tutorial899", 1);
		foreach (var l in levels) PlayerPrefs.SetInt(l.key, l.level);
		Assert.True(s.RunUntil("test", 15));
		s.Do("wait 1.5");
		s.Do("click PlayButtonMainMenu");
		return s;
	}

	public static T Get<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }
	public static GameState State { get { return Get<GameState>("GameManager"); } }
	public static ScoreManager Score { get { return Get<ScoreManager>("GameManager"); } }
	public static PlayerScript Player { get { return Get<PlayerScript>("PlayerGB"); } }
	public static bool Shown(string name) { return GameObject.Find(name) != null; }
	public static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

	public static void NoErrors() { Assert.True(Host.errors.Count == 0, string.Join("\n", Host.errors.Select(e => e.ToString()))); }
}

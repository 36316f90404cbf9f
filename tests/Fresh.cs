using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A new run for each test: a fresh engine, empty saved preferences and new singletons.</summary>
static class Fresh
{
	public static string PrefsFile;

	public static void Run()
	{
		Engine.Reset();
		PrefsFile = Path.Combine(Path.GetTempPath(), "game-tests-prefs-" + System.Guid.NewGuid().ToString("N") + ".txt");
		System.Environment.SetEnvironmentVariable("GAME_PREFS", PrefsFile);
		System.Environment.SetEnvironmentVariable("GAME_SERVER", null);
		PlayerPrefs.Reload();
		StatsManager.instance = null;
		AchievementManager.instance = null;
		OptionManager.instance = null;
		GameManager.instance = null;
		GameManager.score = 0; GameManager.gold = 0; GameManager.currentLevel = 0; GameManager.lives = 3;
		GameManager.shipType = 1; GameManager.multiplier = 1; GameManager.difficulty = 1; GameManager.scoreneeded = 2000;
		GameManager.playTime = 0; GameManager.firstTime = true;
		typeof(mainMenuScript).GetField("firstTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, true);
		scriptPlayerUpgrades.Reset();
	}

	/// <summary>A fresh run of the program up to its first command; the screen print goes to Screen.</summary>
	public static System.IO.StringWriter Screen;
	public static void Boot()
	{
		Run();
		Screen = new System.IO.StringWriter();
		Engine.Out = Screen;
		Program.Boot();
	}

	/// <summary>Carries out input commands, one a line, and returns what the screen printed meanwhile.</summary>
	public static string Do(string commands)
	{
		Screen.GetStringBuilder().Clear();
		foreach (var line in commands.Split('\n')) Input.Execute(line);
		return Screen.ToString();
	}

	public static T OnCamera<T>() => GameObject.FindGameObjectWithTag("MainCamera").GetComponent<T>();

	/// <summary>What a new run of the program reads back: the saved file, new singletons.</summary>
	public static void NextRun()
	{
		PlayerPrefs.Reload();
		StatsManager.instance = null;
		AchievementManager.instance = null;
		OptionManager.instance = null;
	}
}

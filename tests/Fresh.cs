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
		UnityEngine.Random.InitState(7);
		PrefsFile = Path.Combine(Path.GetTempPath(), "game-tests-prefs-" + System.Guid.NewGuid().ToString("N") + ".txt");
		System.Environment.SetEnvironmentVariable("GAME_PREFS", PrefsFile);
		System.Environment.SetEnvironmentVariable("GAME_SERVER", null);
		NextRun();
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

	static string F(float f) => f.ToString(System.Globalization.CultureInfo.InvariantCulture);

	/// <summary>Plays for the given seconds of game time: aims at the nearest enemy and fires, flies to crystals.</summary>
	public static void Fight(int seconds)
	{
		for (int i = 0; i < seconds * 6; i++)
		{
			var gm = GameManager.getInstance();
			if (Engine.SceneName != "sceneGame" || gm == null || gm.state != "game") { Do("wait 10"); continue; }
			var e = gm.enemyManager.getNearestEnemy() ?? GameObject.FindGameObjectWithTag("boss")?.transform;
			var d = e ? (e.position - gm.player.position).normalized : Vector3.forward;
			// Crystals are flown to; else the ship circles slowly.
			var crystal = System.Array.Find(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name.StartsWith("pickup_gold"));
			var m = crystal ? (crystal.transform.position - gm.player.position).normalized : new Vector3(Mathf.Sin(i * 0.05f) * 0.3f, 0, Mathf.Cos(i * 0.05f) * 0.3f);
			Do($"pad RightStickX {F(d.x)}\npad RightStickY {F(d.z)}\npad LeftStickX {F(m.x)}\npad LeftStickY {F(m.z)}\nwait 10");
		}
		Do("pad RightStickX 0\npad RightStickY 0\npad LeftStickX 0\npad LeftStickY 0");
	}

	/// <summary>Loads sceneGame for a run of that difficulty and ship, at that level, and runs its first frame.</summary>
	public static void Game(int difficulty, int ship, int level = 0)
	{
		GameManager.difficulty = difficulty; GameManager.shipType = ship; GameManager.currentLevel = level;
		Engine.LoadScene("sceneGame");
		Do("wait 1");
	}

	/// <summary>Kills the enemies that are left, as the game's own killAllEnemies does; split enemies leave children, so it takes a few rounds.</summary>
	public static void KillAll()
	{
		var enemies = GameManager.getInstance().enemyManager;
		for (int i = 0; i < 5 && enemies.GetEnemiesLeft() > 0; i++) { enemies.killAllEnemies(); Do("wait 2"); }
	}

	/// <summary>Fights until the level's events are done, kills what is left and waits for the results window.</summary>
	public static void FinishLevel()
	{
		for (int i = 0; i < 300 && !GameManager.getInstance().levelManager.bLevelEndReached; i++) Fight(1);
		KillAll();
		Do("wait 480");
	}

	/// <summary>Starts the server stand-in on a free loopback port, with its files in a new folder; returns its address.</summary>
	public static string StartServer(out string folder)
	{
		var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		probe.Start();
		int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-server-" + System.Guid.NewGuid().ToString("N"))).FullName;
		GameServer.Server.Start(port, folder);
		return "http://127.0.0.1:" + port;
	}

	/// <summary>What a new run of the program reads back: the saved file, new singletons.</summary>
	public static void NextRun()
	{
		PlayerPrefs.Reload();
		StatsManager.instance = null;
		AchievementManager.instance = null;
		OptionManager.instance = null;
	}
}

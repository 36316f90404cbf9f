using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 10 and 11: every enemy type of the level files and the four bosses in a real run.</summary>
public class EnemyTests
{
	static GameManager Gm => GameManager.getInstance();

	static System.IO.StringWriter CaptureErrors()
	{
		var err = new System.IO.StringWriter();
		System.Console.SetError(err);
		return err;
	}

	/// <summary>The first spawn event of each enemy type in the loaded level file.</summary>
	static System.Collections.Generic.Dictionary<int, LevelEvent> SpawnEvents() =>
		Gm.levelManager.levelList.Cast<Level>().SelectMany(l => l.events.Cast<LevelEvent>()).Where(e => e.type == "spawn")
			.GroupBy(e => e.enemyParams.enemyID).ToDictionary(g => g.Key, g => g.First());

	[Fact]
	public void EveryEnemyTypeOfTheLevelFilesSpawnsMovesAndDiesForScore()
	{
		var err = CaptureErrors();
		Fresh.Boot();
		Fresh.Game(2, 1);
		Fresh.Do("wait 150");
		// A ship that does not die stays where it is put, away from the enemies' paths.
		var player = Gm.player.GetComponent<scriptPlayer>();
		player.shipHealth = player.shipMaxHealth = 1e6f;
		var events = SpawnEvents();
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 24, 25, 26, 28, 29, 30 }, events.Keys.OrderBy(k => k));
		foreach (var (id, e) in events)
		{
			int score = 0;
			Gm.player.position = new Vector3(0, 0, -20);
			Gm.enemyManager.SpawnEnemy(e.enemyType, e.enemyParams, e, 0);
			var enemy = (Transform)Gm.enemyManager.enemies[Gm.enemyManager.enemies.length - 1];
			Fresh.Do("wait 120");
			var start = enemy.position;
			Fresh.Do("wait 60");
			// The mine (24) and the worm spawner (30) stay put; type 18 grows out of its hole before it moves.
			Assert.True(!enemy || enemy.position != start || id == 24 || id == 30 || id == 18, $"enemy type {id} does not move");
			bool killed = false;
			for (int i = 0; i < 20 && enemy && !killed; i++)
			{
				var script = enemy.GetComponent<scriptEnemy>();
				score = GameManager.score;
				script.Damage(1000, null);
				killed = script.health <= 0;
				Fresh.Do("wait 15");
			}
			Assert.True(killed, $"enemy type {id} does not die");
			Assert.False(enemy);
			Assert.True(GameManager.score > score, $"enemy type {id} gives no score");
		}
		Assert.DoesNotContain("EXCEPTION", err.ToString());
	}

	[Fact]
	public void TumblingAndSplittingEnemiesStayInReachOfAimedFire()
	{
		Fresh.Boot();
		Fresh.Game(2, 1);
		GameManager.lives = 99;
		var events = SpawnEvents();
		foreach (int id in new[] { 10, 13, 15, 19 }) Gm.enemyManager.SpawnEnemy(events[id].enemyType, events[id].enemyParams, events[id], 0);
		Fresh.Fight(240);
		Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("enemy"), g => g.name is "enemy11(Clone)" or "enemy14(Clone)" or "enemy16(Clone)" or "enemy20(Clone)");
	}

	static int minions;

	static void Wait()
	{
		Fresh.Do("wait 30");
		minions = System.Math.Max(minions, GameObject.FindGameObjectsWithTag("enemy").Length);
	}

	static void WaitForPhase(dynamic boss, int phase)
	{
		for (int i = 0; i < 120 && boss.phase < phase; i++) Wait();
		Assert.Equal(phase, (int)boss.phase);
	}

	[Theory]
	[InlineData(9, "Emerald Hawk", 0.66f, 0.30f)]
	[InlineData(19, "Forgy McForgeface", 0.66f, 0.36f)]
	[InlineData(29, "Frost Fist", 0.8f, 0.35f)]
	[InlineData(39, "Portalpede", 0.8f, 0.3f)]
	public void EachBossAppearsChangesPhaseAtItsThresholdsAndDies(int level, string name, float first, float second)
	{
		var err = CaptureErrors();
		minions = 0;
		Fresh.Boot();
		OuyaSDK.GiveReceiptForTest("bh_fullgame", 4.99);
		Fresh.Do("wait 2");
		Fresh.Game(2, 1, level);
		GameManager.lives = 99;
		Fresh.Do("wait 90");
		dynamic boss = GameObject.FindGameObjectWithTag("boss").GetComponent("scriptBoss" + (level / 10 + 1));
		Transform shot = level == 39 ? boss.head : boss.transform;
		WaitForPhase(boss, 1);
		string screen = Fresh.Do("show");
		Assert.Contains("[bossName] " + name, screen);
		Assert.True(Camera.main.GetComponent<scriptCamera>().health.GetComponent<Renderer>().enabled);
		Assert.Contains("BOSS INCOMING", screen);

		float max = boss.maxHealth;
		boss.Damage(max * (1 - first) - 1, shot);
		Fresh.Do("wait 60");
		Assert.Equal(1, (int)boss.phase);
		boss.Damage(2, shot);
		WaitForPhase(boss, 2);
		WaitForPhase(boss, 3);
		boss.Damage(boss.health - max * second + 1, shot);
		WaitForPhase(boss, 4);

		int score = GameManager.score;
		for (int i = 0; i < 240 && (bool)(Object)boss; i++)
		{
			if (boss.phase != 2 && boss.phase != 4 || level != 19) boss.Damage(max, shot);
			Wait();
		}
		Assert.True(minions > 0, "the boss spawned no minions");
		Assert.False((bool)(Object)boss);
		Assert.True(GameManager.score > score);
		Assert.True(GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name.StartsWith("pickup_")) >= 30);
		Assert.False(Camera.main.GetComponent<scriptCamera>().health.GetComponent<Renderer>().enabled);
		Fresh.KillAll();
		Fresh.Do("wait 2");
		Assert.Equal("complete", Gm.state);
		Assert.DoesNotContain("EXCEPTION", err.ToString());
	}
}

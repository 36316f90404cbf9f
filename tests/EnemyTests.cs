/*
 * Spawns enemies from the spawn events of the loaded level files through the enemy manager, lets
 * frames pass with Fresh.Do waits, and checks movement, shots, death, score and boss phases on the
 * live objects. Boss and move scripts are reached through dynamic to read their fields. A
 * destroyed Unity object is detected through its bool conversion. Console errors go to a
 * StringWriter so that a test can fail on any logged EXCEPTION. The static minions counter is
 * shared between Wait and the boss test and is reset at the start of each boss case.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 10 and 11: every enemy type of the level files and the four bosses in a real run.</summary>
public class EnemyTests
{
	static GameManager Gm => GameManager.getInstance();

	/// <summary>
	/// The error writer is replaced and not restored, so everything written to the console's error
	/// stream afterwards lands in this writer.
	/// </summary>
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
			// The newest enemy is the last entry of the manager's list, so it is read right after
			// SpawnEnemy, before anything else can spawn.
			var enemy = (Transform)Gm.enemyManager.enemies[Gm.enemyManager.enemies.length - 1];
			Fresh.Do("wait 120");
			var start = enemy.position;
			Fresh.Do("wait 60");
			// The mine (24) and the worm spawner (30) stay put; type 18 grows out of its hole before it moves.
			Assert.True(!enemy || enemy.position != start || id == 24 || id == 30 || id == 18, $"enemy type {id} does not move");
			bool killed = false;
			// Up to 20 hits of 1000 damage, 15 frames apart, cover enemies that a single hit does
			// not bring to 0 health. The score is read before each hit, so only the killing hit's
			// score is compared.
			for (int i = 0; i < 20 && enemy && !killed; i++)
			{
				var script = enemy.GetComponent<scriptEnemy>();
				score = GameManager.score;
				script.Damage(1000, null);
				killed = script.health <= 0;
				Fresh.Do("wait 15");
			}
			Assert.True(killed, $"enemy type {id} does not die");
			// After the waits the transform itself must be gone, not only the health at 0.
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
		// Enemy ids count from 0, while prefab and move script names count from 1, so id 10 is
		// enemy11(Clone) and id 19 is scriptMoveEnemy20.
		Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("enemy"), g => g.name is "enemy11(Clone)" or "enemy14(Clone)" or "enemy16(Clone)" or "enemy20(Clone)");
	}

	static Transform Spawn(int id)
	{
		var e = SpawnEvents()[id];
		Gm.enemyManager.SpawnEnemy(e.enemyType, e.enemyParams, e, 0);
		return (Transform)Gm.enemyManager.enemies[Gm.enemyManager.enemies.length - 1];
	}

	static void Until(System.Func<bool> done, string what)
	{
		// Polls one frame at a time for up to 1200 frames, then checks the condition once more so
		// that a timeout fails with the given message.
		for (int i = 0; i < 1200 && !done(); i++) Fresh.Do("wait 1");
		Assert.True(done(), what);
	}

	[Fact]
	public void EnemiesMoveAlongTheirHeadingsAimTheirLaserAndKeepTheirTimers()
	{
		Fresh.Boot();
		Fresh.Game(2, 1);
		Fresh.Do("wait 150");
		var player = Gm.player.GetComponent<scriptPlayer>();
		player.shipHealth = player.shipMaxHealth = 1e6f;
		Gm.player.position = new Vector3(-10, 0, -10);

		// The slime (20) fires once per shotDelay.
		var slime = Spawn(19).GetComponent<scriptMoveEnemy20>();
		Fresh.Do("wait 150");
		var shots = new System.Collections.Generic.HashSet<GameObject>();
		for (int i = 0; i < 720; i++)
		{
			Fresh.Do("wait 1");
			// The set counts each shot object once, however many frames it lives, and only shots
			// that carry scriptEnemyShot3 are counted.
			shots.UnionWith(GameObject.FindGameObjectsWithTag("enemyshot").Where(g => g.GetComponent<scriptEnemyShot3>()));
		}
		// The bound treats the 720 frames as 12 seconds: one shot per shotDelay, plus one.
		Assert.InRange(shots.Count, 1, 12 / slime.shotDelay + 1);
		slime.GetComponent<scriptEnemy>().Die(false, null);

		// The orbiter (18) and the charger (12) move along their heading in the world, whichever way they face.
		foreach (int id in new[] { 17, 11 })
		{
			var enemy = Spawn(id);
			Fresh.Do("wait 150");
			enemy.position = Gm.player.position + new Vector3(8, 0, 8);
			Fresh.Do("wait 30");
			var from = enemy.position;
			Fresh.Do("wait 1");
			var step = enemy.position - from;
			Vector3 heading = ((dynamic)enemy.GetComponent("scriptMoveEnemy" + (id + 1))).directionV;
			// Only the horizontal part is compared. A dot product above 0.95 between the
			// normalized step and the heading keeps them within about 18 degrees of each other.
			step.y = heading.y = 0;
			Assert.True(Vector3.Dot(step.normalized, heading.normalized) > 0.95f, $"enemy type {id + 1} moves off its heading");
			enemy.GetComponent<scriptEnemy>().Die(false, null);
		}

		// The driller (14), once hurt, brings its laser point onto a player near it.
		var driller = Spawn(13);
		Fresh.Do("wait 150");
		driller.position = Gm.player.position + new Vector3(4, 0, 0);
		var hurt = driller.GetComponent<scriptEnemy>();
		hurt.health = hurt.healthMax * 0.5f;
		Until(() => driller.GetComponent<LineRenderer>().enabled, "the laser never reaches the player");
		hurt.Die(false, null);

		// The mine (25) locks on long after arming and then chases for lockTime before it blows.
		var mine = Spawn(24).GetComponent<scriptMoveEnemy25>();
		// The player stays 20 units away for 330 frames and is then moved to 4.9 units. After 5
		// more frames the mine must exist and be in phase 2.
		Gm.player.position = mine.transform.position + new Vector3(20, 0, 0);
		Fresh.Do("wait 330");
		Assert.Equal(1, mine.phase);
		Gm.player.position = mine.transform.position + new Vector3(4.9f, 0, 0);
		Fresh.Do("wait 5");
		Assert.True(mine && mine.phase == 2, "the mine blew up as it locked on");

		// The burrower (19) hides for its pause each time it retreats.
		var burrower = Spawn(18).GetComponent<scriptMoveEnemy19>();
		for (int i = 0; i < 2; i++)
		{
			Until(() => burrower.phase == 1, "the burrower does not come up");
			// Forcing phase 2 starts a retreat. 60 frames after phase 3 is reached the burrower
			// must still be in it, and this holds on both passes.
			burrower.phase = 2;
			Until(() => burrower.phase == 3, "the burrower does not retreat");
			Fresh.Do("wait 60");
			Assert.Equal(3, burrower.phase);
		}
	}

	static int minions;

	static void Wait()
	{
		Fresh.Do("wait 30");
		// Keeps the largest count of objects tagged enemy seen at any 30-frame step; the boss test
		// reads this count as proof that minions appeared.
		minions = System.Math.Max(minions, GameObject.FindGameObjectsWithTag("enemy").Length);
	}

	static void WaitForPhase(dynamic boss, int phase)
	{
		// Runs up to 120 steps of 30 frames each. Equal also fails a boss that has already gone
		// past the phase.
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
		dynamic boss = BossLevel(2, level);
		// Portalpede, at level 39, takes its damage through its head transform; the other bosses
		// take it through their own transform.
		Transform shot = level == 39 ? boss.head : boss.transform;
		string screen = Fresh.Do("show");
		Assert.Contains("[bossName] " + name, screen);
		Assert.True(Camera.main.GetComponent<scriptCamera>().health.GetComponent<Renderer>().enabled);
		Assert.Contains("BOSS INCOMING", screen);

		float max = boss.maxHealth;
		// Deals one less than the damage of the first threshold. With a maximum of 1000 and first
		// at 0.66, 339 damage leaves 661, still in phase 1, and the next 2 damage crosses the
		// threshold.
		boss.Damage(max * (1 - first) - 1, shot);
		Fresh.Do("wait 60");
		Assert.Equal(1, (int)boss.phase);
		boss.Damage(2, shot);
		WaitForPhase(boss, 2);
		WaitForPhase(boss, 3);
		// Leaves health one under second times max: with 1000 and 0.30 the boss is left at 299.
		boss.Damage(boss.health - max * second + 1, shot);
		WaitForPhase(boss, 4);

		int score = GameManager.score;
		for (int i = 0; i < 240 && (bool)(Object)boss; i++)
		{
			// && binds before ||, so only Forgy McForgeface is spared in phases 2 and 4; every
			// other boss is hit each round.
			if (boss.phase != 2 && boss.phase != 4 || level != 19) boss.Damage(max, shot);
			Wait();
		}
		Assert.True(minions > 0, "the boss spawned no minions");
		Assert.False((bool)(Object)boss);
		Assert.True(GameManager.score > score);
		// The kill must leave at least 30 pickups, found among the Untagged objects by their
		// pickup_ name.
		Assert.True(GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name.StartsWith("pickup_")) >= 30);
		Assert.False(Camera.main.GetComponent<scriptCamera>().health.GetComponent<Renderer>().enabled);
		Fresh.KillAll();
		Fresh.Do("wait 2");
		Assert.Equal("complete", Gm.state);
		Assert.DoesNotContain("EXCEPTION", err.ToString());
	}

	static dynamic BossLevel(int difficulty, int level)
	{
		Fresh.Boot();
		OuyaSDK.GiveReceiptForTest("bh_fullgame", 4.99);
		Fresh.Do("wait 2");
		Fresh.Game(difficulty, 1, level);
		GameManager.lives = 99;
		Fresh.Do("wait 90");
		// The level index divided by 10, plus 1, picks the script: level 9 gives scriptBoss1 and
		// level 39 gives scriptBoss4.
		dynamic boss = GameObject.FindGameObjectWithTag("boss").GetComponent("scriptBoss" + (level / 10 + 1));
		WaitForPhase(boss, 1);
		return boss;
	}

	[Fact]
	public void BossTwoMinionsFlyOutOfTheBossBeforeTheyRoam()
	{
		BossLevel(2, 19);
		scriptMoveEnemy27 minion = null;
		Until(() => (minion = GameObject.FindGameObjectsWithTag("enemy").Select(g => g.GetComponent<scriptMoveEnemy27>()).FirstOrDefault(m => m && m.phase == 0 && m.spawnTimer > 1.2f)) != null, "no minion is launched");
		// A minion in phase 0 with a spawnTimer over 1.2 must have left the local position -0.8,
		// 0, 0.
		Assert.NotEqual(new Vector3(-0.8f, 0, 0), minion.transform.localPosition);
	}

	/// <summary>Puts the boss in a state with its target where it stands, and runs one frame.</summary>
	static void Reach(dynamic boss, string state)
	{
		boss.state = state;
		boss.moveTarget = ((Transform)boss.transform).position;
		Fresh.Do("wait 1");
	}

	[Fact]
	public void PortalpedeFliesEveryZigzagLegAndFiresAtItsDifficultysRate()
	{
		dynamic boss = BossLevel(3, 39);
		// phase takes the values 1 and then 3. Before the second pass, head damage of a quarter of
		// the maximum health brings the boss to phase 3.
		for (int phase = 1; phase <= 3; phase += 2)
		{
			if (phase == 3)
			{
				boss.Damage(boss.maxHealth * 0.25f, boss.head);
				WaitForPhase(boss, 3);
			}
			Reach(boss, "movezigzag" + phase + "c");
			Assert.Equal("movezigzag" + phase + "d", (string)boss.state);
			// The fourth corner is the point -20, 0, -25 turned about the y axis by the boss's
			// phaseRotation.
			Vector3 corner = Quaternion.Euler(0, boss.phaseRotation, 0) * new Vector3(-20, 0, -25);
			Assert.True(Vector3.Distance(corner, boss.moveTarget) < 0.01f, "the fourth corner is skipped");
			boss.shotTimer = 5f;
			Reach(boss, "attackportal" + phase + "a");
			Assert.Equal("attackportal" + phase + "b", (string)boss.state);
			// Entering the attack state must reset the timer from 5 to 0. shotDelay must read
			// 0.018 on both passes even though it is set to 0.05 after the first, so entering the
			// state sets it again.
			Assert.Equal((0f, 0.018f), ((float)boss.shotTimer, (float)boss.shotDelay));
			boss.shotDelay = 0.05f;
		}
	}
}

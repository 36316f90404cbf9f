/*
 * Drives whole game scenes through the Fresh helpers: each test boots a fresh program, loads
 * sceneGame with a chosen difficulty, ship and level, then feeds input commands and frame waits
 * through Fresh.Do. Results are checked on GameManager's static fields, the stats and options
 * singletons, the scene name and the printed screen. Fresh.Fight and Fresh.FinishLevel play a
 * level by steering the pads toward enemies and crystals, and Fresh.KillAll clears what is left.
 * Most tests wait 150 frames after loading before touching the player. The tests share static
 * state and rely on Fresh.Run to reset it, which is why the assembly turns off parallel test runs.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 9, 13, 14, 16, 17 and 18: the game scene through the start's builders and frame loop.</summary>
public class GameTests
{
	/// <summary>
	/// Read through getInstance on every use rather than cached; a test that must look at a manager
	/// after leaving its scene keeps it in a local instead.
	/// </summary>
	static GameManager Gm => GameManager.getInstance();
	/// <summary>
	/// The scriptPlayer component on the ship's transform.
	/// </summary>
	static scriptPlayer Player => Gm.player.GetComponent<scriptPlayer>();

	[Fact]
	public void PlayALevelKillsScoreAndTheResultsWindowLeadToTheNextLevel()
	{
		Fresh.Boot();
		// The level file reads the same where the decimal separator is a comma.
		var culture = System.Globalization.CultureInfo.CurrentCulture;
		// The culture is switched only around Fresh.Game, where the level is loaded; the finally
		// restores it so later tests run under the usual culture even if loading throws.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		try { Fresh.Game(1, 1); }
		finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
		// The first event of the first level must read back as exactly 1.1 although loading ran
		// under de-DE, where a comma is the decimal separator.
		Assert.Equal(1.1f, ((LevelEvent)((Level)Gm.levelManager.levelList[0]).events[0]).spawnDelay);
		Assert.Contains("[text] LEVEL 1", Fresh.Do("show"));
		// Held mouse button 0 aims from the ship toward the pointer, wherever the ship is.
		Fresh.Do("wait 150");
		Gm.player.position = new Vector3(10, 0, 5);
		// The pointer is put 10 pixels right of and 10 pixels above the screen centre, with the
		// ship moved off centre first.
		Fresh.Do($"wait 2\nmouse {Screen.width / 2 + 10} {Screen.height / 2 + 10}\nmousedown\nwait 1");
		var input = LorraraInputManager.getInstance();
		// Rounded to three places both stick values are 0.707, about 1/√2, so the aim is a unit
		// vector at 45 degrees.
		Assert.Equal((0.707f, 0.707f), ((float)System.Math.Round(input.GetRStickX(), 3), (float)System.Math.Round(input.GetRStickY(), 3)));
		Fresh.Do("mouseup\nwait 1");
		// Forty seconds at six steps a second is 240 steps of 10 frames each, 2400 frames in all.
		Fresh.Fight(40);
		Assert.True(StatsManager.getInstance().enemiesKilled > 0);
		Assert.True(GameManager.score > 0);
		string hud = Fresh.Do("show");
		// The trailing space in the expected text stops, for example, a score of 150 from matching
		// a printed 1500.
		Assert.Contains($"[textScore] {GameManager.score} ", hud);
		Assert.Contains($"[textLives] lives {GameManager.lives} ", hud);
		Fresh.FinishLevel();
		Assert.Equal("levelend", Gm.state);
		string window = Fresh.Do("show");
		Assert.Contains("LEVEL 1 COMPlETED", window);
		Assert.Contains("[label0] COMPLETE BONUS", window);
		Assert.Contains("[value0] 500 ", window);
		// Action2 on the results window loads the next level; currentLevel is zero-based, so index
		// 1 is printed as LEVEL 2.
		Fresh.Do("tap Action2\nwait 2");
		Assert.Equal(("sceneGame", 1), (Engine.SceneName, GameManager.currentLevel));
		Assert.Contains("[text] LEVEL 2", Fresh.Do("show"));
	}

	[Fact]
	public void HyperAttackAndHyperDefenceOfEachShip()
	{
		// Indexed by ship number minus one: ships 1, 2 and 3 map to the names of their hyper
		// attack objects.
		string[] attacks = { "swarmRocket", "energyBeam", "proximityBomb" };
		for (int ship = 1; ship <= 3; ship++)
		{
			Fresh.Boot();
			// Set before Fresh.Game so the upgrade is in place when the scene is built; each pass
			// of the loop boots again, which resets it.
			scriptPlayerUpgrades.hyperAttackLevel = 1;
			Fresh.Game(1, ship);
			Fresh.Do("wait 150");
			Player.fillHypermeter();
			Assert.True(Player.hasHyperattack);
			Fresh.Do("tap RightBumper\nwait 2");
			Assert.False(Player.hasHyperattack);
			Assert.Contains(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name.StartsWith(attacks[ship - 1]));
			// Holding LeftBumper with 50 in the meter turns the hyper defence on; 120 frames after
			// release it must be off again.
			Player.addHypermeter(50);
			Fresh.Do("pad LeftBumper 1\nwait 5");
			Assert.True(Player.getHasHyperDefense());
			Fresh.Do("pad LeftBumper 0\nwait 120");
			Assert.False(Player.getHasHyperDefense());
		}
	}

	[Fact]
	public void KillsRaiseTheMultiplierAndAHitDropsOneTier()
	{
		Fresh.Boot();
		Fresh.Game(2, 1);
		Fresh.Do("wait 150");
		// Sixty kills at difficulty 2 raise the multiplier to 3, and the stats record 3 as the
		// highest; one hit then drops it to 2.
		for (int i = 0; i < 60; i++) Gm.addKill(1);
		Assert.Equal(3, GameManager.multiplier);
		Assert.Equal(3, StatsManager.getInstance().highestMultiplier);
		Player.TakeDamage(1);
		Assert.Equal(2, GameManager.multiplier);
	}

	[Fact]
	public void DeathRespawnsThenGameOverReturnsToTheMenu()
	{
		Fresh.Boot();
		Fresh.Game(1, 2);
		Fresh.Do("wait 150");
		// Each fatal hit takes a life: 3 becomes 2 here. After 90 frames the ship is respawning
		// and after 120 more it is alive again.
		Player.TakeDamage(1000);
		Assert.Equal(2, GameManager.lives);
		Assert.False(Player.isAlive);
		Fresh.Do("wait 90");
		Assert.True(Player.isRespawning);
		Fresh.Do("wait 120");
		Assert.True(Player.isAlive);
		Player.TakeDamage(1000);
		Fresh.Do("wait 240");
		// The third fatal hit of the run ends it with state "gameover".
		Player.TakeDamage(1000);
		Assert.Equal("gameover", Gm.state);
		Assert.Contains("[text] GAME OVER", Fresh.Do("show"));
		Fresh.Do("tap Action1\nwait 2");
		Assert.Equal("sceneMainMenu", Engine.SceneName);
		// Back at the main menu, lives, score and time scale are back to their starting values and
		// no suspended run is kept.
		Assert.Equal((3, 0, 1f), (GameManager.lives, GameManager.score, Time.timeScale));
		Assert.Equal(0, StatsManager.getInstance().hasSuspendedGame);
	}

	[Fact]
	public void TheLevelEndsOnlyWhenItsEventsAreDoneAndNoEnemyIsLeft()
	{
		Fresh.Boot();
		Fresh.Game(3, 1);
		// Ninety-nine lives keep the run from ending while the loop polls, up to 600 times 30
		// frames, for the end of the level's events.
		GameManager.lives = 99;
		for (int i = 0; i < 600 && !Gm.levelManager.bLevelEndReached; i++) Fresh.Do("wait 30");
		Assert.True(Gm.enemyManager.GetEnemiesLeft() > 0);
		Fresh.Do("wait 60");
		// Enemies are still alive, so 60 more frames later the state is still "game"; only after
		// KillAll does it become "complete" and the level-end music play.
		Assert.Equal("game", Gm.state);
		Fresh.KillAll();
		Assert.Equal("complete", Gm.state);
		Assert.Equal("music_levelend", MusicManager.getInstance().GetComponent<AudioSource>().clip.name);
	}

	[Fact]
	public void LootFollowsTheWeightsTheLevelRulesAndTheCooldowns()
	{
		Fresh.Boot();
		Fresh.Game(2, 1);
		var loot = Gm.lootManager;
		var drops = new System.Collections.Generic.List<string>();
		for (int i = 0; i < 300; i++)
		{
			loot.SpawnLoot(25, new Vector3(50, 0, 50));
			Fresh.Do("wait 1");
			// Pickups are counted and then destroyed on every frame, so each drop is counted once,
			// on the frame it appears.
			drops.AddRange(GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name.StartsWith("pickup_")).Select(g => g.name));
			foreach (var g in GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name.StartsWith("pickup_"))) Object.Destroy(g);
		}
		// The boss table weighs only score, shield, hyper and overdrive; hyper and overdrive wait for later levels.
		Assert.All(drops, d => Assert.True(d == "pickup_score(Clone)" || d == "pickup_shield(Clone)"));
		// 300 frames are 5 s: the shield (15 s cooldown) drops once at most, the score (5 s) at most twice.
		Assert.True(drops.Count(d => d == "pickup_shield(Clone)") <= 1);
		// At least one score pickup must drop, so the cooldown does not stop the table altogether.
		Assert.InRange(drops.Count(d => d == "pickup_score(Clone)"), 1, 2);
	}

	[Fact]
	public void PauseExitAndSuspendThenResumeFromTheMenu()
	{
		Fresh.Boot();
		// Score, gold, play time and upgrades are set before the level loads, to be checked again
		// after the run is resumed.
		GameManager.score = 4321; GameManager.gold = 77; GameManager.playTime = 321.5f;
		scriptPlayerUpgrades.shotPrimaryAmountLevel = 2; scriptPlayerUpgrades.shipHealthLevel = 3; scriptPlayerUpgrades.hyperAttackLevel = 1;
		Fresh.Game(2, 3, 3);
		Fresh.Do("wait 150");
		Fresh.Do("key Escape\nwait 1");
		// Escape pauses with the time scale at 0; tapping Menu resumes at 1.
		Assert.Equal(("pause", 0f), (Gm.state, Time.timeScale));
		Assert.Contains("[SuspendText] SUSPEND", Fresh.Do("show"));
		Fresh.Do("tap Menu\nwait 1");
		Assert.Equal(("game", 1f), (Gm.state, Time.timeScale));
		// A held system key pauses once, however long it is held.
		Fresh.Do("axis KEY_SYS 1\nwait 30");
		Assert.Equal("pause", Gm.state);
		Fresh.Do("wait 2");
		Assert.Equal("pause", Gm.state);
		Fresh.Do("axis KEY_SYS 0\nwait 1\ntap Menu\nwait 1");
		Assert.Equal("game", Gm.state);

		// From the pause window this click leads to the main menu with the score at 0, while the
		// later resume shows the run was kept.
		Fresh.Do("tap Menu\nwait 1\nmouse 874 282\nclick\nmouse 0 0\nwait 2");
		Assert.Equal("sceneMainMenu", Engine.SceneName);
		Assert.Equal(0, GameManager.score);
		Fresh.Do("press Submit\nwait 1");
		for (int i = 0; i < 2; i++) Fresh.Do("axis KeyVertical -1\nwait 1\naxis KeyVertical 0\nwait 1");
		Fresh.Do("press Submit\nwait 2");
		Assert.Equal("sceneGame", Engine.SceneName);
		// The resumed run comes back at level index 3, ship 3, difficulty 2 and 77 gold, as set
		// before suspending.
		Assert.Equal((3, 3, 2, 77), (GameManager.currentLevel, GameManager.shipType, GameManager.difficulty, GameManager.gold));
		// Play time continues from the saved 321.5 seconds and only a few seconds of play pass
		// before this check, hence the upper bound of 330.
		Assert.InRange(GameManager.playTime, 321.5f, 330f);
		Assert.Equal((2, 3, 1), (scriptPlayerUpgrades.shotPrimaryAmountLevel, scriptPlayerUpgrades.shipHealthLevel, scriptPlayerUpgrades.hyperAttackLevel));
		Assert.Contains("[text] LEVEL 4", Fresh.Do("show"));

		// Exit after the level's last wave: leaving does not complete the level.
		GameManager.lives = 99;
		for (int i = 0; i < 600 && !Gm.levelManager.bLevelEndReached; i++) Fresh.Do("wait 30");
		// Held in a local so its state can still be read after the scene changes.
		var left = Gm;
		Fresh.Do("key Escape\nwait 1\nmouse 406 282\nclick\nmouse 0 0\nwait 2");
		Assert.Equal("sceneMainMenu", Engine.SceneName);
		// The left level stays in "pause" rather than reaching "complete", and no suspended run is
		// saved by this exit.
		Assert.Equal("pause", left.state);
		Assert.Equal(0, StatsManager.getInstance().hasSuspendedGame);
	}

	[Fact]
	public void TheDemoEndsAfterLevelFiveWithTheScore()
	{
		Fresh.Boot();
		Fresh.Game(1, 1, 4);
		GameManager.lives = 99;
		// Holding and pressing KEY_N for nine frames leaves the run at level index 4, shown as
		// LEVEL 5.
		Fresh.Do("axis KEY_N 1\npress KEY_N\nwait 9");
		Assert.Equal(4, GameManager.currentLevel);
		Fresh.FinishLevel();
		// Read before leaving, because going back to the main menu resets the score to 0.
		int score = GameManager.score;
		Fresh.Do("tap Action2\nwait 2");
		Assert.Equal("sceneDemoEnd", Engine.SceneName);
		Assert.Contains($"[scoreText] {score} ", Fresh.Do("show"));
		Fresh.Do("tap Action2\nwait 2");
		Assert.Equal(("sceneMainMenu", 0, 0), (Engine.SceneName, GameManager.score, GameManager.currentLevel));
	}

	[Fact]
	public void AnAchievementEarnedInPlayPopsUpIsSavedAndShownAsEarned()
	{
		Fresh.Boot();
		// With 999 kills already counted, the first kill in play makes 1000 and earns the
		// EXTERMINATOR achievement.
		StatsManager.getInstance().enemiesKilled = 999;
		Fresh.Game(1, 1);
		Fresh.Fight(30);
		Assert.Contains("[title] EXTERMINATOR", Fresh.Do("show"));
		Fresh.FinishLevel();
		// NextRun drops the singletons, so loadData reads the achievement back from the saved
		// preferences file rather than from memory.
		Fresh.NextRun();
		StatsManager.getInstance().loadData();
		Assert.Contains("kills1000", StatsManager.getInstance().achievements);
		AchievementManager.getInstance().loadData();
		Engine.LoadScene("sceneAchievements");
		Fresh.Do("wait 1\naxis KeyVertical -1\nwait 5\naxis KeyVertical 0\nwait 1");
		Assert.Contains("[description] Kill 1000 enemies in all", Fresh.Do("show"));
	}

	[Fact]
	public void StatisticsAreLoggedToTheServerOnlyWhenSwitchedOn()
	{
		// One server serves both rounds; because the off round runs first, a log file can only
		// come from the on round.
		string server = Fresh.StartServer(out string folder);
		foreach (int statistics in new[] { 0, 1 })
		{
			Fresh.Boot();
			System.Environment.SetEnvironmentVariable("GAME_SERVER", server);
			OptionManager.getInstance().iStatistics = statistics;
			Fresh.Game(2, 1);
			Fresh.Do("wait 150");
			// With one life left, the fatal hit ends the run at once and sends the game-over
			// entry.
			GameManager.lives = 1;
			Player.TakeDamage(1000);
			Fresh.Do("wait 2");
			Assert.Equal(statistics == 1, File.Exists(Path.Combine(folder, "log.txt")));
		}
		string log = File.ReadAllText(Path.Combine(folder, "log.txt"));
		Assert.Contains("value=singleplayer", log);
		Assert.Contains("value=gameover", log);
	}

	[Fact]
	public void MusicFollowsTheScreenAndTheWorld()
	{
		Fresh.Boot();
		var music = MusicManager.getInstance().GetComponent<AudioSource>();
		Assert.Equal("music_intro", music.clip.name);
		// Level index 12 plays the world 2 music and index 19 the boss music; losing the last life
		// switches to the game-over music, which keeps playing.
		Fresh.Game(1, 1, 12);
		Assert.Equal("music_world2", music.clip.name);
		Fresh.Game(1, 1, 19);
		Assert.Equal("music_boss", music.clip.name);
		Fresh.Do("wait 150");
		GameManager.lives = 1;
		Player.TakeDamage(1000);
		Assert.Equal("music_gameover", music.clip.name);
		Assert.True(music.isPlaying);
	}
}

using UnityEngine;
using Xunit;

/// <summary>Rules of the game core that need no frame loop.</summary>
public class RulesTests
{
	static GameManager NewGameManager()
	{
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		var go = new GameObject("GameManager");
		go.AddComponent<AudioSource>();
		return go.AddComponent<GameManager>();
	}

	[Fact]
	public void ExtraLivesAtDoublingThresholdsThenEvery25000()
	{
		Fresh.Run();
		GameManager.difficulty = 0;
		var gm = NewGameManager();
		gm.addScore(1999, false);
		Assert.Equal(3, GameManager.lives);
		gm.addScore(1, false);
		Assert.Equal(4, GameManager.lives);
		Assert.Equal(4000, GameManager.scoreneeded);
		// One large award passes 4000, 8000, 16000 and 32000 at once; then steps of 25000.
		gm.addScore(47000, false);
		Assert.Equal(8, GameManager.lives);
		Assert.Equal(50000, GameManager.scoreneeded);
		gm.addScore(26000, false);
		Assert.Equal(10, GameManager.lives);
		Assert.Equal(100000, GameManager.scoreneeded);
	}

	[Fact]
	public void ResetKillsFullyOrOneTierDown()
	{
		Fresh.Run();
		var gm = NewGameManager();
		gm.multiplierNeeded = 30;
		GameManager.multiplier = 3; gm.multiplierStreak = 75; gm.killStreak = 12;
		gm.resetKills(-1);
		Assert.Equal((2, 30, 0), (GameManager.multiplier, gm.multiplierStreak, gm.killStreak));
		gm.resetKills(-1);
		gm.resetKills(-1);
		Assert.Equal((1, 0), (GameManager.multiplier, gm.multiplierStreak));
		GameManager.multiplier = 4; gm.multiplierStreak = 95;
		gm.resetKills(0);
		Assert.Equal((4, 95), (GameManager.multiplier, gm.multiplierStreak));
		gm.resetKills(1);
		Assert.Equal((1, 0), (GameManager.multiplier, gm.multiplierStreak));
	}

	[Fact]
	public void SuspendedRunIsSavedAndRestoredInTheNextRun()
	{
		Fresh.Run();
		GameManager.instance = NewGameManager();
		GameManager.shipType = 3; GameManager.difficulty = 2; GameManager.currentLevel = 7; GameManager.lives = 5;
		GameManager.gold = 120; GameManager.score = 45678; GameManager.scoreneeded = 50000; GameManager.playTime = 321.5f;
		scriptPlayerUpgrades.shotPrimaryAmountLevel = 2; scriptPlayerUpgrades.shipHealthLevel = 3; scriptPlayerUpgrades.hyperAttackLevel = 1;
		StatsManager.getInstance().setSuspendedData();
		StatsManager.getInstance().setSuspendedGame(1);

		Fresh.NextRun();
		GameManager.shipType = 1; GameManager.difficulty = 1; GameManager.currentLevel = 0; GameManager.lives = 3;
		GameManager.gold = 0; GameManager.score = 0; GameManager.playTime = 0;
		scriptPlayerUpgrades.Reset();
		StatsManager.getInstance().loadData();
		Assert.Equal(1, StatsManager.getInstance().hasSuspendedGame);
		GameManager.loadSuspendedGame();

		Assert.Equal((3, 2, 7, 5, 120, 45678, 50000), (GameManager.shipType, GameManager.difficulty, GameManager.currentLevel,
			GameManager.lives, GameManager.gold, GameManager.score, GameManager.scoreneeded));
		Assert.Equal(321.5f, GameManager.playTime);
		Assert.Equal((2, 3, 1), (scriptPlayerUpgrades.shotPrimaryAmountLevel, scriptPlayerUpgrades.shipHealthLevel, scriptPlayerUpgrades.hyperAttackLevel));
	}

	[Fact]
	public void EarnedAchievementsAreSavedWithTheStatisticsAndMarkedAgain()
	{
		Fresh.Run();
		GameManager.difficulty = 1;
		GameManager.instance = NewGameManager();
		AchievementManager.getInstance().loadData();
		StatsManager.getInstance().enemiesKilled = 100000;
		AchievementManager.getInstance().checkAchievements("enemiesKilled");
		string earned = AchievementManager.getInstance().getAchieved();
		Assert.NotEqual("", earned);
		StatsManager.getInstance().saveData();

		Fresh.NextRun();
		StatsManager.getInstance().loadData();
		AchievementManager.getInstance().loadData();
		Assert.Equal(earned, AchievementManager.getInstance().getAchieved());
		Assert.Equal(100000, StatsManager.getInstance().enemiesKilled);
	}

	[Fact]
	public void SavedOptionsAreReadBackByANewOptionManager()
	{
		Fresh.Run();
		var options = OptionManager.getInstance();
		options.iResolution = 3; options.iBackgroundMode = 0; options.iStatistics = 0; options.iSoundVolume = 0.4f;
		options.saveOptions();

		Fresh.NextRun();
		var next = OptionManager.getInstance();
		Assert.Equal((3, 0, 0, 0.4f), (next.iResolution, next.iBackgroundMode, next.iStatistics, next.iSoundVolume));
	}
}

/*
 * Checks GameManager's scoring and streak rules by calling its methods directly on a component
 * built on a bare GameObject, with no scene load or frame loop. Fresh.Run resets the static fields
 * first, so the rules start from 3 lives and a first threshold of 2000.
 */
using UnityEngine;
using Xunit;

/// <summary>Rules of the game core that need no frame loop.</summary>
public class RulesTests
{
	static GameManager NewGameManager()
	{
		// A camera tagged MainCamera and an AudioSource are in place before the GameManager
		// component is added.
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
		// Reaching exactly 2000 gives the fourth life and doubles the next threshold to 4000.
		gm.addScore(1, false);
		Assert.Equal(4, GameManager.lives);
		Assert.Equal(4000, GameManager.scoreneeded);
		// One large award passes 4000, 8000, 16000 and 32000 at once; then steps of 25000.
		gm.addScore(47000, false);
		Assert.Equal(8, GameManager.lives);
		Assert.Equal(50000, GameManager.scoreneeded);
		// 49000 + 26000 = 75000 passes 50000 and 75000, giving two lives and a next threshold of
		// 100000.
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
		// One tier down: multiplier 3 becomes 2, the streak falls to multiplierNeeded (30) and the
		// kill streak to 0.
		gm.resetKills(-1);
		Assert.Equal((2, 30, 0), (GameManager.multiplier, gm.multiplierStreak, gm.killStreak));
		gm.resetKills(-1);
		gm.resetKills(-1);
		Assert.Equal((1, 0), (GameManager.multiplier, gm.multiplierStreak));
		GameManager.multiplier = 4; gm.multiplierStreak = 95;
		// An argument of 0 leaves both values alone, while 1 resets them fully to multiplier 1 and
		// streak 0.
		gm.resetKills(0);
		Assert.Equal((4, 95), (GameManager.multiplier, gm.multiplierStreak));
		gm.resetKills(1);
		Assert.Equal((1, 0), (GameManager.multiplier, gm.multiplierStreak));
	}
}

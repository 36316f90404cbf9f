/*
 * Drives whole runs through the scripted commands of Fresh.Do (taps, axes, pad, mouse, typing,
 * waits and show) and checks the printed screen together with static game state. Two tests cover
 * the upgrade shop: buying with crystals, refusing a purchase that costs too much or an item that
 * is full, and an achievement counted at the next level. The third test plays the last level
 * twice, first with no GAME_SERVER set and then against a local server, and follows the end screen
 * to the credits and the high score list.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 12 and 15: the upgrade shop between levels and the end of a full game.</summary>
public class EndTests
{
	static GameManager Gm => GameManager.getInstance();

	[Fact]
	public void TheShopSellsUpgradesForCrystalsAndTheyHoldInTheNextLevel()
	{
		Fresh.Boot();
		Fresh.Game(1, 1);
		// Lives are raised so that the 60 rounds of fighting cannot end the run before the level
		// is finished.
		GameManager.lives = 99;
		Fresh.Fight(60);
		Fresh.FinishLevel();
		int gold = GameManager.gold;
		// The crystals of one played level buy a 10 item and fall short of the 50 secondary weapon.
		Assert.InRange(gold, 10, 49);
		Fresh.Do("tap Action1\nwait 2");
		Assert.Equal("sceneUpgrade", Engine.SceneName);
		string screen = Fresh.Do("show");
		// The space after the count pins the whole number, so a count of 12 cannot match a screen
		// that shows 120.
		Assert.Contains($"[crystalsText] {gold} ", screen);
		Assert.Contains("UNLOCK | SECONDARY | WEAPON", screen);
		Assert.Contains("[costText] 10 SC", screen);
		Assert.Contains("[infoText] Adds one additional shot.", screen);
		Assert.Contains("[tipText] Did you know: ", screen);

		// Right by key moves to the second item, refused; left by key and down by the pad to the primary damage.
		Assert.Contains("[infoText] Unlocks your secondary weapon.", Fresh.Do("axis KeyHorizontal 1\nwait 1\naxis KeyHorizontal 0\nwait 1\nshow"));
		Fresh.Do("press Submit\nwait 1");
		Assert.Equal((0, gold), (scriptPlayerUpgrades.shotSecondaryAmountLevel, GameManager.gold));
		Assert.Contains("[infoText] Increases primary damage.", Fresh.Do("axis KeyHorizontal -1\nwait 1\naxis KeyHorizontal 0\nwait 1\npad LeftStickY -1\nwait 1\npad LeftStickY 0\nwait 1\nshow"));
		// The mouse over the first item, a click buys it.
		Fresh.Do("mouse 422 523\nwait 1\nclick\nmouse 0 0\nwait 1");
		Assert.Equal((1, gold - 10), (scriptPlayerUpgrades.shotPrimaryAmountLevel, GameManager.gold));
		Assert.Contains($"[crystalsText] {gold - 10} ", Fresh.Do("show"));

		// The second click leaves the shop, and the next level is played as currentLevel 1.
		Fresh.Do("mouse 983 142\nwait 1\nclick\nmouse 0 0\nwait 2");
		Assert.Equal(("sceneGame", 1), (Engine.SceneName, GameManager.currentLevel));
		var player = Gm.player.GetComponent<scriptPlayer>();
		// A single bought level of primary amount gives two primary shots, so the purchase carries
		// over to the new level's player.
		Assert.Equal(2, player.shotPrimaryAmount);
	}

	[Fact]
	public void FullItemsAreRefusedAndCountForTheUpgradeAchievement()
	{
		Fresh.Boot();
		GameManager.difficulty = 1;
		scriptPlayerUpgrades.shipSpeedLevel = 3;
		scriptPlayerUpgrades.shipHealthLevel = 5;
		// Two full items are not yet a full category; the count rises to 1 only once
		// hyperAttackLevel is full as well.
		Assert.Equal(0, scriptPlayerUpgrades.getFullCategories());
		scriptPlayerUpgrades.hyperAttackLevel = 3;
		Assert.Equal(1, scriptPlayerUpgrades.getFullCategories());
		GameManager.gold = 1000;
		Engine.LoadScene("sceneUpgrade");
		Fresh.Do("wait 1");
		string screen = Fresh.Do("show");
		// The three items filled above are the three that show UPGRADE COMPLETE.
		Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(screen, @"\[completeText\] UPGRADE \| COMPLETE").Count);
		// Two steps right land on the full ship speed item, so Submit leaves both its level and
		// the 1000 crystals unchanged.
		Fresh.Do("axis KeyHorizontal 1\nwait 1\naxis KeyHorizontal 0\nwait 1\naxis KeyHorizontal 1\nwait 1\naxis KeyHorizontal 0\nwait 1\npress Submit\nwait 1");
		Assert.Equal((3, 1000), (scriptPlayerUpgrades.shipSpeedLevel, GameManager.gold));
		// The upgrade achievement is checked at the start of the next level.
		Fresh.Game(1, 1, 1);
		Assert.Contains("upgrade1", AchievementManager.getInstance().getAchieved());
	}

	[Fact]
	public void AFullGameEndsAfterLevelFortyWithTheScoreSubmittedToTheServer()
	{
		string address = Fresh.StartServer(out string folder);
		// The null pass cannot send its score; the pass with the server's address stores the score
		// in scores.txt in that server's folder.
		foreach (var server in new[] { null, address })
		{
			Fresh.Boot();
			System.Environment.SetEnvironmentVariable("GAME_SERVER", server);
			OuyaSDK.GiveReceiptForTest("bh_fullgame", 4.99);
			Fresh.Do("wait 2");
			Fresh.Game(3, 2, 39);
			GameManager.lives = 99;
			// The run has played 50 minutes before its last level.
			GameManager.playTime = 3000;
			Fresh.Do("wait 90");
			dynamic boss = GameObject.FindGameObjectWithTag("boss").GetComponent<scriptBoss4>();
			// Each round first waits for the boss to enter a phase, then deals a whole maximum
			// health of damage to its head and waits 30 frames. The loop stops when the Unity
			// object is destroyed or after 600 rounds.
			for (int i = 0; i < 600 && (bool)(Object)boss; i++) { if (boss.phase > 0) boss.Damage(boss.maxHealth, boss.head); Fresh.Do("wait 30"); }
			Fresh.FinishLevel();
			// The 3000 seconds set before the last level, plus less than ten minutes of play, must
			// make up the best game time.
			Assert.InRange(StatsManager.getInstance().bestGameTime, 3000, 3599);
			int score = GameManager.score;
			Fresh.Do("tap Action2\nwait 2");
			Assert.Equal("sceneGameEnd", Engine.SceneName);
			Assert.Contains($"[scoreText] {score} ", Fresh.Do("show"));
			string screen = Fresh.Do("press KEY_U\ntype ACE PILOT\nwait 1\npress KEY_Y\nwait 2\nshow");
			Assert.Contains("[textNameInput] ACE PILOT", screen);
			Assert.Contains(server == null ? "COULD NOT BE SENT" : "YOUR SCORE WAS SENT", screen);
			Fresh.Do("tap Action2\nwait 2");
			// Leaving the end screen resets the score to 0.
			Assert.Equal(("sceneCredits", 0), (Engine.SceneName, GameManager.score));
			if (server == null) continue;
			var fields = File.ReadAllText(Path.Combine(folder, "scores.txt")).Trim().Split('\t');
			// Only the first five tab-separated fields are checked.
			Assert.Equal(new[] { score.ToString(), "ACE PILOT", "2", "3", "40" }, fields.Take(5));
			Engine.LoadScene("sceneHighscore");
			Assert.Contains("[name] ACE PILOT", Fresh.Do("wait 2\nshow"));
		}
	}
}

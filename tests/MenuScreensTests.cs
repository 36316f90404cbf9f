/*
 * Opens each screen of the main menu by index through Open, which boots the program and sets
 * GAME_SERVER, or Enter, which only walks the menu. The indexes used are 1 high scores, 2 options,
 * 3 instructions, 4 achievements and 5 credits; the feedback screen is reached with KEY_U. Server
 * tests first write news.txt or scores.txt into the server's folder and check feedback.txt
 * afterwards.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 (news) to 8: the screens that the main menu opens, through the start's scene builders.</summary>
public class MenuScreensTests
{
	/// <summary>Boots the program and opens the main menu's entry at index.</summary>
	static string Open(int index, string server = null)
	{
		Fresh.Boot();
		// Set after Boot because Fresh.Run clears GAME_SERVER; null leaves the program with no
		// server.
		System.Environment.SetEnvironmentVariable("GAME_SERVER", server);
		return Enter(index);
	}

	/// <summary>From the title screen of a booted program, opens the main menu's entry at index.</summary>
	static string Enter(int index)
	{
		Fresh.Do("press Submit\nwait 1");
		for (int i = 0; i < index; i++) Fresh.Do("axis KeyVertical -1\nwait 1\naxis KeyVertical 0\nwait 1");
		// Submit on the title prompt opens the main list; each step down moves one entry before
		// the second Submit.
		return Fresh.Do("press Submit\nwait 2\nshow");
	}

	[Fact]
	public void NewsFromTheServerScrollsWithTheRightStick()
	{
		string server = Fresh.StartServer(out string folder);
		File.WriteAllText(Path.Combine(folder, "news.txt"), string.Join("\n", System.Linq.Enumerable.Range(1, 15).Select(i => "LINE " + i)));
		Fresh.Boot();
		System.Environment.SetEnvironmentVariable("GAME_SERVER", server);
		Engine.LoadScene("sceneMainMenu");
		string screen = Fresh.Do("wait 2\npress Submit\nshow");
		Assert.Contains("LINE 1 | LINE 2", screen);
		Assert.DoesNotContain("LINE 13", screen);
		screen = Fresh.Do("pad RightStickY -1\nwait 5\npad RightStickY 0\nwait 1\nshow");
		Assert.Contains("LINE 4 | ", screen);
		Assert.Contains("LINE 15", screen);
		Assert.DoesNotContain("LINE 3 |", screen);
	}

	[Fact]
	public void OptionsAcceptIsKeptForTheNextRunCancelIsNot()
	{
		Assert.Contains("== sceneOptions ==", Open(2));
		// Resolution one step left, then background (second row) to OFF.
		Fresh.Do("axis KeyHorizontal -1\nwait 1\naxis KeyHorizontal 0\nwait 1\naxis KeyVertical -1\nwait 1\naxis KeyVertical 0\nwait 1");
		for (int i = 0; i < 3; i++) Fresh.Do("axis KeyHorizontal -1\nwait 1\naxis KeyHorizontal 0\nwait 1");
		// Volume (third row) two steps down to 80.
		Fresh.Do("axis KeyVertical -1\nwait 1\naxis KeyVertical 0\nwait 1");
		for (int i = 0; i < 2; i++) Fresh.Do("axis KeyHorizontal -1\nwait 1\naxis KeyHorizontal 0\nwait 1");
		// The values read back after NextRun show that this click accepted the changes.
		Fresh.Do("mouse 640 298\nclick\nmouse 0 0\nwait 1");
		Assert.Contains("== sceneMainMenu ==", Fresh.Do("press Submit\nwait 1\nshow"));

		Fresh.NextRun();
		var options = OptionManager.getInstance();
		// A volume of 80 on screen is kept as 0.8.
		Assert.Equal((1, 0, 0, 0.8f), (options.iResolution, options.iBackgroundMode, options.iStatistics, options.iSoundVolume));
		Engine.LoadScene("sceneOptions");
		Fresh.Do("wait 1\naxis KeyHorizontal 1\nwait 1\naxis KeyHorizontal 0\nwait 1\nkey Escape\nwait 1");
		Fresh.NextRun();
		// One step right then Escape leaves the resolution at 1, so leaving with Escape discards
		// the change.
		Assert.Equal(1, OptionManager.getInstance().iResolution);
	}

	[Fact]
	public void HighscoresTenAPageScrollToTheLastAndBack()
	{
		string server = Fresh.StartServer(out string folder);
		// Thirteen tab-separated rows with scores 100 to 1300.
		File.WriteAllLines(Path.Combine(folder, "scores.txt"), System.Linq.Enumerable.Range(1, 13).Select(i => $"{i * 100}\tP{i}\t1\t2\t3\tu\t101"));
		string screen = Open(1, server);
		Assert.Contains("[score] 1300 ", screen);
		Assert.Contains("[score] 400 ", screen);
		// Scores are listed highest first, ten a page: 1300 down to 400, so 300 is on the next
		// page.
		Assert.DoesNotContain("[score] 300 ", screen);
		screen = Fresh.Do("axis KeyVertical -1\nwait 60\naxis KeyVertical 0\nshow");
		// Held down for 60 frames, the list stops at its last ten, ranks 4 to 13.
		Assert.Contains("[rank0] 4 ", screen);
		Assert.Contains("[score] 100 ", screen);
		screen = Fresh.Do("axis KeyVertical 1\nwait 60\naxis KeyVertical 0\nshow");
		Assert.Contains("[rank0] 1 ", screen);
		Assert.Contains("== sceneMainMenu ==", Fresh.Do("key Escape\nwait 1\nshow"));
	}

	[Fact]
	public void HighscoresWithoutAServerShowTheErrorText()
	{
		string screen = Open(1);
		Assert.Contains("[error] THE HIGH SCORES COULD NOT BE LOADED", screen);
		// Without a server the error text replaces the loading text.
		Assert.DoesNotContain("LOADING", screen);
	}

	[Fact]
	public void InstructionsTwoPagesNextAndBack()
	{
		string screen = Open(3);
		Assert.Contains("INSTRUCTIONS 1/2", screen);
		screen = Fresh.Do("press Submit\nwait 1\nshow");
		Assert.Contains("INSTRUCTIONS 2/2", screen);
		Assert.DoesNotContain("INSTRUCTIONS 1/2", screen);
		// The click at this point goes back to page 1.
		Assert.Contains("INSTRUCTIONS 1/2", Fresh.Do("mouse 952 111\nclick\nmouse 0 0\nshow"));
		Assert.Contains("== sceneMainMenu ==", Fresh.Do("tap Action2\nwait 1\nshow"));
	}

	[Fact]
	public void AchievementsShowStatsEarnedRowsAndScroll()
	{
		Fresh.Boot();
		StatsManager.getInstance().enemiesKilled = 1234;
		((Achievement)AchievementManager.getInstance().achievementList[1]).bEarned = true;
		Enter(4);
		string screen = Fresh.Do("show");
		// The stats part shows twelve labelled values.
		Assert.Equal(12, System.Text.RegularExpressions.Regex.Matches(screen, @"\[label\]").Count);
		Assert.Contains("[value] 1234 ", screen);
		Assert.Contains("[title] MULTIPLIER", screen);
		Assert.Contains("[description] Reach a multiplier of x5", screen);
		Assert.DoesNotContain("Complete level 10", screen);
		// Holding down for 200 frames scrolls the rows until SPEED RUN is shown and MULTIPLIER has
		// gone.
		screen = Fresh.Do("axis KeyVertical -1\nwait 200\naxis KeyVertical 0\nshow");
		Assert.Contains("[title] SPEED RUN", screen);
		Assert.DoesNotContain("[title] MULTIPLIER", screen);
	}

	[Fact]
	public void CreditsShowTheVersionWithTheCreditsMusic()
	{
		string screen = Open(5);
		Assert.Contains("(v. 1.01)", screen);
		Assert.Equal("music_credits", MusicManager.getInstance().GetComponent<AudioSource>().clip.name);
		Assert.Contains("== sceneMainMenu ==", Fresh.Do("tap Action2\nwait 1\nshow"));
	}

	[Fact]
	public void FeedbackIsSentToTheServerOrShowsTheError()
	{
		string server = Fresh.StartServer(out string folder);
		// The server round runs first; only it writes the feedback file, which is read after both
		// rounds.
		foreach (var target in new[] { server, null })
		{
			Fresh.Boot();
			System.Environment.SetEnvironmentVariable("GAME_SERVER", target);
			Assert.Contains("== sceneFeedback ==", Fresh.Do("press Submit\nwait 1\npress KEY_U\nwait 2\nshow"));
			string screen = Fresh.Do("press KEY_U\ntype more bosses please\nwait 1\npress KEY_Y\nwait 2\nshow");
			Assert.Contains("[feedbackText] more bosses please", screen);
			Assert.Contains(target == null ? "COULD NOT BE SENT" : "WAS SENT", screen);
		}
		Assert.Contains("more bosses please", File.ReadAllText(Path.Combine(folder, "feedback.txt")));
	}

	[Fact]
	public void ShipSelectSetsShipAndDifficultyAndStartsTheGame()
	{
		Fresh.Boot();
		// The second Submit opens the difficulty submenu, and one step down from its starting
		// entry gives difficulty 3 on the ship screen.
		Fresh.Do("press Submit\nwait 1\npress Submit\nwait 1\naxis KeyVertical -1\nwait 1\naxis KeyVertical 0\nwait 1");
		Assert.Contains("SPREAD SHOT", Fresh.Do("press Submit\nwait 2\nshow"));
		Assert.Equal(3, GameManager.difficulty);
		// Two steps right move from the first ship to the third, whose weapon is PLASMA BOLT.
		string screen = Fresh.Do("axis KeyHorizontal 1\nwait 1\naxis KeyHorizontal 0\nwait 1\naxis KeyHorizontal 1\nwait 1\naxis KeyHorizontal 0\nwait 1\nshow");
		Assert.Contains("PLASMA BOLT", screen);
		Fresh.Do("press Submit\nwait 1");
		Assert.Equal(3, GameManager.shipType);
		Assert.Equal("sceneGame", Engine.SceneName);
	}
}

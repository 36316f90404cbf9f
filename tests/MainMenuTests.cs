/*
 * Drives the title screen and main menu through the mainMenuScript on the main camera, checking
 * its iPhase, iSelectedMenu and the renderers of its texts. iPhase 0 is the start prompt, 1 the
 * main list after Submit, and 2 the submenu that lists NORMAL.
 */
using UnityEngine;
using Xunit;

/// <summary>Job 1, the main menu, through the start's scene builder and frame loop.</summary>
public class MainMenuTests
{
	[Fact]
	public void PressPromptMenuMovesSubmenuBackAndBuyRefused()
	{
		Fresh.Boot();
		var menu = Fresh.OnCamera<mainMenuScript>();
		Assert.Equal(0, menu.iPhase);
		Assert.Contains("PRESS O TO START", Fresh.Do("show"));

		string screen = Fresh.Do("press Submit\nshow");
		Assert.Contains("SINGLE PLAYER (DEMO) @", screen);
		Assert.Contains("PRESS Y TO BUY THE FULL GAME", screen);
		Assert.Equal(1, menu.iPhase);

		Fresh.Do("axis KeyVertical -1\nwait 1\naxis KeyVertical 0\nwait 1");
		Assert.Equal(1, menu.iSelectedMenu);
		// The selected entry is drawn at alpha 1 and the others at 0.5.
		Assert.Equal(1f, menu.menuTexts[1].GetComponent<Renderer>().material.color.a);
		Assert.Equal(0.5f, menu.menuTexts[0].GetComponent<Renderer>().material.color.a);
		// The pad's d-pad moves the selection too.
		Fresh.Do("pad DPadY 1\nwait 1\npad DPadY 0\nwait 1");
		Assert.Equal(0, menu.iSelectedMenu);

		// The mouse over the first entry selects it; the click opens the difficulty submenu.
		Fresh.Do("mouse 640 485\nclick");
		// The click opens the submenu with entry 2 selected.
		Assert.Equal((2, 2), (menu.iPhase, menu.iSelectedMenu));
		Assert.Contains("NORMAL", Fresh.Do("show"));
		Fresh.Do("tap Action2");
		// Action2 leaves the submenu and returns to the main list with the first entry selected.
		Assert.Equal((1, 0), (menu.iPhase, menu.iSelectedMenu));

		Assert.False(menu.errorText.GetComponent<Renderer>().enabled);
		// Action4 tries a purchase: the error text is shown and the full game stays locked.
		Fresh.Do("tap Action4\nwait 2");
		Assert.True(menu.errorText.GetComponent<Renderer>().enabled);
		Assert.False(StatsManager.getInstance().isFullGame);
	}

	[Fact]
	public void QuitEntryEndsTheProgram()
	{
		Fresh.Boot();
		// Forty frames pass after the click before the quit request is checked.
		Fresh.Do("press Submit\nmouse 640 260\nwait 1\nclick\nwait 40");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void ResumeEntryHiddenAndUnreachableWithoutASuspendedRun()
	{
		Fresh.Boot();
		var menu = Fresh.OnCamera<mainMenuScript>();
		Fresh.Do("press Submit\nwait 1\npress Submit");
		Assert.Equal(2, menu.iPhase);
		// Without a suspended run, entry 4 is hidden and four steps down stop at entry 3.
		Assert.False(menu.subMenuTexts[4].GetComponent<Renderer>().enabled);
		for (int i = 0; i < 4; i++) Fresh.Do("axis KeyVertical -1\nwait 1\naxis KeyVertical 0\nwait 1");
		Assert.Equal(3, menu.iSelectedMenu);

		// With a suspended run saved, the next visit shows the entry and reaches it.
		StatsManager.getInstance().setSuspendedGame(1);
		// The suspended run takes effect when the submenu is opened again.
		Fresh.Do("tap Action2\nwait 1\npress Submit");
		Assert.True(menu.subMenuTexts[4].GetComponent<Renderer>().enabled);
		for (int i = 0; i < 4; i++) Fresh.Do("axis KeyVertical -1\nwait 1\naxis KeyVertical 0\nwait 1");
		Assert.Equal(4, menu.iSelectedMenu);
	}

	[Fact]
	public void FullGameReceiptDropsTheDemoTitleAndBuyPrompt()
	{
		Fresh.Boot();
		// With a full-game receipt, the menu drops DEMO from the title two frames on.
		OuyaSDK.GiveReceiptForTest("bh_fullgame", 14.99);
		string screen = Fresh.Do("wait 2\npress Submit\nshow");
		Assert.True(StatsManager.getInstance().isFullGame);
		Assert.Contains("[SinglePlayer] SINGLE PLAYER @", screen);
		Assert.DoesNotContain("BUY", screen);
	}
}

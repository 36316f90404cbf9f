using UnityEngine;
using static SceneKit;

/// <summary>Builders of the menu scenes: the objects that each scene's scripts look up, wired as they expect.</summary>
public static class MenuScenes
{
	static readonly string[] menuItems = { "SINGLE PLAYER", "HIGHSCORE", "OPTIONS", "INSTRUCTIONS", "ACHIEVEMENTS", "CREDITS", "QUIT" };
	static readonly string[] menuNames = { "SinglePlayer", "Highscore", "Options", "Instructions", "Achievements", "Credits", "Quit" };
	static readonly string[] subItems = { "CASUAL", "EASY", "NORMAL", "HARD", "RESUME" };

	public static void MainMenu()
	{
		var cam = MainCamera();
		var menu = cam.AddComponent<mainMenuScript>();
		cam.AddComponent<scriptPurchase>().screen = "menu";

		Art("Sphere", 0, 0, null, 8).AddComponent<mainMenuSphere>();
		Art("Logo", 0, 3.5f);

		menu.textPress = Text("textPress", "PRESS O TO START", 0, -2.5f);
		menu.textPress.AddComponent<scriptTextBlink>();
		menu.button = Art("buttonO", -2.6f, -2.5f);
		menu.button.AddComponent<scriptTextBlink>().buttonType = "O";

		menu.pointer = Art("pointer", -2.5f, 2.0f);
		Art("pointerGlow", 0, 0, menu.pointer.transform);

		menu.menuTexts = new GameObject[menuItems.Length];
		for (int i = 0; i < menuItems.Length; i++)
			menu.menuTexts[i] = Text(menuNames[i], menuItems[i], 0, 2.0f - 0.6f * i, null, true);
		menu.subMenuTexts = new GameObject[subItems.Length];
		for (int i = 0; i < subItems.Length; i++)
			menu.subMenuTexts[i] = Text("sub" + subItems[i], subItems[i], 0, 2.0f - 0.6f * i, null, true);

		menu.buyTexts = new[] { Text("textBuy", "PRESS Y TO BUY THE FULL GAME", 0, -3.5f), Art("buttonY", -3.8f, -3.5f) };
		menu.buyTexts[1].AddComponent<scriptTextBlink>().buttonType = "Y";
		var error = Text("errorText", "THE PURCHASE COULD NOT BE COMPLETED", 0, -4.2f);
		error.GetComponent<Renderer>().enabled = false;
		menu.errorText = error.transform;

		var hintPanel = Art("hintPanel", 6.5f, -3f);
		menu.backgroundHint = Text("backgroundHint", "", 0, 0, hintPanel.transform).transform;

		var newsPanel = Art("newsPanel", 6.5f, 1.5f);
		menu.newsText = Text("newsText", "", 0, 0, newsPanel.transform).transform;
		menu.newsArrow = Art("newsArrow", 0, -2.5f, newsPanel.transform).transform;
		newsPanel.SetActive(false);
	}
}

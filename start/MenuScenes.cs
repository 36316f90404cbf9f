using System.Linq;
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
		menu.errorText = Hidden(Text("errorText", "THE PURCHASE COULD NOT BE COMPLETED", 0, -4.2f)).transform;

		var hintPanel = Art("hintPanel", 6.5f, -3f);
		menu.backgroundHint = Text("backgroundHint", "", 0, 0, hintPanel.transform).transform;

		var newsPanel = Art("newsPanel", 6.5f, 1.5f);
		menu.newsText = Text("newsText", "", 0, 0, newsPanel.transform).transform;
		menu.newsArrow = Art("newsArrow", 0, -2.5f, newsPanel.transform).transform;
		newsPanel.SetActive(false);
	}

	public static void Options()
	{
		var options = MainCamera().AddComponent<scriptOptions>();
		options.optionResolution = new[] { Text("labelResolution", "RESOLUTION", -4, 2),
			Text("textResolution1", "960x540", -0.5f, 2, null, true), Text("textResolution2", "1280x720", 1.7f, 2, null, true),
			Text("textResolution3", "1920x1080", 4.2f, 2, null, true) }.Select(g => g.transform).ToArray();
		options.optionBackground = new[] { Text("labelBackground", "BACKGROUND", -4, 1),
			Text("textBackground0", "OFF", -1, 1, null, true), Text("textBackground1", "STILL", 0.5f, 1, null, true),
			Text("textBackground2", "SLOW", 2, 1, null, true), Text("textBackground3", "FULL", 3.5f, 1, null, true) }.Select(g => g.transform).ToArray();
		options.optionVolume = new[] { Text("labelVolume", "VOLUME", -4, 0), Text("textVolume1", "100", 1, 0, null, true),
			Text("ArrowLeft", "<", 0, 0, null, true), Text("ArrowRight", ">", 2, 0, null, true) }.Select(g => g.transform).ToArray();
		options.optionStatistics = new[] { Text("labelStatistics", "SEND STATISTICS", -4, -1),
			Text("textStatistics1", "OFF", 0, -1, null, true), Text("textStatistics2", "ON", 1.5f, -1, null, true) }.Select(g => g.transform).ToArray();
		Text("Accept", "ACCEPT", -2, -3, null, true);
		Text("Cancel", "CANCEL", 2, -3, null, true);
	}

	public static void Highscore()
	{
		var scores = MainCamera().AddComponent<scriptHighscore>();
		scores.scoreField = new Transform[10];
		for (int i = 0; i < 10; i++)
		{
			var row = Text("rank" + i, "", -5, 3 - 0.6f * i);
			var field = row.AddComponent<scriptHighscoreField>();
			field.nameField = Text("name", "", 2, 0, row.transform).transform;
			field.scoreField = Text("score", "", 5.5f, 0, row.transform).transform;
			field.shipField = Text("ship", "", 8, 0, row.transform).transform;
			field.modeField = Text("mode", "", 10, 0, row.transform).transform;
			scores.scoreField[i] = row.transform;
		}
		scores.arrowUp = Text("ArrowUp", "UP", 8, 3, null, true).transform;
		scores.arrowDown = Text("ArrowDown", "DOWN", 8, -3, null, true).transform;
		scores.error = Hidden(Text("error", "THE HIGH SCORES COULD NOT BE LOADED", 0, 0)).transform;
		scores.loading = Text("loading", "LOADING...", 0, -0.6f).transform;
		Text("Backtext", "BACK", -6, -4, null, true);
	}

	public static void Instructions()
	{
		var instructions = MainCamera().AddComponent<scriptInstructions>();
		instructions.screen1 = Text("BGPlane", "INSTRUCTIONS 1/2: LEFT STICK MOVES, RIGHT STICK AIMS AND FIRES", 0, 0.5f, null, true).transform;
		instructions.screen1.GetComponent<BoxCollider>().size = new Vector3(16, 6, 0.1f);
		instructions.screen1.localPosition = new Vector3(0, 0.5f, 1);
		instructions.screen2 = Text("BGPlane2", "INSTRUCTIONS 2/2: BUMPERS FIRE HYPER ATTACK AND HYPER DEFENCE", 0, 0.5f, null, true).transform;
		instructions.screen2.GetComponent<BoxCollider>().size = new Vector3(16, 6, 0.1f);
		instructions.screen2.localPosition = new Vector3(0, 0.5f, 1);
		Text("Backtext", "BACK", -5, -4, null, true);
		Text("Nexttext", "NEXT", 5, -4, null, true);
	}

	public static void Achievements()
	{
		var achievements = MainCamera(3, 1, -14).AddComponent<scriptAchievements>();
		var row = Prefab("statsRow");
		Text("value", "", 3, 0, row.transform);
		Text("label", "", -2, 0, row.transform);
		achievements.statsRow = row;
		achievements.achievementRows = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			var r = Obj("achievementRow" + i, -4, 3 - 2f * i).AddComponent<scriptAchievementRow>();
			r.title = Text("title", "", 1.5f, 0.3f, r.transform);
			r.description = Text("description", "", 1.5f, -0.3f, r.transform);
			r.icon = Art("icon", -1, 0, r.transform);
			r.white = Art("white", 0, 0, r.transform);
			achievements.achievementRows[i] = r.transform;
		}
		achievements.arrowUp = Text("ArrowUp", "UP", -4, 4.5f, null, true).transform;
		achievements.arrowDown = Text("ArrowDown", "DOWN", -4, -3.5f, null, true).transform;
		Text("Backtext", "BACK", -6, -4.5f, null, true);
	}

	public static void Credits()
	{
		var credits = MainCamera().AddComponent<scriptCredits>();
		credits.VersionText = Text("VersionText", "", 0, 3.5f).transform;
		Text("Backtext", "BACK", -5, -4, null, true);
	}

	public static void Feedback()
	{
		var feedback = MainCamera().AddComponent<scriptFeedback>();
		feedback.feedbackText = Text("feedbackText", "", 0, 1.5f).transform;
		feedback.textName = Text("textName", "PRESS U TO WRITE YOUR FEEDBACK", 0, -1).transform;
		feedback.buttonU = Art("buttonU", -4.5f, -1).transform;
		feedback.textSubmit = Hidden(Text("textSubmit", "PRESS Y TO SEND IT", 0, -2)).transform;
		feedback.buttonY = Hidden(Art("buttonY", -3.5f, -2)).transform;
		feedback.textSent = Hidden(Text("textSent", "THANK YOU! YOUR FEEDBACK WAS SENT", 0, -3)).transform;
		feedback.textError = Hidden(Text("textError", "YOUR FEEDBACK COULD NOT BE SENT", 0, -3)).transform;
	}

	static readonly string[] shipNames = { "HUNTER", "FALCHION", "EAGLE" };
	static readonly string[] glowNames = { "glowHunter", "glowFalchion", "glowEagle" };

	public static void Select()
	{
		var cam = MainCamera();
		var select = cam.AddComponent<selectMenuScript>();
		string[] labels = { "SELECT YOUR SHIP", "FIREPOWER", "ARMOR", "SPEED", "WEAPONS", "SPECIALS", "PRESS O TO START", "PRESS A TO GO BACK", "", "", "" };
		select.texts = new TextMesh[labels.Length];
		for (int i = 0; i < labels.Length; i++)
		{
			float x = i == 0 ? 0 : i <= 3 ? 3 : i <= 5 ? -4 + 4 * (i - 4) : i <= 7 ? -3 + 6 * (i - 6) : i == 10 ? 0 : -4 + 4 * (i - 8);
			float y = i == 0 ? 4 : i <= 3 ? 1.5f - 0.5f * (i - 1) : i <= 5 ? -0.5f : i <= 7 ? -4.2f : i == 10 ? -2.5f : -1.1f;
			select.texts[i] = TextOf(Text("text" + i, labels[i], x, y));
		}
		select.bars = new Transform[3];
		for (int i = 0; i < 3; i++) select.bars[i] = Art("bar" + i, 5, 1.5f - 0.5f * i).transform;
		select.Icons = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			var icon = Art("icon" + shipNames[i], -6 + 3 * i, 2.5f);
			var bg = icon.AddComponent<scriptSelectBG>();
			bg.text = TextOf(Text("name", shipNames[i], 0, -0.8f, icon.transform));
			bg.glow = Art(glowNames[i], 0, 0, icon.transform).transform;
			bg.glow.gameObject.AddComponent<BoxCollider>().size = new Vector3(2.5f, 2.5f, 0.1f);
			Art("ship", 0, 0, icon.transform, -0.5f).AddComponent<scriptSelectShip>();
			select.Icons[i] = icon;
		}
	}

	public static void DemoEnd()
	{
		var demoEnd = MainCamera().AddComponent<scriptDemoEnd>();
		demoEnd.scoreText = Text("scoreText", "", 0, 0.8f).transform;
		Text("Backtext", "BACK", -5, -4, null, true);
	}
}
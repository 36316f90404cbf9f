using UnityEngine;

/// <summary>
/// The start: creates the persistent objects, registers the scene builders, loads the main menu and
/// runs the frames on the input commands read from standard input.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Boot();
		Engine.Run(System.Console.In);
	}

	/// <summary>Everything before the first command: persistent objects, scenes, the main menu's first frame.</summary>
	public static void Boot()
	{
		var input = new GameObject("LorraraInputManager");
		input.AddComponent<LorraraInputManager>();

		var music = new GameObject("MusicManager");
		music.AddComponent<AudioSource>().loop = true;
		var manager = music.AddComponent<MusicManager>();
		manager.WorldMusic = new[] { SceneKit.Clip("music_world1"), SceneKit.Clip("music_world2"), SceneKit.Clip("music_world3"), SceneKit.Clip("music_world4") };
		manager.IntroMusic = SceneKit.Clip("music_intro");
		manager.UpgradeMusic = SceneKit.Clip("music_upgrade");
		manager.LevelendMusic = SceneKit.Clip("music_levelend");
		manager.CreditsMusic = SceneKit.Clip("music_credits");
		manager.BossMusic = SceneKit.Clip("music_boss");
		manager.GameoverMusic = SceneKit.Clip("music_gameover");

		Engine.RegisterScene("sceneMainMenu", MenuScenes.MainMenu);
		Engine.RegisterScene("sceneOptions", MenuScenes.Options);
		Engine.RegisterScene("sceneHighscore", MenuScenes.Highscore);
		Engine.RegisterScene("sceneInstructions", MenuScenes.Instructions);
		Engine.RegisterScene("sceneAchievements", MenuScenes.Achievements);
		Engine.RegisterScene("sceneCredits", MenuScenes.Credits);
		Engine.RegisterScene("sceneFeedback", MenuScenes.Feedback);
		Engine.RegisterScene("sceneSelect", MenuScenes.Select);
		Engine.RegisterScene("sceneGame", GameScene.Build);
		Engine.RegisterScene("sceneDemoEnd", MenuScenes.DemoEnd);
		Engine.RegisterScene("sceneUpgrade", EndScenes.Upgrade);
		Engine.RegisterScene("sceneGameEnd", EndScenes.GameEnd);

		// The options screen changes the listener's volume; a new run starts at the saved one.
		AudioListener.volume = OptionManager.getInstance().iSoundVolume;
		Engine.LoadScene("sceneMainMenu");
		Engine.Frame();
	}
}

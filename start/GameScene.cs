using UnityEngine;
using static SceneKit;

/// <summary>
/// The builder of sceneGame: the managers, the player with its three ships, the camera with its
/// texts, level-end window and pause menu, the background, the HUD, and the prefabs that the game
/// core instantiates. The camera looks down on the play area (y = 0) from above.
/// </summary>
public static partial class GameScene
{
	static readonly string[] shipNames = { "Hunter", "Falchion", "Eagle" };

	public static void Build()
	{
		scoreText = null;
		var managers = new GameObject("GameManager");
		var game = managers.AddComponent<GameManager>();
		game.levelManager = managers.AddComponent<LevelManager>();
		game.enemyManager = managers.AddComponent<EnemyManager>();
		game.lootManager = managers.AddComponent<LootManager>();
		game.materialManager = managers.AddComponent<MaterialManager>();
		game.materialManager.enemyMats = new Material[0];
		game.materialManager.shotMats = new Material[0];
		game.materialManager.pickupMats = new Material[0];
		game.materialManager.otherMats = new Material[0];
		managers.AddComponent<AudioSource>();

		game.enemyManager.spawnType = Effect("spawnEffect", 1f);
		game.enemyManager.enemyTypes = EnemyTypes();
		game.pickupType = Pickups();

		var cam = BuildCamera(game);
		game.player = BuildPlayer().transform;
		cam.GetComponent<scriptCamera>().target = game.player;

		var listener = Obj("AudioListener", 0, 0);
		listener.AddComponent<AudioListener>();
		listener.AddComponent<AudioListenerScript>();
	}

	// ---- the camera, its texts and windows ----

	static GameObject HudText(string name, string text, float x, float y, Transform parent, float z = 5)
	{
		var go = Text(name, text, x, y, parent);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject BuildCamera(GameManager game)
	{
		var cam = MainCamera(0, 12, 0);
		cam.transform.localRotation = Quaternion.Euler(90, 0, 0);
		var script = cam.AddComponent<scriptCamera>();
		var t = cam.transform;

		game.textScore = HudText("textScore", "0", -4.2f, 2.6f, t);
		game.textLives = HudText("textLives", "", -4.2f, 2.2f, t);
		game.textMultiplier = HudText("textMultiplier", "", 4.2f, 2.6f, t);
		game.textGold = HudText("textGold", "", 4.2f, 2.2f, t);

		script.text = Animated(HudText("text", "", 0, 1.2f, t)).transform;
		script.speechText = Animated(HudText("speechText", "", 0, -1.2f, t)).transform;
		script.bossName = HudText("bossName", "BOSS", 0, 2.7f, t).transform;
		script.health = Art("bossHealth", 0, 2.4f, t, 5);
		script.health.AddComponent<MeshFilter>();
		script.healthBG = Art("bossHealthBG", 0, 2.4f, t, 5.1f);
		script.indicator = Art("indicator", 0, 0);

		script.bg = Art("background", 0, -30).transform;
		script.bg.localPosition = new Vector3(0, -30, 0);
		script.bgmaterials = Materials("bgWorld");
		var hole = Obj("blackhole", 0, 0);
		hole.transform.localPosition = new Vector3(0, -20, 0);
		var blackhole = hole.AddComponent<scriptBlackhole>();
		blackhole.holeColor = Art("holeColor", 0, 0, hole.transform).transform;
		blackhole.holeDust = Art("holeDust", 0, 0, hole.transform).transform;
		blackhole.vortex1 = Art("vortex1", 0, 0, hole.transform).transform;
		blackhole.vortex2 = Art("vortex2", 0, 0, hole.transform).transform;
		blackhole.vortex3 = Art("vortex3", 0, 0, hole.transform).transform;
		blackhole.worldMats = Materials("vortexWorld");
		script.blackhole = hole;

		foreach (var hud in new[] { "hudHealth", "hudShield", "hudHyper", "hudOverdrive" })
		{
			var go = Art(hud, 0, 0, t);
			go.transform.localPosition = new Vector3(hud == "hudHealth" ? -4.5f : 4.5f, hud == "hudHyper" ? -2.2f : -2.6f, 6);
			go.AddComponent<MeshFilter>();
			if (hud == "hudHealth") go.AddComponent<scriptHealth>();
			if (hud == "hudShield") go.AddComponent<scriptHUDShield>();
			if (hud == "hudHyper")
			{
				var h = go.AddComponent<scriptHUDHyper>();
				h.glow = Art("glow", 0, 0, go.transform).transform;
				h.particles = Particles("particles", go.transform).transform;
			}
			if (hud == "hudOverdrive")
			{
				var h = go.AddComponent<scriptHUDOverdrive>();
				h.glow = Art("glow", 0, 0, go.transform).transform;
				h.particles = Particles("particles", go.transform).transform;
			}
		}

		var box = Obj("achievementBox", 0, 0, t);
		box.transform.localPosition = new Vector3(0, -2.7f, 5);
		script.achievementBox = box;
		var row = box.AddComponent<scriptAchievementRow>();
		box.AddComponent<Animation>();
		row.title = Text("title", "", 0.5f, 0.15f, box.transform);
		row.description = Text("description", "", 0.5f, -0.15f, box.transform);
		row.icon = Art("icon", -2, 0, box.transform);

		script.pauseMenu = Obj("pauseMenu", 0, 0, t);
		script.pauseMenu.transform.localPosition = new Vector3(0, 0, 4);
		Text("ExitText", "EXIT", -1.5f, -0.5f, script.pauseMenu.transform, true);
		Text("SuspendText", "SUSPEND", 1.5f, -0.5f, script.pauseMenu.transform, true);
		script.pauseMenu.SetActive(false);

		BuildWindow(script);
		return cam;
	}

	static readonly string[] windowLabels = { "COMPLETE BONUS", "CRYSTALS COLLECTED", "TIME", "TARGET TIME", "TIME BONUS", "CRYSTALS", "SCORE", "NEXT EXTRA LIFE", "" };

	/// <summary>The results window, seen only through windowCam, far from the play area.</summary>
	static void BuildWindow(scriptCamera script)
	{
		var windowCam = Obj("windowCam", 1000, 0, null, -10);
		windowCam.AddComponent<Camera>().enabled = false;
		script.windowCam = windowCam;
		var window = Obj("window", 1000, 0);
		script.labels = new Transform[9];
		script.texts = new Transform[9];
		for (int i = 0; i < 9; i++)
		{
			float y = i == 8 ? 4 : 3 - 0.7f * i;
			script.labels[i] = Hidden(Text("label" + i, windowLabels[i], -3, y, window.transform)).transform;
			script.texts[i] = Hidden(Text("value" + i, "", i == 8 ? 0 : 3, y, window.transform)).transform;
		}
		Text("ShopText", "PRESS O FOR THE SHOP", -4, -3.5f, window.transform, true);
		Text("ContinueText", "PRESS A TO CONTINUE", 4, -3.5f, window.transform, true);
	}

	static GameObject Animated(GameObject go) { go.AddComponent<Animation>(); return go; }

	static Material[] Materials(string prefix) =>
		new[] { new Material { name = prefix + "1" }, new Material { name = prefix + "2" }, new Material { name = prefix + "3" }, new Material { name = prefix + "4" } };

	static GameObject Particles(string name, Transform parent)
	{
		var go = Obj(name, 0, 0, parent);
		go.AddComponent<ParticleSystem>();
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = name };
		return go;
	}

	// ---- the player ----

	static GameObject BuildPlayer()
	{
		var go = Art("player", 0, 0);
		go.tag = "Player";
		go.AddComponent<MeshFilter>();
		go.AddComponent<BoxCollider>();
		go.AddComponent<AudioSource>();
		go.AddComponent<AudioSource>();
		var player = go.AddComponent<scriptPlayer>();
		var t = go.transform;
		player.shipMesh = new Mesh[3];
		player.shipMaterials = new Material[3];
		player.shipEngine = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			player.shipMesh[i] = new Mesh { name = "ship" + shipNames[i] };
			player.shipMaterials[i] = new Material { name = "ship" + shipNames[i] };
			player.shipEngine[i] = Particles("engine" + shipNames[i], t).transform;
		}
		player.shipStatusPart = new[] { Particles("statusMove", t).transform, Particles("statusAttack", t).transform };
		player.shotSounds = new AudioClip[6];
		for (int i = 0; i < 6; i++) player.shotSounds[i] = Clip("shot" + shipNames[i / 2] + (i % 2 == 0 ? "Primary" : "Secondary"));

		player.shield = Art("shield", 0, 0, t);
		player.shield.AddComponent<scriptShield>();
		player.hyper = Art("hyper", 0, 0, t);
		player.hyper.AddComponent<ParticleSystem>();
		player.hyper.AddComponent<scriptHyperPart>();
		player.overdrive = Art("overdrive", 0, 0, t);
		player.overdrive.AddComponent<ParticleSystem>();
		player.overdrive.AddComponent<scriptOverPart>();

		var invis = Art("hyperDefenseInvis", 0, 0, t);
		invis.AddComponent<ParticleSystem>();
		var timeShield = Art("hyperDefenseTime", 0, 0, t);
		timeShield.AddComponent<scriptTimeShield>().player = go;
		Particles("timeParticles", timeShield.transform);
		var regen = Art("hyperDefenseRegen", 0, 0, t);
		player.hyperDefenseType = new[] { invis, timeShield, regen };

		player.explosion = Effect("playerExplosion", 1.5f);
		player.shotPrimaryType = new[] { Shot<scriptShot1>("shotHunter"), Shot<scriptShot3>("shotFalchion"), Shot<scriptShot5>("shotEagle") };
		player.shotSecondaryType = new[] { Shot<scriptShot2>("rocketHunter"), Shot<scriptShot4>("waveFalchion"), Shot<scriptShot6>("boltEagle") };
		player.hyperAttackType = new[] { Shot<scriptHyperShot1>("swarmRocket"), Shot<scriptHyperShot2>("energyBeam"), Shot<scriptHyperShot3>("proximityBomb") };
		player.hyperAttackType[2].GetComponent<scriptHyperShot3>().explosion = Effect("bombExplosion", 1f);
		return go;
	}

	// ---- prefabs ----

	/// <summary>A particle effect that removes itself when its particles are gone.</summary>
	public static Transform Effect(string name, float duration)
	{
		var go = Prefab(name);
		var ps = go.AddComponent<ParticleSystem>();
		ps.loop = false;
		ps.duration = duration;
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = name };
		go.AddComponent<scriptParticleDeath>();
		return go.transform;
	}

	/// <summary>A shot: a trigger collider, its script and a hit effect.</summary>
	public static Transform Shot<T>(string name, string tag = "Untagged") where T : MonoBehaviour
	{
		var go = Prefab(name);
		go.tag = tag;
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = name };
		Hitbox(go, 0.3f);
		var script = go.AddComponent<T>();
		var hitpart = typeof(T).GetField("hitpart");
		hitpart?.SetValue(script, Effect(name + "Hit", 0.5f));
		return go.transform;
	}

	static Transform PopupText<T>(string name) where T : MonoBehaviour
	{
		var go = Prefab(name);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<TextMesh>();
		var shadow = Art("shadow", 0, 0, go.transform);
		shadow.AddComponent<TextMesh>();
		typeof(T).GetField("shadow").SetValue(go.AddComponent<T>(), shadow);
		return go.transform;
	}

	static Transform scoreText;
	static Transform ScoreText() => scoreText ? scoreText : scoreText = PopupText<scriptTextScore>("scoreText");

	static readonly (string type, int value)[] pickups = { ("health", 2), ("gold", 10), ("score", 100), ("shield", 0), ("hyper", 25), ("overdrive", 0) };

	/// <summary>GameManager.pickupType: health, gold, score, shield, hyper, overdrive (LootManager's slots).</summary>
	static Transform[] Pickups()
	{
		var result = new Transform[pickups.Length];
		var crystalText = PopupText<scriptTextPickup>("crystalText");
		for (int i = 0; i < pickups.Length; i++)
		{
			var go = Prefab("pickup_" + pickups[i].type);
			go.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = go.name };
			go.AddComponent<AudioSource>().clip = Clip("pickup_" + pickups[i].type);
			var pickup = go.AddComponent<scriptPickup>();
			pickup.type = pickups[i].type;
			pickup.pickupValue = pickups[i].value;
			if (pickup.type == "gold") pickup.textType = crystalText;
			if (pickup.type == "score") pickup.textType = ScoreText();
			result[i] = go.transform;
		}
		return result;
	}
}

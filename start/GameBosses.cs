using System.Linq;
using UnityEngine;
using static SceneKit;

/// <summary>The four bosses of sceneGame, in EnemyManager.enemyTypes[20..23], with their parts, shots and minions.</summary>
public static partial class GameScene
{
	static GameObject Boss<T>(string name, out T script, bool collider = true) where T : MonoBehaviour
	{
		var go = Prefab(name);
		go.tag = "boss";
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = name };
		if (collider) Hitbox(go, 2.5f);
		go.AddComponent<AudioSource>().clip = Clip(name);
		script = go.AddComponent<T>();
		typeof(T).GetField("explosion").SetValue(script, Effect(name + "Explosion", 2f));
		typeof(T).GetField("textType").SetValue(script, ScoreText());
		return go;
	}

	static void Hitbox(GameObject go, float radius)
	{
		var collider = go.AddComponent<SphereCollider>();
		collider.isTrigger = true;
		collider.radius = radius;
	}

	static AudioClip[] Clips(string name, int count)
	{
		var clips = new AudioClip[count];
		for (int i = 0; i < count; i++) clips[i] = Clip(name + "_" + i);
		return clips;
	}

	static Transform Boss1(GameObject minion)
	{
		var go = Boss("boss1", out scriptBoss1 boss);
		boss.turretL = Art("turretL", -2, 0, go.transform);
		boss.turretR = Art("turretR", 2, 0, go.transform);
		boss.burnL = Particles("burnL", go.transform);
		boss.burnR = Particles("burnR", go.transform);
		boss.engineL = Particles("engineL", go.transform);
		boss.engineR = Particles("engineR", go.transform);
		boss.shotTypes = new[] { EnemyShot<scriptBossShot1_1>("bossShot1_1"), EnemyShot<scriptBossShot1_2>("bossShot1_2") };
		boss.spawnType = minion.transform;
		return go.transform;
	}

	static Transform Boss2(GameObject minion)
	{
		var go = Boss("boss2", out scriptBoss2 boss);
		boss.arms = new Transform[8];
		boss.bones = new Transform[8];
		for (int i = 0; i < 8; i++)
		{
			var arm = Obj("arm" + i, 0, 0, go.transform);
			arm.transform.localRotation = Quaternion.Euler(0, 45 * i, 0);
			arm.AddComponent<Animator>();
			var bone = Obj("bone", 0, 0, arm.transform, 3);
			var part = Art("armPart", 0, 0, bone.transform);
			part.tag = "boss";
			Hitbox(part, 0.5f);
			var armScript = part.AddComponent<scriptBoss2Arm>();
			armScript.id = i;
			armScript.boss = go;
			armScript.arm = part;
			armScript.explosion = Effect("armExplosion", 1f);
			armScript.textType = ScoreText();
			boss.arms[i] = arm.transform;
			boss.bones[i] = bone.transform;
		}
		boss.fireRing = Particles("fireRing", go.transform).transform;
		boss.clips = Clips("boss2", 2);
		boss.shotTypes = new[] { EnemyShot<scriptEnemyShot2>("bossShot2") };
		boss.spawnType = minion.transform;
		boss.shotDelay = new float[5]; boss.shotWait = new float[5]; boss.shotTimer = new float[5]; boss.shotAngle = new float[5];
		for (int i = 0; i < 5; i++) { boss.shotAngle[i] = 72 * i; boss.shotWait[i] = 0.4f * i; }
		boss.spawnDelay = new float[8]; boss.spawnWait = new float[8]; boss.spawnTimer = new float[8]; boss.spawnAngle = new float[8];
		for (int i = 0; i < 8; i++) { boss.spawnAngle[i] = 45 * i; boss.spawnWait[i] = 0.5f * i; }
		return go.transform;
	}

	static Transform Boss3(GameObject rockChild)
	{
		var go = Boss("boss3", out scriptBoss3 boss);
		go.AddComponent<LineRenderer>();
		boss.body = Art("body", 0, 0, go.transform).transform;
		boss.arms = Art("arms", 0, 0, go.transform).transform;
		boss.arms.gameObject.AddComponent<Animator>();
		boss.beampoint = Obj("beampoint", 0, 0, go.transform, 2).transform;
		boss.beamparts = Particles("beamparts", boss.beampoint).transform;
		boss.clips = Clips("boss3", 3);
		boss.shotTypes = new[] { EnemyShot<scriptBossShot3_1>("bossShot3_1") };
		boss.spawnType = rockChild.transform;

		var rock = Prefab("icerock");
		rock.tag = "enemy";
		rock.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "icerock" };
		Hitbox(rock, 0.6f);
		rock.AddComponent<AudioSource>();
		var enemy = rock.AddComponent<scriptEnemy>();
		enemy.isSpawning = false;
		enemy.explosion = Effect("icerockExplosion", 1f);
		enemy.textType = ScoreText();
		var rockScript = rock.AddComponent<scriptBoss3Rock>();
		rockScript.childType = rockChild.transform;
		rockScript.shotType = boss.shotTypes[0];
		boss.icerockType = rock.transform;
		return go.transform;
	}

	static Transform Boss4(GameObject minion)
	{
		// Shots hurt this boss through its head and segments, which hand the damage to the body.
		var go = Boss("boss4", out scriptBoss4 boss, false);
		var parts = new Transform[19];
		for (int i = 0; i < parts.Length; i++)
		{
			var part = Art(i == 0 ? "head" : "segment" + (i - 1), 0, 0, go.transform);
			part.tag = "boss";
			Hitbox(part, 1f);
			part.AddComponent<scriptBoss4Segment>().body = go.transform;
			parts[i] = part.transform;
		}
		boss.head = parts[0];
		boss.segments = parts.Skip(1).ToArray();
		boss.leftAntler = Art("leftAntler", -1, 0, boss.head).transform;
		boss.leftAntler.gameObject.AddComponent<Animation>();
		boss.rightAntler = Art("rightAntler", 1, 0, boss.head).transform;
		boss.rightAntler.gameObject.AddComponent<Animation>();
		boss.vortexes = new Transform[2];
		for (int i = 0; i < 2; i++)
		{
			boss.vortexes[i] = Art("vortex" + i, 0, 0, go.transform).transform;
			boss.vortexes[i].gameObject.AddComponent<AudioSource>().clip = Clip("vortex");
			Particles("vortexParticles", boss.vortexes[i]);
		}
		boss.vortexModes = new int[2];
		boss.vortexScales = new float[2];
		boss.vortexPositions = new Vector3[2];
		boss.vortexOffset = new float[2];
		boss.shotTypes = new[] { EnemyShot<scriptEnemyShot3>("bossShot4_0"), EnemyShot<scriptBossShot4_1>("bossShot4_1") };
		boss.spawnType = minion.transform;
		return go.transform;
	}
}

/*
 * Spawns enemy and boss prefabs at positions worked out from an EnemyParams and its LevelEvent,
 * and keeps every spawned or added Transform in the shared enemies list. Other methods read that
 * list to find the nearest, furthest or nearest same-kind enemy, to count what is left, or to kill
 * them all. Destroy only removes one entry from the list, and Reset empties it.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class EnemyManager : MonoBehaviour
{
	public Transform spawnType;
	public Transform[] enemyTypes;
	/// <summary>
	/// Holds untyped entries: Transforms pushed by SpawnEnemy, SpawnBoss and Add. Entries can later
	/// refer to destroyed objects, so the lookups test each one before using it.
	/// </summary>
	public UnityScript.Lang.Array enemies = new UnityScript.Lang.Array();

	public virtual void Start()
	{
	}

	public virtual void Reset()
	{
		// This replaces the list with a new empty one and does nothing to the objects that were in
		// it.
		enemies = new UnityScript.Lang.Array();
	}

	public virtual void Update()
	{
	}

	public virtual void SpawnEnemy(Transform enemyType, EnemyParams enemyParams, LevelEvent @event, float rotation)
	{
		Vector3 position = enemyParams.spawnPosition;
		Vector3 target = enemyParams.spawnPositionTarget;
		float radius = enemyParams.spawnRadius;
		// ct is the fraction of the way from spawnPosition to spawnPositionTarget. It stays 0,
		// which means the spawn position itself, when transition is neither "linear" nor "random".
		float ct = 0;
		Vector3 distance = new Vector3();
		float angle = 0;
		float xOffset = 0;
		float zOffset = 0;
		float spawnMax = @event.spawnMax;
		if (enemyParams.transition == "linear")
		{
			// spawnMax is a float, so this is real division: with spawnCount 3 and spawnMax 4, ct
			// is 0.25, so spawns move toward the target as the count falls.
			ct = 1 - @event.spawnCount / spawnMax;
		}
		else if (enemyParams.transition == "random")
		{
			ct = UnityEngine.Random.Range(0f, 1f);
		}

		if (enemyParams.spawnType == "spawnX")
		{
			distance = target - position;
			position.x = position.x + distance.x * ct;
			position.z = position.z + distance.z * ct;
			// The angle is drawn in radians, from 0 to 2π, and is only used to scale the x and z
			// jitter ranges below.
			angle = UnityEngine.Random.Range(0, 360 * Mathf.Deg2Rad);
			xOffset = UnityEngine.Random.Range(-enemyParams.spawnRadius * Mathf.Cos(angle), enemyParams.spawnRadius * Mathf.Cos(angle));
			zOffset = UnityEngine.Random.Range(-enemyParams.spawnRadius * Mathf.Sin(angle), enemyParams.spawnRadius * Mathf.Sin(angle));
			position.x = position.x + xOffset;
			position.z = position.z + zOffset;
		}

		float angle2;
		if (enemyParams.spawnType == "spawnR")
		{
			// Here x is used as a yaw in degrees, interpolated between the two positions' x
			// values. For example, x 0, target.x 90 and ct 0.5 give 45.
			angle2 = position.x + (target.x - position.x) * ct;
			// The height is dropped and the point goes onto a circle of the given radius in the XZ
			// plane. With 45 degrees and radius 10, this gives about (7.07, 0, -7.07).
			position = Quaternion.Euler(new Vector3(0, angle2, 0)) * Vector3.right * radius;
		}

		// The final point from every branch is turned about the world Y axis through the origin by
		// the given rotation in degrees.
		position = Quaternion.Euler(new Vector3(0, rotation, 0)) * position;

		Transform enemy = (Transform)UnityEngine.Object.Instantiate(enemyType, position, Quaternion.identity);
		((scriptEnemy)enemy.GetComponent(typeof(scriptEnemy))).healthMax = enemyParams.health + UnityEngine.Random.Range(0f, enemyParams.healthRange + 0);
		((scriptEnemy)enemy.GetComponent(typeof(scriptEnemy))).enemyParams = enemyParams;
		((scriptEnemy)enemy.GetComponent(typeof(scriptEnemy))).enemyID = enemyParams.enemyID;
		// Every spawned enemy is tracked, so it shows up in the lookups and in GetEnemiesLeft.
		enemies.Push(enemy);
	}

	public virtual void SpawnBoss(Transform enemyType, EnemyParams enemyParams)
	{
		Vector3 position = enemyParams.spawnPosition;
		// The boss gets the same random jitter as spawnX, but with no interpolation toward a
		// target.
		float angle = UnityEngine.Random.Range(0, 360 * Mathf.Deg2Rad);
		float xOffset = UnityEngine.Random.Range(-enemyParams.spawnRadius * Mathf.Cos(angle), enemyParams.spawnRadius * Mathf.Cos(angle));
		float zOffset = UnityEngine.Random.Range(-enemyParams.spawnRadius * Mathf.Sin(angle), enemyParams.spawnRadius * Mathf.Sin(angle));
		position.x = position.x + xOffset;
		position.z = position.z + zOffset;
		Transform boss = (Transform)UnityEngine.Object.Instantiate(enemyType, position, Quaternion.identity);
		// Boss components are checked in this order and only the first match is set up. Only
		// scriptBoss2 gets no speed values. A boss with none of the four components is still
		// placed and tracked.
		if ((bool)boss.GetComponent(typeof(scriptBoss1)))
		{
			((scriptBoss1)boss.GetComponent(typeof(scriptBoss1))).health = (float)(enemyParams.health + UnityEngine.Random.Range(0, enemyParams.healthRange + 1));
			((scriptBoss1)boss.GetComponent(typeof(scriptBoss1))).maxHealth = ((scriptBoss1)boss.GetComponent(typeof(scriptBoss1))).health;
			((scriptBoss1)boss.GetComponent(typeof(scriptBoss1))).maxSpeed = (float)enemyParams.speedMax;
			((scriptBoss1)boss.GetComponent(typeof(scriptBoss1))).movementAcc = enemyParams.speedAcc;
			((scriptBoss1)boss.GetComponent(typeof(scriptBoss1))).InitBoss();
		}
		else if ((bool)boss.GetComponent(typeof(scriptBoss2)))
		{
			((scriptBoss2)boss.GetComponent(typeof(scriptBoss2))).health = (float)(enemyParams.health + UnityEngine.Random.Range(0, enemyParams.healthRange + 1));
			((scriptBoss2)boss.GetComponent(typeof(scriptBoss2))).maxHealth = ((scriptBoss2)boss.GetComponent(typeof(scriptBoss2))).health;
			((scriptBoss2)boss.GetComponent(typeof(scriptBoss2))).InitBoss();
		}
		else if ((bool)boss.GetComponent(typeof(scriptBoss3)))
		{
			((scriptBoss3)boss.GetComponent(typeof(scriptBoss3))).health = (float)(enemyParams.health + UnityEngine.Random.Range(0, enemyParams.healthRange + 1));
			((scriptBoss3)boss.GetComponent(typeof(scriptBoss3))).maxHealth = ((scriptBoss3)boss.GetComponent(typeof(scriptBoss3))).health;
			((scriptBoss3)boss.GetComponent(typeof(scriptBoss3))).maxSpeed = (float)enemyParams.speedMax;
			((scriptBoss3)boss.GetComponent(typeof(scriptBoss3))).movementAcc = enemyParams.speedAcc;
			((scriptBoss3)boss.GetComponent(typeof(scriptBoss3))).InitBoss();
		}
		else if ((bool)boss.GetComponent(typeof(scriptBoss4)))
		{
			((scriptBoss4)boss.GetComponent(typeof(scriptBoss4))).health = (float)(enemyParams.health + UnityEngine.Random.Range(0, enemyParams.healthRange + 1));
			((scriptBoss4)boss.GetComponent(typeof(scriptBoss4))).maxHealth = ((scriptBoss4)boss.GetComponent(typeof(scriptBoss4))).health;
			((scriptBoss4)boss.GetComponent(typeof(scriptBoss4))).maxSpeed = (float)enemyParams.speedMax;
			((scriptBoss4)boss.GetComponent(typeof(scriptBoss4))).movementAcc = enemyParams.speedAcc;
			((scriptBoss4)boss.GetComponent(typeof(scriptBoss4))).InitBoss();
		}

		// The boss joins the same list as ordinary enemies, so getNearestEnemy has to skip it by
		// its tag.
		enemies.Push(boss);
	}

	public virtual void Add(Transform enemy)
	{
		enemies.Push(enemy);
	}

	public virtual void Destroy(GameObject enemy)
	{
		int i = 0;
		for (i = 0; i < enemies.length; i++)
		{
			// Only the first matching entry is removed. If there is no match, the list is left as
			// it is. The GameObject itself is not destroyed here.
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(enemies[i], enemy.transform))
			{
				enemies.RemoveAt(i);
				break;
			}
		}
	}

	public virtual void killAllEnemies()
	{
		int i = 0;
		// The loop walks a copy, so changes made to enemies while the Die calls run do not shift
		// the indices it is stepping through.
		UnityScript.Lang.Array enemyList = new UnityScript.Lang.Array();
		for (i = 0; i < enemies.length; i++)
		{
			enemyList.Push(enemies[i]);
		}

		for (i = 0; i < enemyList.length; i++)
		{
			((scriptEnemy)(enemyList[i] as Transform).GetComponent(typeof(scriptEnemy))).Die(false, null);
		}
	}

	public virtual Transform getNearestEnemy()
	{
		if (enemies.length == 0)
		{
			return null;
		}

		Transform player = GameManager.getInstance().player;
		Transform foundEnemy = null;
		// Enemies 1000 units or more from the player are never chosen, and the method then returns
		// null.
		float minDistance = 1000;
		int index = -1;
		int i = 0;
		for (i = 0; i < enemies.length; i++)
		{
			foundEnemy = enemies[i] as Transform;
			// Entries whose objects no longer exist test false and are skipped.
			if ((bool)foundEnemy)
			{
				if (foundEnemy.gameObject.tag == "boss")
				{
					continue;
				}

				if (UnityEngine.Vector3.Distance(foundEnemy.position, player.position) < minDistance)
				{
					minDistance = UnityEngine.Vector3.Distance(foundEnemy.position, player.position);
					index = i;
				}
			}
		}

		return index != -1 ? enemies[index] as Transform : null;
	}

	public virtual Transform getFurthestEnemy()
	{
		if (enemies.length == 0)
		{
			return null;
		}

		Transform player = GameManager.getInstance().player;
		Transform foundEnemy = null;
		// The search starts at 0, so an enemy exactly on the player's position is never returned.
		// Unlike getNearestEnemy, bosses are included.
		float maxDistance = 0;
		int index = -1;
		int i = 0;
		for (i = 0; i < enemies.length; i++)
		{
			object entry = enemies[i];
			if (!(entry is Transform))
			{
				// Entries that are not Transforms are converted through the Boo runtime before
				// use.
				entry = ((Transform)RuntimeServices.Coerce(entry, typeof(Transform)));
			}

			foundEnemy = ((Transform)entry);
			if ((bool)foundEnemy)
			{
				if (UnityEngine.Vector3.Distance(foundEnemy.position, player.position) > maxDistance)
				{
					maxDistance = UnityEngine.Vector3.Distance(foundEnemy.position, player.position);
					index = i;
				}
			}
		}

		if (index == -1)
		{
			return null;
		}

		object furthest = enemies[index];
		if (!(furthest is Transform))
		{
			furthest = ((Transform)RuntimeServices.Coerce(furthest, typeof(Transform)));
		}

		return ((Transform)furthest);
	}

	public virtual Transform getNearestEnemyFrom(Transform origin)
	{
		if (enemies.length == 0)
		{
			return null;
		}

		Transform foundEnemy = null;
		// This works like getNearestEnemy, but measures from the given origin, and boss-tagged
		// entries are not skipped.
		float minDistance = 1000;
		int index = -1;
		int i = 0;
		for (i = 0; i < enemies.length; i++)
		{
			foundEnemy = enemies[i] as Transform;
			if ((bool)foundEnemy)
			{
				if (UnityEngine.Vector3.Distance(foundEnemy.position, origin.position) < minDistance)
				{
					minDistance = UnityEngine.Vector3.Distance(foundEnemy.position, origin.position);
					index = i;
				}
			}
		}

		return index != -1 ? enemies[index] as Transform : null;
	}

	public virtual int GetEnemiesLeft()
	{
		// This counts list entries, including any whose objects no longer exist but have not been
		// removed through Destroy.
		return enemies.length;
	}

	public virtual Transform GetNearestSlime(Transform slime)
	{
		if (enemies.length == 0)
		{
			return null;
		}

		Transform foundEnemy = null;
		float minDistance = 1000;
		int index = -1;
		int i = 0;
		for (i = 0; i < enemies.length; i++)
		{
			object entry = enemies[i];
			if (!(entry is Transform))
			{
				entry = ((Transform)RuntimeServices.Coerce(entry, typeof(Transform)));
			}

			foundEnemy = ((Transform)entry);
			if ((bool)foundEnemy)
			{
				// Only enemies with a scriptMoveEnemy20 component are considered, and the slime
				// passed in is skipped, so it never finds itself.
				if (foundEnemy.GetComponent(typeof(scriptMoveEnemy20)) != null)
				{
					if (slime == foundEnemy)
					{
						continue;
					}

					if (UnityEngine.Vector3.Distance(foundEnemy.position, slime.position) < minDistance)
					{
						minDistance = UnityEngine.Vector3.Distance(foundEnemy.position, slime.position);
						index = i;
					}
				}
			}
		}

		return index != -1 ? enemies[index] as Transform : null;
	}

	public virtual void Main()
	{
	}
}

/*
 * Counts spawnTimer down and, once it runs out, creates a new spawnType enemy at this position,
 * gives it pSpawnHealth and speed settings, registers it with the enemy manager and then has its
 * own scriptEnemy die. DamageLogic and Update also share a short hit flash. DamageLogic swaps the
 * hit material onto body and clears hitShown, and Update then restores mainMat on the second frame
 * after that. Start must run first so that mainMat holds the body's own material.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class scriptMoveEnemy31 : MonoBehaviour
{
	public Transform spawnType;

	public float spawnTimer = 3f;

	public bool hitShown;

	public Material mainMat;

	public Transform body;

	public float pSpawnHealth = 250f;

	public float pSpawnSpeed = 12f;

	public virtual void Start()
	{
		// Cached so Update can compare by reference and tell whether the hit material is currently
		// on the body.
		mainMat = body.GetComponent<Renderer>().material;
	}

	public virtual void Update()
	{
		var timeFactor = Mathf.Max(0f, ((scriptEnemy)GetComponent(typeof(scriptEnemy))).timeFactor);
		spawnTimer -= Time.deltaTime;
		if (spawnTimer <= 0f)
		{
			var spawn = (Transform)Instantiate(spawnType, this.transform.position, this.transform.rotation);
			// Flattens the copy onto the y = 0 plane, whatever this object's height.
			spawn.transform.position = new Vector3(spawn.transform.position.x, 0f, spawn.transform.position.z);
			((scriptEnemy)spawn.GetComponent(typeof(scriptEnemy))).healthMax = ((scriptEnemy)spawn.GetComponent(typeof(scriptEnemy))).health = pSpawnHealth;
			((scriptEnemy)spawn.GetComponent(typeof(scriptEnemy))).isSpawning = false;
			((scriptMoveEnemy30)spawn.GetComponent(typeof(scriptMoveEnemy30))).maxSpeed = pSpawnSpeed;
			((scriptMoveEnemy30)spawn.GetComponent(typeof(scriptMoveEnemy30))).minSpeed = 4f;
			((scriptMoveEnemy30)spawn.GetComponent(typeof(scriptMoveEnemy30))).accSpeed = 4f;
			((scriptMoveEnemy30)spawn.GetComponent(typeof(scriptMoveEnemy30))).Variance();
			// The manager must know about the spawn before this enemy dies on the next line.
			GameManager.getInstance().enemyManager.Add(spawn);
			((scriptEnemy)GetComponent(typeof(scriptEnemy))).Die(false, null);
		}
		// The first frame after a hit only marks it as shown, so the flash stays on for that frame
		// and is removed on the next.
		if (body.GetComponent<Renderer>().material != mainMat)
		{
			if (!hitShown)
			{
				hitShown = true;
			}
			else
			{
				body.GetComponent<Renderer>().material = mainMat;
			}
		}
	}

	public virtual float DamageLogic(float pfDamage)
	{
		if (pfDamage > 0f)
		{
			// Loaded by name from a Resources folder on every damaging hit; zero or negative
			// damage leaves the material as it is.
			var material = (Resources.Load("hitMaterial") as Material);
			body.GetComponent<Renderer>().material = material;
			hitShown = false;
		}
		return pfDamage;
	}

	public virtual void DieLogic()
	{
	}

	public virtual void Variance()
	{
	}
}

/*
 * Drives a tumbling slime enemy that drifts in a straight line, bounces inward off the arena edge
 * and reacts to hits. Start aims it at a random point. Update moves it, speeds it up on each
 * bounce and lets it decay back to minSpeed, tumbles it and wobbles its sphere. DamageLogic drops
 * slime and may split off a copy with halved maximum health and this script's speed settings. The
 * shared scriptEnemy fields health, maxScale and timeFactor tie these steps together.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

#pragma warning disable 108
[Serializable]
public class scriptMoveEnemy16 : MonoBehaviour
{
	public float movementSpeed = 2f;

	public float maxSpeed = 10f;

	public float minSpeed = 3f;

	public float accSpeed = 2f;

	public float direction;

	public Vector3 directionV = default(Vector3);

	public float rotationSpeed = 100f;

	public float rotationDir;

	public float worldRange = 24f;

	public int iSplitChildren;

	public Transform splitPartType;

	public int phase;

	public Transform explosion;

	public Transform[] spheres;

	public float slimebombTimer;

	public float slimebombDelay = 0.3f;

	public float slimeTimer;

	public float slimeSpeed = 2f;

	public virtual void Start()
	{
		Vector3 target;
		if (phase == 0)
		{
			// Phase 0 spawns aim at a point within 16 units of the centre on the ground plane.
			target = new Vector3(UnityEngine.Random.Range(-16f, 16f), 0, UnityEngine.Random.Range(-16f, 16f));
			directionV = (target - transform.position).normalized;
		}
		else if (RuntimeServices.EqualityOperator(directionV, null))
		{
			target = new Vector3(UnityEngine.Random.Range(-worldRange, worldRange), 0, UnityEngine.Random.Range(-worldRange, worldRange));
			directionV = (target - transform.position).normalized;
		}
		// The tumble axis lies in the XZ plane at this random angle, and Update splits
		// rotationSpeed between x and z by its cosine and sine.
		rotationDir = UnityEngine.Random.Range(0, (float)(2.0 * Math.PI));
		rotationSpeed = UnityEngine.Random.Range(50, 100);
	}

	/// <summary>
	/// Rounds 1 + health/100 to the nearest half: health 30 gives 1.3*2 = 2.6, which rounds to 3
	/// and halves to 1.5.
	/// </summary>
	public virtual void initSize()
	{
		((scriptEnemy)GetComponent(typeof(scriptEnemy))).maxScale = Mathf.Round((1f + ((scriptEnemy)GetComponent(typeof(scriptEnemy))).health * 0.01f) * 2f) / 2f;
	}

	public virtual void setSplit(int piSplit)
	{
		iSplitChildren = piSplit;
	}

	public virtual void Update()
	{
		float timeFactor = Mathf.Max(0, ((scriptEnemy)GetComponent(typeof(scriptEnemy))).timeFactor);

		Transform player = GameManager.getInstance().player;

		float centreDistance = Vector3.Distance(base.transform.position, Vector3.zero);
		// Bouncing starts only once the enemy is within worldRange-1, so it can fly in from
		// outside without being reflected.
		if (phase == 0 && centreDistance < worldRange - 1f)
		{
			phase = 1;
		}
		if (phase == 1 && centreDistance > worldRange)
		{
			// Mirrors the heading off the outward radial normal, takes one extra step along the
			// new heading, and adds 2 to the speed, capped at 12.
			directionV = Vector3.Reflect(directionV, base.transform.position.normalized);
			base.transform.Translate(movementSpeed * directionV * Time.deltaTime * timeFactor, Space.World);
			movementSpeed = Mathf.Min(movementSpeed + 2, 12f);
		}
		Vector3 step = movementSpeed * directionV * Time.deltaTime * timeFactor;
		base.transform.Translate(step, Space.World);
		if (phase == 1 && movementSpeed > minSpeed)
		{
			// The decay uses raw deltaTime rather than timeFactor.
			movementSpeed = Mathf.Max(minSpeed, movementSpeed - accSpeed * Time.deltaTime);
		}
		float rotX = rotationSpeed * Time.deltaTime * timeFactor * Mathf.Cos(rotationDir);
		float rotZ = rotationSpeed * Time.deltaTime * timeFactor * Mathf.Sin(rotationDir);
		base.transform.Rotate(new Vector3(rotX, 0, rotZ));
		slimeTimer += Time.deltaTime * slimeSpeed;
		// The three axes swing with phase offsets of about a quarter and a half turn: x and z move
		// between 1.0 and 1.4 in opposite phase, and y between 1.1 and 1.3.
		spheres[0].localScale = new Vector3(1.2f + Mathf.Sin(slimeTimer) * 0.2f, 1.2f + Mathf.Sin(slimeTimer + 1.57f) * 0.1f, 1.2f + Mathf.Sin(slimeTimer + 3.14f) * 0.2f);
		slimebombTimer += Time.deltaTime;
	}

	public virtual object DamageLogic(object pfDamage)
	{
		// A hit within slimebombDelay of the last slime bomb only triggers the size update at the
		// end.
		if (slimebombTimer > slimebombDelay)
		{
			Transform slimeBomb = (Transform)UnityEngine.Object.Instantiate(explosion, base.transform.position - new Vector3(0, 0.3f, 0), Quaternion.Euler(-90, 0, 0));

			((scriptEnemySlime)slimeBomb.GetComponent(typeof(scriptEnemySlime))).damage = 0.4f;
			slimebombTimer = 0f;
			// Each split costs the parent one count, while the child starts with two fewer. A
			// parent with 4 can split at most four times, and its first child, starting at 2, at
			// most twice, as long as health stays above 50.
			if (((scriptEnemy)GetComponent(typeof(scriptEnemy))).health > 50 && iSplitChildren > 0)
			{
				Transform childType = GameManager.getInstance().enemyManager.enemyTypes[15];

				Transform child = (Transform)UnityEngine.Object.Instantiate(childType, base.transform.position, Quaternion.identity);

				Vector3 childDirection = new Vector3(UnityEngine.Random.Range(-1f, 1f), 0, UnityEngine.Random.Range(-1f, 1f)).normalized;
				((scriptMoveEnemy16)child.GetComponent(typeof(scriptMoveEnemy16))).directionV = childDirection;
				// Pushes the child out from the centre, along its new heading, by a sixth of the
				// parent's current size.
				float offset = ((scriptEnemy)GetComponent(typeof(scriptEnemy))).maxScale / 6f;
				child.transform.Translate(childDirection * offset);
				((scriptMoveEnemy16)child.GetComponent(typeof(scriptMoveEnemy16))).setSplit(iSplitChildren - 2);
				((scriptMoveEnemy16)child.GetComponent(typeof(scriptMoveEnemy16))).maxSpeed = movementSpeed + UnityEngine.Random.Range(1f, 2f);
				((scriptMoveEnemy16)child.GetComponent(typeof(scriptMoveEnemy16))).minSpeed = minSpeed;
				((scriptMoveEnemy16)child.GetComponent(typeof(scriptMoveEnemy16))).accSpeed = accSpeed;
				((scriptMoveEnemy16)child.GetComponent(typeof(scriptMoveEnemy16))).movementSpeed = ((scriptMoveEnemy16)child.GetComponent(typeof(scriptMoveEnemy16))).maxSpeed;
				child.transform.Rotate(UnityEngine.Random.Range(0, Mathf.PI), UnityEngine.Random.Range(0, Mathf.PI), UnityEngine.Random.Range(0, Mathf.PI));
				((scriptEnemy)GetComponent(typeof(scriptEnemy))).health = ((scriptEnemy)GetComponent(typeof(scriptEnemy))).health * 0.8f;
				((scriptEnemy)child.GetComponent(typeof(scriptEnemy))).healthMax = ((scriptEnemy)GetComponent(typeof(scriptEnemy))).healthMax / 2;
				((scriptEnemy)child.GetComponent(typeof(scriptEnemy))).health = ((scriptEnemy)child.GetComponent(typeof(scriptEnemy))).healthMax;
				((scriptEnemy)child.GetComponent(typeof(scriptEnemy))).isSpawning = false;
				((scriptMoveEnemy16)child.GetComponent(typeof(scriptMoveEnemy16))).initSize();
				GameManager.getInstance().enemyManager.Add(child);
				if ((bool)splitPartType)
				{
					UnityEngine.Object.Instantiate(splitPartType, base.transform.position, base.transform.rotation);
				}
				iSplitChildren--;
				// The parent's health was cut to 80% just above, so its size is recomputed.
				initSize();
			}
		}
		((scriptEnemy)GetComponent(typeof(scriptEnemy))).maxScale = Mathf.Round((1f + ((scriptEnemy)GetComponent(typeof(scriptEnemy))).health * 0.01f) * 2f) / 2f;
		// Damage passes through unchanged, and the size recalculation before this line uses health
		// as it stands when the method runs.
		return pfDamage;
	}

	public virtual void DieLogic()
	{
		if ((bool)splitPartType)
		{
			UnityEngine.Object.Instantiate(splitPartType, transform.position, transform.rotation);
		}
	}
}

/*
 * Controls a boss whose string state in Update cycles through three stages. It dashes out to a
 * random point on a ring of radius worldRange, returns inside radius 20, then circles the origin
 * for a timed attack. In phase 0, both turrets track the player and fire bursts of
 * scriptEnemyShot1 shots during "move" and "attack1". Each frame also updates the camera's boss
 * indicator and health bar. When damage brings health to zero, Die spawns effects, a possible
 * pickup and score, then unregisters the boss.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public class scriptBossacopy : MonoBehaviour
{
	public float health;

	public float maxHealth;

	public float scorevalue;

	public Transform explosion;

	public Transform textType;

	public GameObject turretL;

	public GameObject turretR;

	public int phase;

	/// <summary>
	/// The order is target, move, target2, move2, attack1, then target again. target and target2
	/// each last one frame, because they only pick a point. Any other value leaves the boss idle.
	/// </summary>
	public string state;

	public float phaseTimer;

	public float phaseDuration;

	public float movementSpeed;

	public float maxSpeed;

	public float movementAcc;

	public float rotSpeed;

	public float turnSpeed;

	public float direction;

	public Vector3 dirvector;

	public float worldRange;

	public Vector3 moveTarget;

	public Transform shotType;

	public BossTurret[] turrets;

	public scriptBossacopy()
	{
		// Damage ignores hits while health is zero or below, so with this default of -1 the boss
		// takes no damage until health is given a positive value.
		health = -1f;
		maxHealth = -1f;
		scorevalue = 10000f;
		state = "target";
		phaseDuration = 10f;
		movementSpeed = 2f;
		maxSpeed = 12f;
		movementAcc = 0.1f;
		rotSpeed = 2f;
		turnSpeed = 0.1f;
		worldRange = 32f;
	}

	public virtual void Start()
	{
		direction = 0f;
		turrets = new BossTurret[2];
		BossTurret turret = null;
		turret = new BossTurret();
		turret.turret = turretL.transform;
		turret.position = Vector3.zero;
		turrets[0] = turret;
		turret = new BossTurret();
		turret.turret = turretR.transform;
		turret.position = Vector3.zero;
		turrets[1] = turret;
	}

	public virtual void OnGUI()
	{
	}

	public virtual void Update()
	{
		Vector3 lookDir = default(Vector3);
		float targetX = default(float);
		float targetZ = default(float);
		float distanceFromCenter = default(float);
		Vector3 movement = default(Vector3);
		Transform player = GameManager.getInstance().player;
		if (state == "target")
		{
			direction = Quaternion.LookRotation(Vector3.zero - this.transform.position, Vector3.up).eulerAngles.y;
			direction = direction + Mathf.PI + Random.Range(-90, 90);
			// The angle in degrees is turned into a point on the worldRange circle, with sine for
			// X and cosine for Z, so an angle of 90 gives (32, 0, 0).
			targetX = worldRange * Mathf.Sin(direction * Mathf.Deg2Rad);
			targetZ = worldRange * Mathf.Cos(direction * Mathf.Deg2Rad);
			moveTarget = new Vector3(targetX, 0f, targetZ);
			state = "move";
		}
		else if (state == "move")
		{
			if (!(Vector3.Distance(this.transform.position, moveTarget) <= movementSpeed))
			{
				// Speeds up by movementAcc every frame, capped at three times maxSpeed, which is 36.
				movementSpeed = Mathf.Clamp(movementSpeed + movementAcc * 1f, 0f, maxSpeed * 3f);
			}
			else if (!(Vector3.Distance(this.transform.position, moveTarget) >= movementSpeed))
			{
				// Within one speed-unit of the target it slows by movementAcc per frame, capped at
				// twice maxSpeed. At exactly that distance, neither branch changes the speed.
				movementSpeed = Mathf.Clamp(movementSpeed - movementAcc * 1f, 0f, maxSpeed * 2f);
			}
			movement = movementSpeed * Time.deltaTime * (moveTarget - this.transform.position).normalized;
			this.transform.Translate(movement, Space.World);
			distanceFromCenter = Vector3.Distance(this.transform.position, Vector3.zero);
			// The switch to target2 waits until the boss has passed worldRange (32 by default)
			// from the origin, not until it reaches moveTarget.
			if (!(distanceFromCenter <= worldRange))
			{
				state = "target2";
			}
			lookDir = (moveTarget - this.transform.position).normalized;
			this.transform.rotation = Quaternion.RotateTowards(this.transform.rotation, Quaternion.LookRotation(lookDir, Vector3.up), 180f * Time.deltaTime);
		}
		else if (state == "target2")
		{
			// This point lies on a radius-20 circle, using cosine for X and sine for Z of the
			// stored direction.
			targetX = 20f * Mathf.Cos(direction);
			targetZ = 20f * Mathf.Sin(direction);
			moveTarget = new Vector3(targetX, 0f, targetZ);
			state = "move2";
		}
		else if (state == "move2")
		{
			if (!(Vector3.Distance(this.transform.position, moveTarget) <= movementSpeed))
			{
				movementSpeed = Mathf.Clamp(movementSpeed + movementAcc, 0f, maxSpeed);
			}
			else if (!(Vector3.Distance(this.transform.position, moveTarget) >= movementSpeed))
			{
				movementSpeed = Mathf.Clamp(movementSpeed - movementAcc * 1f, 0f, maxSpeed);
			}
			movement = movementSpeed * Time.deltaTime * (moveTarget - this.transform.position).normalized;
			this.transform.Translate(movement, Space.World);
			distanceFromCenter = Vector3.Distance(this.transform.position, Vector3.zero);
			if (!(distanceFromCenter >= 20f))
			{
				phaseTimer = 0f;
				phaseDuration = 7f;
				state = "attack1";
			}
			lookDir = (moveTarget - this.transform.position).normalized;
			this.transform.rotation = Quaternion.RotateTowards(this.transform.rotation, Quaternion.LookRotation(lookDir, Vector3.up), 360f * Time.deltaTime);
		}
		else if (state == "attack1")
		{
			phaseTimer += Time.deltaTime;
			if (!(phaseTimer <= phaseDuration))
			{
				state = "target";
			}
			// Crossing the position with up gives a horizontal tangent, so the boss circles the
			// origin at 4 units per second. At (10, 0, 0) it moves along (0, 0, 1).
			lookDir = Vector3.Cross(this.transform.position, Vector3.up).normalized;
			this.transform.Translate(lookDir * Time.deltaTime * 4f, Space.World);
			lookDir = (Vector3.zero - this.transform.position).normalized;
			this.transform.rotation = Quaternion.RotateTowards(this.transform.rotation, Quaternion.LookRotation(lookDir, Vector3.up), 90f * Time.deltaTime);
		}
		Transform shot = null;
		if (phase == 0)
		{
			if (state == "move")
			{
				int i = 0;
				BossTurret[] moveTurrets = turrets;
				int moveCount = moveTurrets.Length;
				while (i < moveCount)
				{
					moveTurrets[i].shotTimer = moveTurrets[i].shotTimer + Time.deltaTime;
					// During move the cycle restarts shotTimer at 0.2, not 0, so each burst window
					// is 0.2 seconds shorter than in attack1.
					if (!(moveTurrets[i].shotTimer <= moveTurrets[i].shotDelay))
					{
						moveTurrets[i].shotTimer = 0.2f;
						moveTurrets[i].shotBurstTimer = 0f;
					}
					if (!(moveTurrets[i].shotTimer >= moveTurrets[i].shotBurstDuration))
					{
						// The burst timer runs at half speed while moving. Each time it reaches
						// shotBurst, one shot fires and only shotBurst is subtracted, so any
						// surplus carries into the next shot.
						moveTurrets[i].shotBurstTimer = moveTurrets[i].shotBurstTimer + Time.deltaTime / 2f;
						if (!(moveTurrets[i].shotBurstTimer < moveTurrets[i].shotBurst))
						{
							shot = (Transform)Object.Instantiate((Object)shotType, moveTurrets[i].turret.position, moveTurrets[i].turret.rotation);
							((scriptEnemyShot1)shot.GetComponent(typeof(scriptEnemyShot1))).shotSpeed = moveTurrets[i].shotSpeed;
							moveTurrets[i].shotBurstTimer = moveTurrets[i].shotBurstTimer - moveTurrets[i].shotBurst;
						}
					}
					i++;
				}
			}
			if (state == "attack1")
			{
				int j = 0;
				BossTurret[] attackTurrets = turrets;
				int attackCount = attackTurrets.Length;
				while (j < attackCount)
				{
					attackTurrets[j].shotTimer = attackTurrets[j].shotTimer + Time.deltaTime;
					if (!(attackTurrets[j].shotTimer <= attackTurrets[j].shotDelay))
					{
						attackTurrets[j].shotTimer = 0f;
						attackTurrets[j].shotBurstTimer = 0f;
					}
					if (!(attackTurrets[j].shotTimer >= attackTurrets[j].shotBurstDuration))
					{
						attackTurrets[j].shotBurstTimer = attackTurrets[j].shotBurstTimer + Time.deltaTime;
						if (!(attackTurrets[j].shotBurstTimer < attackTurrets[j].shotBurst))
						{
							shot = (Transform)Object.Instantiate((Object)shotType, attackTurrets[j].turret.position, attackTurrets[j].turret.rotation);
							((scriptEnemyShot1)shot.GetComponent(typeof(scriptEnemyShot1))).shotSpeed = attackTurrets[j].shotSpeed;
							attackTurrets[j].shotBurstTimer = attackTurrets[j].shotBurstTimer - attackTurrets[j].shotBurst;
						}
					}
					j++;
				}
			}
			lookDir = (player.position - turretL.transform.position).normalized;
			// At 1800 degrees per second the turrets turn up to 30 degrees per frame at 60 fps.
			turretL.transform.rotation = Quaternion.RotateTowards(turretL.transform.rotation, Quaternion.LookRotation(lookDir, Vector3.up), 1800f * Time.deltaTime);
			lookDir = (player.position - turretR.transform.position).normalized;
			turretR.transform.rotation = Quaternion.RotateTowards(turretR.transform.rotation, Quaternion.LookRotation(lookDir, Vector3.up), 1800f * Time.deltaTime);
			Debug.Log((object)"rotate");
		}
		// The first object tagged MainCamera is looked up every frame and given the boss position
		// and the fraction health / maxHealth.
		GameObject mainCamera = GameObject.FindGameObjectsWithTag("MainCamera")[0];
		((scriptCamera)mainCamera.GetComponent(typeof(scriptCamera))).showIndicator(true, this.transform.position);
		((scriptCamera)mainCamera.GetComponent(typeof(scriptCamera))).showBossHealth(true, health / maxHealth);
	}

	public virtual void Damage(float pfDamage)
	{
		// Once health is at or below zero, further hits do nothing, so this path calls Die at most
		// once.
		if (!(health <= 0f))
		{
			health -= pfDamage;
			if (!(health > 0f))
			{
				Die(true);
			}
		}
	}

	public virtual void Die(bool withScore)
	{
		if ((bool)explosion)
		{
			Object.Instantiate((Object)explosion, this.transform.position, this.transform.rotation);
		}
		if (withScore)
		{
			Transform pickup = null;
			float roll = Random.Range(0f, 100f);
			// Rolls 0 to 100 for the pickup. Above 60 gives index 0, above 50 index 1, above 48
			// index 2, above 45 index 3, above 44.5 index 5, and 44.5 or less gives none.
			pickup = ((!(roll <= 60f)) ? GameManager.getInstance().pickupType[0] : ((!(roll <= 50f)) ? GameManager.getInstance().pickupType[1] : ((!(roll <= 48f)) ? GameManager.getInstance().pickupType[2] : ((!(roll <= 45f)) ? GameManager.getInstance().pickupType[3] : ((!(roll <= 44.5f)) ? GameManager.getInstance().pickupType[5] : null)))));
			if ((bool)pickup)
			{
				Object.Instantiate((Object)pickup, this.transform.position, this.transform.rotation);
			}
			if ((bool)textType)
			{
				Transform scoreText = (Transform)Object.Instantiate((Object)textType, this.transform.position, Quaternion.Euler(90f, 0f, 0f));
				scriptTextScore textScore = (scriptTextScore)(object)scoreText.GetComponent(typeof(scriptTextScore));
				textScore.setValue((object)(scorevalue * GameManager.multiplier));
			}
			// Score is scorevalue times the multiplier, truncated to int, so 10000 at a multiplier
			// of 1.5 adds 15000.
			GameManager.getInstance().addScore((int)(scorevalue * GameManager.multiplier), false);
			GameManager.getInstance().addKill(1);
		}
		GameManager.getInstance().enemyManager.Destroy(this.gameObject);
		Object.Destroy((Object)this.gameObject);
	}
}

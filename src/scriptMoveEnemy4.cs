/*
 * Drives an enemy through a repeating cycle held in the string state: "target", "move", "break",
 * "attack". It picks a point near the player, speeds toward it, brakes to a stop, then sweeps a
 * burst of shots through a full circle before picking a new point. timeFactor scales only the
 * distance moved per frame. Acceleration, braking and attack timing use plain Time.deltaTime. The
 * AudioSource plays while moving, its volume follows the speed, and it stops when the attack
 * begins.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class scriptMoveEnemy4 : MonoBehaviour
{
	public float movementSpeed = 2f;

	public float maxSpeed = 10f;

	public float minSpeed = 3f;

	public float accSpeed = 2f;

	public float rotSpeed = 2f;

	public float turnSpeed = 0.1f;

	public Vector3 directionV;

	public Vector3 targetVector;

	public string state = "target";

	public Transform shotType;

	public float shotSpeed = 10f;

	/// <summary>
	/// Set on entering "attack" and points from the player toward this enemy, so the sweep starts
	/// facing away from the player.
	/// </summary>
	private Vector3 attackDir;

	private float attackDelay = 0.1f;

	private float attackWait;

	private float attackTurn = 360f;

	private float attackRotation;

	private float attackTimer;

	private float stateTimer;

	public virtual void Start()
	{
		var player = GameManager.getInstance().player;
		targetVector = player.position;
		directionV = player.position - this.transform.position;
	}

	public virtual void Update()
	{
		var timeFactor = Mathf.Max(0f, ((scriptEnemy)GetComponent(typeof(scriptEnemy))).timeFactor);
		var step = new Vector3();
		var player = GameManager.getInstance().player;
		if (state == "target")
		{
			// Integer Random.Range excludes its upper bound, so each offset is -10 to 9 units
			// around the player.
			targetVector = (player.position + new Vector3(UnityEngine.Random.Range(-10, 10), 0f, UnityEngine.Random.Range(-10, 10)));
			targetVector.y = 0f;
			state = "move";
			GetComponent<AudioSource>().Play();
		}
		if (state == "move")
		{
			movementSpeed = Mathf.Clamp(movementSpeed + accSpeed * Time.deltaTime, 0f, maxSpeed);
			// Braking starts when the remaining distance falls below the current speed value. At
			// speed 10 that means within 10 units.
			if (Vector3.Distance(this.transform.position, targetVector) < movementSpeed)
			{
				state = "break";
			}
			step = movementSpeed * Time.deltaTime * (targetVector - this.transform.position).normalized * timeFactor;
			this.transform.Translate(step, Space.World);
			GetComponent<AudioSource>().volume = Mathf.Min(1f, 0f + movementSpeed / maxSpeed);
		}
		if (state == "break")
		{
			// Braking is twice as fast as acceleration. From 10 with accSpeed 2 it takes about 2.5
			// s to fall to 0.2.
			movementSpeed = Mathf.Clamp(movementSpeed - accSpeed * 2f * Time.deltaTime, 0f, maxSpeed);
			if (movementSpeed <= 0.2f)
			{
				movementSpeed = 0f;
				// Starting the timer at attackDelay makes the first shot fire on the first firing
				// frame.
				attackTimer = attackDelay;
				stateTimer = 0f;
				// Start angle -30 to 29 degrees, so the sweep up to 360 covers about 330 to 390
				// degrees.
				attackRotation = UnityEngine.Random.Range(-30, 30);
				state = "attack";
				var playerPosition = player.position;
				playerPosition.y = 0f;
				attackDir = -(playerPosition - this.transform.position);
				GetComponent<AudioSource>().Stop();
			}
			// Still heads toward targetVector, so an overshoot while braking pulls the enemy back.
			step = movementSpeed * Time.deltaTime * (targetVector - this.transform.position).normalized * timeFactor;
			this.transform.Translate(step, Space.World);
			GetComponent<AudioSource>().volume = Mathf.Min(1f, 0f + movementSpeed / maxSpeed);
		}
		if (state == "attack")
		{
			stateTimer += Time.deltaTime;
			// attackWait starts at 0, and Variance only scales it, so firing begins at once unless
			// a value is set elsewhere.
			if (stateTimer > attackWait)
			{
				var aim = (Quaternion.Euler(0f, attackRotation, 0f) * attackDir);
				if (attackTimer >= attackDelay)
				{
					// Spawned half a unit out along the aim so the shot starts clear of this
					// enemy's position.
					var shot = (Transform)Instantiate(shotType, this.transform.position + aim.normalized * 0.5f, Quaternion.LookRotation(aim, Vector3.up));
					((scriptEnemyShot1)shot.GetComponent(typeof(scriptEnemyShot1))).shotSpeed = shotSpeed;
					attackTimer = 0f;
				}
				// At 360 degrees per second, a sweep from 0 lasts one second and releases a shot
				// every attackDelay (about ten at 0.1).
				attackRotation += attackTurn * Time.deltaTime;
				attackTimer += Time.deltaTime;
				if (attackRotation >= 360f)
				{
					state = "target";
				}
			}
		}
	}

	/// <summary>
	/// Each tuning value is scaled by its own independent random factor between 0.9 and 1.1.
	/// </summary>
	public virtual void Variance()
	{
		turnSpeed *= UnityEngine.Random.Range(0.9f, 1.1f);
		maxSpeed *= UnityEngine.Random.Range(0.9f, 1.1f);
		minSpeed *= UnityEngine.Random.Range(0.9f, 1.1f);
		accSpeed *= UnityEngine.Random.Range(0.9f, 1.1f);
		attackDelay *= UnityEngine.Random.Range(0.9f, 1.1f);
		attackWait *= UnityEngine.Random.Range(0.9f, 1.1f);
	}

	public virtual object DamageLogic(object pfDamage)
	{
		return pfDamage;
	}

	public virtual void DieLogic()
	{
	}
}

/*
 * Moves an enemy forward along its own facing and steers it toward or away from the player. A band
 * between proximityNear and proximityFar decides which. state 1 chases and fires paired side
 * shots, and state 2 retreats at up to twice maxSpeed. Between the two distances the state does
 * not change, so the enemy keeps whichever behaviour it last had. Sharp turns slow it toward
 * minSpeed and hold fire. The audio pitch follows speed relative to maxSpeed, so it can reach 2
 * while retreating.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class scriptMoveEnemy5 : MonoBehaviour
{
	public float rotSpeed = 2f;

	public float turnSpeed = 0.1f;

	public Vector3 directionV;

	public float worldRange = 24f;

	public int state = 1;

	public float movementSpeed = 2f;

	public float maxSpeed = 10f;

	public float minSpeed = 3f;

	public float accSpeed = 2f;

	public float proximityNear = 8f;

	public float proximityFar = 20f;

	public Transform shotType;

	public float shotTimer;

	public float shotDelay = 2f;

	/// <summary>
	/// Alternates 0 and 1 to choose which side of the enemy the next shot leaves from.
	/// </summary>
	public int shotSide;

	public virtual void Start()
	{
		var player = GameManager.getInstance().player;
		var playerPosition = player.position;
		playerPosition.y = 0f;
		directionV = (playerPosition - this.transform.position).normalized;
	}

	public virtual void Update()
	{
		var timeFactor = Mathf.Max(0f, ((scriptEnemy)GetComponent(typeof(scriptEnemy))).timeFactor);
		var player = GameManager.getInstance().player;
		var playerPosition = player.position;
		playerPosition.y = 0f;
		var toPlayer = (playerPosition - this.transform.position).normalized;
		// Zeroing y and normalising again keeps the heading horizontal even when this enemy sits
		// above or below y = 0.
		toPlayer.y = 0f;
		toPlayer.Normalize();
		var z = movementSpeed * Time.deltaTime * timeFactor;
		// Translate with three floats moves in local space, so the enemy always travels along the
		// way it faces.
		this.transform.Translate(0f, 0f, z);
		// Measured against the player's full position, including height, unlike the flattened
		// toPlayer.
		if (Vector3.Distance(this.transform.position, player.position) > proximityFar)
		{
			state = 1;
		}
		if (Vector3.Distance(this.transform.position, player.position) < proximityNear)
		{
			state = 2;
		}
		var oldRotation = this.transform.rotation;
		Quaternion targetRotation = default(Quaternion);
		if (state == 1)
		{
			targetRotation = Quaternion.LookRotation(Quaternion.Euler(0f, 0f, 0f) * toPlayer * 1f, Vector3.up);
			// The turn per frame is capped at turnSpeed * deltaTime degrees, so the default 0.1
			// gives a very slow turn.
			this.transform.rotation = Quaternion.RotateTowards(this.transform.rotation, targetRotation, turnSpeed * Time.deltaTime);
		}
		if (state == 2)
		{
			targetRotation = Quaternion.LookRotation(Quaternion.Euler(0f, 0f, 0f) * toPlayer * -1f, Vector3.up);
			this.transform.rotation = Quaternion.RotateTowards(this.transform.rotation, targetRotation, turnSpeed * Time.deltaTime);
		}
		var hardTurn = false;
		// More than 60 degrees per second of rotation this frame counts as a hard turn. With
		// rotation changed only by the calls above, that needs turnSpeed above 60.
		if (Quaternion.Angle(this.transform.rotation, oldRotation) > 60f * Time.deltaTime)
		{
			movementSpeed = Mathf.Max(minSpeed, movementSpeed - accSpeed * Time.deltaTime);
			hardTurn = true;
		}
		else if (state == 1)
		{
			movementSpeed = Mathf.Min(maxSpeed, movementSpeed + accSpeed * Time.deltaTime);
		}
		else if (state == 2)
		{
			// The retreat cap is twice maxSpeed. With maxSpeed 10 it can reach 20, which also
			// pushes the pitch to 2.
			movementSpeed = Mathf.Min(maxSpeed * 2f, movementSpeed + accSpeed * Time.deltaTime);
		}
		if (state == 1)
		{
			shotTimer += Time.deltaTime;
			// The timer keeps running during hard turns, so the shot fires on the first steady
			// frame afterwards.
			if (!hardTurn && shotTimer > shotDelay)
			{
				shotTimer = 0f;
				Transform shot = null;
				toPlayer = (player.transform.position - this.transform.position).normalized;
				// shotSide 0 turns the offset -90 degrees and shotSide 1 turns it +90, placing
				// shots half a unit to either side of the line to the player.
				var shotPosition = this.transform.position + Quaternion.Euler(0f, 90f * (shotSide * 2 - 1), 0f) * toPlayer * 0.5f;
				shot = (Transform)Instantiate(shotType, shotPosition, Quaternion.LookRotation(toPlayer, Vector3.forward));
				((scriptEnemyShot1)shot.GetComponent(typeof(scriptEnemyShot1))).damage = 0.5f;
				((scriptEnemyShot1)shot.GetComponent(typeof(scriptEnemyShot1))).shotSpeed = maxSpeed + 2f;
				shotSide = ((shotSide + 1) % 2);
			}
		}
		GetComponent<AudioSource>().pitch = (movementSpeed / maxSpeed * 1f);
	}

	public virtual void Variance()
	{
		turnSpeed *= UnityEngine.Random.Range(0.9f, 1.1f);
		maxSpeed *= UnityEngine.Random.Range(0.9f, 1.1f);
		minSpeed *= UnityEngine.Random.Range(0.9f, 1.1f);
		accSpeed *= UnityEngine.Random.Range(0.9f, 1.1f);
		shotDelay *= UnityEngine.Random.Range(0.9f, 1.1f);
		proximityFar *= UnityEngine.Random.Range(0.9f, 1.1f);
	}

	public virtual object DamageLogic(object pfDamage)
	{
		return pfDamage;
	}

	public virtual void DieLogic()
	{
	}
}

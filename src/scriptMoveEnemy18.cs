/*
 * Flies an enemy that circles near the player, bobs up and down, and fires as it crosses the
 * ground plane. Update keeps the body facing the player while steering its movement separately
 * toward a point beside the player. It also reflects off the arena edge, sets height from a sine
 * wave, spawns shots, and draws a ground indicator that fades with height. Variance randomises the
 * tuning and may switch which side it circles.
 */
using System;
using UnityEngine;

#pragma warning disable 108
[Serializable]
public class scriptMoveEnemy18 : MonoBehaviour
{
	public float rotSpeed = 2f;

	public float turnSpeed = 0.1f;

	public Vector3 directionV = default(Vector3);

	public Vector3 turnV = default(Vector3);

	public float worldRange = 24f;

	public int phase;

	public float movementSpeed = 2f;

	public float maxSpeed = 10f;

	public float minSpeed = 3f;

	public float accSpeed = 2f;

	public GameObject indicator;

	public Transform shotType;

	public float shotTimer;

	public float shotDelay = 2f;

	public float vMovementSpeed = 2f;

	public float vAmplitude = 3f;

	public float proximityNear = 6f;

	private int turnDirection = 1;

	private float t;

	public virtual void Start()
	{
		Transform player = GameManager.getInstance().player;

		Vector3 position = player.position;
		position.y = 0;
		Vector3 toPlayer = (position - this.transform.position).normalized;
		directionV = toPlayer;
		turnV = new Vector3(toPlayer.x, toPlayer.y, toPlayer.z);
	}

	public virtual void Update()
	{
		float timeFactor = Mathf.Max(0, ((scriptEnemy)GetComponent(typeof(scriptEnemy))).timeFactor);

		Transform player = GameManager.getInstance().player;

		Vector3 position = player.position;
		position.y = 0;
		Vector3 toPlayer = (position - this.transform.position).normalized;
		toPlayer.y = 0;
		// The target is proximityNear back toward this enemy plus proximityNear sideways: with the
		// player at the origin, this enemy at (10,0,0) and proximityNear 6, it is (6,0,0) +
		// (0,0,6) = (6,0,6).
		position += -(position - this.transform.position).normalized * proximityNear + Quaternion.Euler(0, 90 * turnDirection, 0) * (position - this.transform.position).normalized * proximityNear;
		Vector3 direction = (position - this.transform.position).normalized;
		direction.y = 0;
		direction.Normalize();
		float angle = Vector3.Angle(direction, turnV);
		float maxRadiansDelta = rotSpeed * Time.deltaTime;
		// turnV sets only the facing and turns toward the player at rotSpeed radians per second,
		// while directionV, turned at turnSpeed, sets the movement.
		turnV = Vector3.RotateTowards(turnV, toPlayer, maxRadiansDelta, 0).normalized;
		this.transform.rotation = Quaternion.LookRotation(turnV, Vector3.up);
		maxRadiansDelta = turnSpeed * Time.deltaTime;
		directionV = Vector3.RotateTowards(directionV, direction, maxRadiansDelta, 0).normalized;
		Vector3 step = movementSpeed * Time.deltaTime * directionV * timeFactor;
		this.transform.Translate(step, Space.World);
		Debug.DrawRay(this.transform.position, directionV * (position - this.transform.position).magnitude, Color.green);
		float centreDistance = Vector3.Distance(this.transform.position, Vector3.zero);
		if (phase == 0 && centreDistance < worldRange - 1f)
		{
			phase = 1;
		}
		if (phase == 1 && centreDistance > worldRange)
		{
			// Mirrors the heading off the outward radial normal and takes one extra step along the
			// result.
			directionV = Vector3.Reflect(directionV, this.transform.position.normalized);
			this.transform.Translate(movementSpeed * directionV * Time.deltaTime * timeFactor, Space.World);
		}
		t += Time.deltaTime * vMovementSpeed;
		float y = Mathf.Sin(t) * vAmplitude;
		Vector3 position2 = this.transform.position;
		// Height comes only from the sine, ranging between -vAmplitude and +vAmplitude.
		position2.y = y;
		this.transform.position = position2;
		shotTimer += Time.deltaTime;
		// Fires only once shotDelay has passed and |sin t| is below 0.1, which is within a tenth
		// of vAmplitude of y = 0.
		if (shotTimer > shotDelay && !(Mathf.Abs(Mathf.Sin(t)) >= 0.1f))
		{
			shotTimer = 0f;
			Transform shot = null;
			// Aims at the player's real position, including height, unlike the flattened steering
			// vectors.
			direction = (player.position - this.transform.position).normalized;
			shot = (Transform)UnityEngine.Object.Instantiate(shotType, this.transform.position, Quaternion.LookRotation(direction, Vector3.forward));
			((scriptEnemyShot3)shot.GetComponent(typeof(scriptEnemyShot3))).damage = 2;
			((scriptEnemyShot3)shot.GetComponent(typeof(scriptEnemyShot3))).shotSpeed = UnityEngine.Random.Range(maxSpeed + 3f, maxSpeed + 7f);
		}
		indicator.GetComponent<Renderer>().enabled = true;
		Vector3 position3 = indicator.transform.position;
		position3.y = 0;
		indicator.transform.position = position3;
		// Opacity falls linearly with height: at y = 1 alpha is 0.5, and from |y| = 2 upward it is
		// 0.
		float alpha = Mathf.Max(0f, 1f - Mathf.Abs(this.transform.position.y) / 2f);
		indicator.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, alpha);
		((LineRenderer)indicator.GetComponent(typeof(LineRenderer))).SetPosition(1, new Vector3(0f, this.transform.position.y / indicator.transform.localScale.y, 0f));
	}

	public virtual void Variance()
	{
		turnSpeed *= UnityEngine.Random.Range(0.9f, 1.1f);
		rotSpeed *= UnityEngine.Random.Range(0.9f, 1.1f);
		maxSpeed *= UnityEngine.Random.Range(0.9f, 1.1f);
		minSpeed *= UnityEngine.Random.Range(0.9f, 1.1f);
		accSpeed *= UnityEngine.Random.Range(0.9f, 1.1f);
		GetComponent<AudioSource>().pitch = GetComponent<AudioSource>().pitch * UnityEngine.Random.Range(0.9f, 1.2f);
		proximityNear *= UnityEngine.Random.Range(0.8f, 1.2f);
		movementSpeed *= UnityEngine.Random.Range(0.8f, 1.2f);
		vMovementSpeed *= UnityEngine.Random.Range(0.9f, 1.1f);
		vAmplitude *= UnityEngine.Random.Range(0.9f, 1.1f);
		// Integer Range(0, 2) gives 0 or 1, so about half the instances circle the other way.
		if (UnityEngine.Random.Range(0, 2) > 0)
		{
			turnDirection = -1;
		}
	}

	public virtual object DamageLogic(object pfDamage)
	{
		return pfDamage;
	}

	public virtual void DieLogic()
	{
	}
}

/*
 * Steers an enemy that always slides along its own local x axis, so all of its behaviour comes
 * from turning it. Each frame, Update chooses a state from the enemy's distance to the world
 * centre and to the player. In states 1 and 3 it spins randomly, in state 2 it turns back toward
 * the centre, and in state 3 it also swings toward the player. Where no test matches, the previous
 * state carries over.
 */
using System;
using UnityEngine;

#pragma warning disable 108
[Serializable]
public class scriptMoveEnemy15 : MonoBehaviour
{
	public float rotSpeed = 2f;

	public float turnSpeed = 0.1f;

	public Vector3 directionV = default(Vector3);

	public float worldRange = 24f;

	public int state;

	public float playerMargin = 15f;

	public float movementSpeed = 2f;

	public float maxSpeed = 10f;

	public float minSpeed = 3f;

	public float accSpeed = 2f;

	public float swarmTimer;

	public float swarmDelay = 0.1f;

	public virtual void Start()
	{
		Transform player = GameManager.getInstance().player;

		Vector3 position = player.position;
		position.y = 0;
		directionV = (position - this.transform.position).normalized;
		rotSpeed = (float)UnityEngine.Random.Range(20, 40);
		// Integer Range(-1, 1) returns -1 or 0, so the speed is either kept or flipped: 30 becomes
		// 30 + 30*-1*2 = -30.
		rotSpeed += rotSpeed * (float)UnityEngine.Random.Range(-1, 1) * 2;
	}

	public virtual void Update()
	{
		float timeFactor = Mathf.Max(0, ((scriptEnemy)GetComponent(typeof(scriptEnemy))).timeFactor);

		Transform player = GameManager.getInstance().player;

		Vector3 position = player.position;
		position.y = 0;
		Vector3 toPlayer = (position - this.transform.position).normalized;
		toPlayer.y = 0;
		toPlayer.Normalize();
		float step = movementSpeed * Time.deltaTime * timeFactor;
		this.transform.Translate(step, 0, 0);
		// The tests run in order and the last match wins, so nearness to the player overrides both
		// range tests.
		if (Vector3.Distance(this.transform.position, Vector3.zero) < worldRange - 2f)
		{
			state = 1;
		}
		if (Vector3.Distance(this.transform.position, Vector3.zero) > worldRange)
		{
			state = 2;
		}
		if (Vector3.Distance(this.transform.position, player.position) < playerMargin)
		{
			state = 3;
		}
		if (state == 1 || state == 3)
		{
			swarmTimer += Time.deltaTime;
			if (swarmTimer > swarmDelay)
			{
				swarmTimer = 0f;
				swarmDelay = UnityEngine.Random.Range(0.1f, 0.25f);
				rotSpeed = UnityEngine.Random.Range(-300f, 300f);
			}
			this.transform.Rotate(0, rotSpeed * Time.deltaTime * timeFactor, 0);
		}
		if (state == 2)
		{
			// Forward becomes the position turned 90 degrees about y, which leaves local x
			// pointing at the origin, so the sideways step carries the enemy back inward.
			Quaternion targetRotation = Quaternion.LookRotation(Quaternion.Euler(0, 90, 0) * this.transform.position, Vector3.up);

			this.transform.rotation = Quaternion.RotateTowards(this.transform.rotation, targetRotation, 180 * Time.deltaTime * timeFactor);
		}
		if (state == 3)
		{
			// Forward is toPlayer turned -90 degrees, so local x faces the player and the sideways
			// step closes in while the random spin still jitters the heading.
			Quaternion targetRotation = Quaternion.LookRotation(Quaternion.Euler(0, -90, 0) * toPlayer, Vector3.up);

			this.transform.rotation = Quaternion.RotateTowards(this.transform.rotation, targetRotation, 150 * Time.deltaTime * timeFactor);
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

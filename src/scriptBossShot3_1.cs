/*
 * Drives a spinning boss bullet that flies along its local Z axis with the same time-shield
 * slowdown as the other boss shots, and that freezes and damages the player on contact. It gets a
 * random roll about Z when it spawns and keeps turning at rotSpeed degrees per second. Its own
 * timer, also slowed by the shield, counts up to shotLife and then schedules its destruction one
 * second later.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public class scriptBossShot3_1 : MonoBehaviour
{
	public float shotSpeed;

	public float rotSpeed;

	public float maxRange;

	public Transform hitpart;

	public float damage;

	public float timeFactor;

	public float shotTimer;

	public float shotLife;

	public scriptBossShot3_1()
	{
		shotSpeed = 20f;
		rotSpeed = 2f;
		maxRange = 30f;
		damage = 1f;
		timeFactor = 1f;
		shotLife = 5f;
	}

	public virtual void Start()
	{
		// Integer Random.Range excludes the upper bound, so the roll is 0 to 359 degrees.
		this.transform.Rotate(new Vector3(0f, 0f, (float)Random.Range(0, 360)));
	}

	public virtual void Update()
	{
		Transform player = GameManager.getInstance().player;
		float distance = default(float);
		float factor = 1f;
		if (((scriptPlayer)player.GetComponent(typeof(scriptPlayer))).hasTimeShield)
		{
			distance = Vector3.Distance(player.position, this.transform.position);
			factor = ((scriptPlayer)player.GetComponent(typeof(scriptPlayer))).getTimeFactor(distance);
			if (factor != 1f)
			{
				timeFactor = factor;
			}
			else
			{
				timeFactor = Mathf.Min(1f, timeFactor + Time.deltaTime * 1f);
			}
		}
		else
		{
			timeFactor = Mathf.Min(1f, timeFactor + Time.deltaTime * 1f);
		}
		float clampedFactor = Mathf.Max(0f, timeFactor);
		float step = shotSpeed * Time.deltaTime * clampedFactor;
		this.transform.Translate(0f, 0f, step);
		if (!(Vector3.Distance(this.transform.position, Vector3.zero) <= maxRange))
		{
			Object.Destroy((Object)this.gameObject);
		}
		this.transform.Rotate(new Vector3(0f, 0f, rotSpeed * Time.deltaTime));
		// shotTimer advances by the unclamped timeFactor. Once it reaches shotLife (5 s by
		// default), it is set to 20, so the Invoke is scheduled only once. For example, 5.02
		// becomes 20, and Die runs one second later.
		if (!(shotTimer >= shotLife))
		{
			shotTimer += Time.deltaTime * timeFactor;
		}
		else if (!(shotTimer == 20f))
		{
			shotTimer = 20f;
			this.Invoke("Die", 1f);
		}
	}

	public virtual void setInitSpeed(float speed)
	{
		shotSpeed += Mathf.Abs(speed);
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			if ((bool)hitpart)
			{
				Quaternion rotation = Quaternion.Euler(0f, this.transform.rotation.eulerAngles.y + 90f, 0f);
				Object.Instantiate((Object)hitpart, this.transform.position, rotation);
			}
			((scriptPlayer)GameManager.getInstance().player.GetComponent(typeof(scriptPlayer))).Freeze(0.4f);
			((scriptPlayer)GameManager.getInstance().player.GetComponent(typeof(scriptPlayer))).TakeDamage(damage);
			Object.Destroy((Object)this.gameObject);
		}
	}

	public virtual void Die()
	{
		Object.Destroy((Object)this.gameObject);
	}
}

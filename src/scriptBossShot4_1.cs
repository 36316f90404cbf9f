/*
 * Runs a homing boss bullet that starts small, grows to full size and steers toward the player's
 * position on the ground plane while spinning about its own Z axis. It travels along a stored
 * world direction, directionV, so the spin does not change its path. Its speed follows the shared
 * time-shield slowdown. It is destroyed beyond maxRange from the world origin, and on contact it
 * slimes and damages the player.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class scriptBossShot4_1 : MonoBehaviour
{
	public float shotSpeed;

	public float rotSpeed;

	public float maxRange;

	public Transform hitpart;

	public float damage;

	public float timeFactor;

	public Vector3 directionV;

	public float turnSpeed;

	public float scale;

	public scriptBossShot4_1()
	{
		shotSpeed = 20f;
		rotSpeed = 2f;
		maxRange = 30f;
		damage = 1f;
		timeFactor = 1f;
		turnSpeed = 0.1f;
		scale = 0.02f;
	}

	public virtual void Start()
	{
		// Multiplying by the identity rotation leaves this equal to the spawn rotation's forward
		// vector.
		directionV = this.transform.rotation * Quaternion.Euler(0f, 0f, 0f) * Vector3.forward;
		this.transform.localScale = new Vector3(scale, scale, scale);
		// Pushes the bullet 2 units ahead along its local Z before it starts moving.
		this.transform.Translate(new Vector3(0f, 0f, 2f));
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
		if (!(scale >= 0.2f))
		{
			// Grows by 0.5 per second, so the default 0.02 reaches the 0.2 cap in 0.36 seconds.
			scale = Mathf.Min(scale + Time.deltaTime / 2f, 0.2f);
		}
		this.transform.localScale = new Vector3(scale, scale, scale);
		float clampedFactor = Mathf.Max(0f, timeFactor);
		Vector3 position = player.position;
		position.y = 0f;
		Vector3 toPlayer = (position - this.transform.position).normalized;
		float maxTurn = turnSpeed * Time.deltaTime;
		// RotateTowards turns at most turnSpeed radians per second, 0.1 by default. The zero
		// magnitude change and the normalize keep the direction at unit length.
		directionV = Vector3.RotateTowards(directionV, toPlayer, maxTurn, 0f).normalized;
		Vector3 movement = shotSpeed * Time.deltaTime * directionV * clampedFactor;
		this.transform.Translate(movement, Space.World);
		if (!(Vector3.Distance(this.transform.position, Vector3.zero) <= maxRange))
		{
			Object.Destroy((Object)this.gameObject);
		}
		this.transform.Rotate(new Vector3(0f, 0f, rotSpeed * Time.deltaTime));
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
			((scriptPlayer)GameManager.getInstance().player.GetComponent(typeof(scriptPlayer))).Slime(0.2f);
			((scriptPlayer)GameManager.getInstance().player.GetComponent(typeof(scriptPlayer))).TakeDamage(damage);
			Object.Destroy((Object)this.gameObject);
		}
	}

	public virtual void Die()
	{
		Object.Destroy((Object)this.gameObject);
	}
}

/*
 * Flies a boss bullet along its local Z axis at shotSpeed, scaled by the time-shield factor, and
 * destroys it when it leaves the circle of radius maxRange around the world origin. On touching
 * the player it optionally spawns hitpart, applies damage a single time and removes itself.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class scriptBossShot1_2 : MonoBehaviour
{
	public float shotSpeed;

	public float maxRange;

	public Transform hitpart;

	public float damage;

	public float timeFactor;

	public scriptBossShot1_2()
	{
		shotSpeed = 20f;
		maxRange = 30f;
		damage = 1f;
		timeFactor = 1f;
	}

	public virtual void Start()
	{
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
				// With no slowing factor, timeFactor regains one unit per second, up to 1.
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
		// Range is measured from the world origin, not from where the bullet was fired.
		if (!(Vector3.Distance(this.transform.position, Vector3.zero) <= maxRange))
		{
			Object.Destroy((Object)this.gameObject);
		}
	}

	public virtual void setInitSpeed(float speed)
	{
		// Only the magnitude is added, so with the default 20 a value of -8 gives 28.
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
			((scriptPlayer)GameManager.getInstance().player.GetComponent(typeof(scriptPlayer))).TakeDamage(damage);
			Object.Destroy((Object)this.gameObject);
		}
	}
}

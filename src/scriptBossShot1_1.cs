/*
 * Moves a boss bullet straight along its local Z axis, slowed by a nearby player's time shield,
 * and removes it once it is farther than maxRange from the world origin. Hitting the player spawns
 * the optional hit effect, deals damage once and destroys the bullet.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class scriptBossShot1_1 : MonoBehaviour
{
	public float shotSpeed;

	public float maxRange;

	public Transform hitpart;

	public float damage;

	public float timeFactor;

	public scriptBossShot1_1()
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
				timeFactor = Mathf.Min(1f, timeFactor + Time.deltaTime * 1f);
			}
		}
		else
		{
			timeFactor = Mathf.Min(1f, timeFactor + Time.deltaTime * 1f);
		}
		// The floor at zero keeps a negative factor from moving the bullet backwards.
		float clampedFactor = Mathf.Max(0f, timeFactor);
		float step = shotSpeed * Time.deltaTime * clampedFactor;
		this.transform.Translate(0f, 0f, step);
		if (!(Vector3.Distance(this.transform.position, Vector3.zero) <= maxRange))
		{
			Object.Destroy((Object)this.gameObject);
		}
	}

	/// <summary>
	/// Adds the magnitude of the given speed, so passing -5 or 5 both raise the default 20 to 25.
	/// </summary>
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
				// The hit effect is turned 90 degrees about Y from the bullet's heading.
				Quaternion rotation = Quaternion.Euler(0f, this.transform.rotation.eulerAngles.y + 90f, 0f);
				Object.Instantiate((Object)hitpart, this.transform.position, rotation);
			}
			((scriptPlayer)GameManager.getInstance().player.GetComponent(typeof(scriptPlayer))).TakeDamage(damage);
			Object.Destroy((Object)this.gameObject);
		}
	}
}

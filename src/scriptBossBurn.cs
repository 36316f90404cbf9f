/*
 * Moves a burning boss projectile forward along its own Z axis each frame and hurts the player per
 * second while they overlap it. A player with a time shield slows it, depending on distance.
 */
using System;
using UnityEngine;

[Serializable]
public class scriptBossBurn : MonoBehaviour
{
	public float damage;

	public float shotSpeed;

	public float timeFactor;

	public scriptBossBurn()
	{
		damage = 3f;
		shotSpeed = 16f;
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
			// A factor other than 1 applies at once; otherwise timeFactor recovers by one per
			// second, so 0.4 is back to 1 after 0.6 s.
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
	}

	public virtual void OnTriggerStay(Collider other)
	{
		// It is harmless until the particle system's time passes its start delay, and damage is
		// per second, 3 by default.
		if (!(((ParticleSystem)this.GetComponent(typeof(ParticleSystem))).startDelay > ((ParticleSystem)this.GetComponent(typeof(ParticleSystem))).time) && other.tag == "Player")
		{
			((scriptPlayer)other.GetComponent(typeof(scriptPlayer))).TakeDamage(damage * Time.deltaTime);
		}
	}
}

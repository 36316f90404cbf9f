/*
 * Moves a projectile forward while slowing it, and bursts after bombDelay seconds or on its first
 * contact with an enemy or boss. Explode marks the shot as exploded, grows it, hides its renderer,
 * spawns the explosion prefab and schedules Die 0.4 s later. Before it explodes, OnTriggerEnter
 * only triggers the burst. Afterwards, touching an enemy or boss deals damage and destroys the
 * shot, and touching an enemy shot destroys that shot.
 */
using System;
using UnityEngine;

[Serializable]
public class scriptHyperShot3 : MonoBehaviour
{
	public float shotSpeed;

	public float shotAcc;

	public Transform hitpart;

	public float damage;

	public Transform explosion;

	public bool isExploded;

	public float bombTimer;

	public float bombDelay;

	public scriptHyperShot3()
	{
		shotSpeed = 40f;
		shotAcc = 0.4f;
		damage = 20f;
		bombDelay = 10f;
	}

	public virtual void Start()
	{
		Invoke("Explode", bombDelay);
	}

	public virtual void Update()
	{
		float step = shotSpeed * Time.deltaTime;
		// Speed drops by 0.4 per second and is clamped at 0. Starting from 40 it would take 100 s
		// to stop, so at the default 10 s burst it is still moving at 36.
		shotSpeed = Mathf.Max(0f, shotSpeed - shotAcc * Time.deltaTime);
		// Step is computed from the speed before this frame's slowdown.
		transform.Translate(0f, step, 0f);
	}

	public virtual void Explode()
	{
		isExploded = true;
		// Moves scale halfway toward 2, so a scale of 1 becomes 1.5 and the exploded trigger
		// covers more area.
		transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(2f, 2f, 2f), 0.5f);
		GetComponent<Renderer>().enabled = false;
		UnityEngine.Object.Instantiate(explosion, transform.position, Quaternion.identity);
		Invoke("Die", 0.4f);
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (!isExploded)
		{
			if (other.gameObject.tag == "enemy")
			{
				// Turning the collider off and on again around Explode lets physics report current
				// overlaps afresh, so targets already touching can reach the exploded branch
				// below.
				GetComponent<Collider>().enabled = false;
				Explode();
				GetComponent<Collider>().enabled = true;
			}
			if (other.gameObject.tag == "boss")
			{
				GetComponent<Collider>().enabled = false;
				Explode();
				GetComponent<Collider>().enabled = true;
			}
			// Before the burst, contact only triggers Explode and deals no damage.
			return;
		}
		Quaternion newRotation = default(Quaternion);
		if (other.gameObject.tag == "enemy")
		{
			if ((bool)hitpart)
			{
				newRotation = Quaternion.Euler(0f, transform.rotation.eulerAngles[1] + 90f, 0f);
				UnityEngine.Object.Instantiate(hitpart, transform.position, newRotation);
			}
			((scriptEnemy)(object)other.gameObject.GetComponent(typeof(scriptEnemy))).Damage(damage, transform);
			UnityEngine.Object.Destroy(gameObject);
		}
		if (other.gameObject.tag == "enemyshot")
		{
			if ((bool)hitpart)
			{
				newRotation = Quaternion.Euler(0f, transform.rotation.eulerAngles[1] + 90f, 0f);
				UnityEngine.Object.Instantiate(hitpart, transform.position, newRotation);
			}
			if (GameManager.difficulty > 0)
			{
				StatsManager.getInstance().enemyShots = StatsManager.getInstance().enemyShots + 1;
				AchievementManager.getInstance().checkAchievements("shots");
			}
			UnityEngine.Object.Destroy(other.gameObject);
		}
		if (other.gameObject.tag == "boss")
		{
			if ((bool)hitpart)
			{
				newRotation = Quaternion.Euler(0f, transform.rotation.eulerAngles[1] + 90f, 0f);
				UnityEngine.Object.Instantiate(hitpart, transform.position, newRotation);
			}
			// Only the first matching boss component type is damaged, and Boss4 segments take
			// half.
			if ((bool)(scriptBoss1)(object)other.gameObject.GetComponent(typeof(scriptBoss1)))
			{
				((scriptBoss1)(object)other.gameObject.GetComponent(typeof(scriptBoss1))).Damage(damage, transform);
			}
			else if ((bool)(scriptBoss2)(object)other.gameObject.GetComponent(typeof(scriptBoss2)))
			{
				((scriptBoss2)(object)other.gameObject.GetComponent(typeof(scriptBoss2))).Damage(damage, transform);
			}
			else if ((bool)(scriptBoss2Arm)(object)other.gameObject.GetComponent(typeof(scriptBoss2Arm)))
			{
				((scriptBoss2Arm)(object)other.gameObject.GetComponent(typeof(scriptBoss2Arm))).Damage(damage, transform);
			}
			else if ((bool)(scriptBoss3)(object)other.gameObject.GetComponent(typeof(scriptBoss3)))
			{
				((scriptBoss3)(object)other.gameObject.GetComponent(typeof(scriptBoss3))).Damage(damage, transform);
			}
			else if ((bool)(scriptBoss4Segment)(object)other.gameObject.GetComponent(typeof(scriptBoss4Segment)))
			{
				((scriptBoss4Segment)(object)other.gameObject.GetComponent(typeof(scriptBoss4Segment))).Damage(damage / 2f, transform);
			}
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void Die()
	{
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}

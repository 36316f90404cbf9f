/*
 * Holds the player's continuous hyper beam and damages whatever it overlaps. Each frame the beam
 * re-aims along the player's shotDirection, takes the player's position, shifts 8.5 units along
 * its rotated local y axis, and damages every collider in targets. OnTriggerEnter adds enemy- and
 * boss-tagged colliders to targets and destroys enemy shots. OnTriggerExit removes colliders from
 * targets, and Update drops any that are destroyed or dead. Damage and lifetime are copied from
 * the player in Start, and Die runs when that lifetime ends or as soon as the player is no longer
 * alive.
 */
using System;
using UnityEngine;

[Serializable]
public class scriptHyperShot2 : MonoBehaviour
{
	public float shotLife;

	public Transform hitpart;

	public float damage;

	public Transform player;

	public float shotTimer;

	/// <summary>
	/// Colliders the beam currently overlaps. OnTriggerEnter adds them, while OnTriggerExit and the
	/// pruning in Update remove them, and their count also scales the damage down.
	/// </summary>
	public UnityScript.Lang.Array targets;

	/// <summary>
	/// Minimum seconds between hit-particle spawns, measured by shotTimer, which both Update and
	/// OnTriggerEnter reset after spawning one.
	/// </summary>
	private float particleDelay;

	private float animationSpeed;

	private float animationTimer;

	public scriptHyperShot2()
	{
		shotLife = 2.5f;
		damage = 30f;
		targets = new UnityScript.Lang.Array();
		particleDelay = 0.2f;
		animationSpeed = 3f;
	}

	public virtual void Start()
	{
		// Uses GameManager's player when none was assigned.
		if (!player && (bool)GameManager.getInstance().player)
		{
			player = GameManager.getInstance().player;
		}
		// Rotation must be set before Translate, because Translate moves along the new local axes.
		transform.rotation = Quaternion.Euler(90f, ((scriptPlayer)player.GetComponent(typeof(scriptPlayer))).shotDirection - 90f, 0f);
		transform.position = player.position;
		transform.Translate(0f, 8.5f, 0f);
		damage = ((scriptPlayer)player.GetComponent(typeof(scriptPlayer))).hyperAttackDamage;
		// Replaces the constructor defaults (2.5 and 30) before Invoke reads shotLife.
		shotLife = ((scriptPlayer)player.GetComponent(typeof(scriptPlayer))).hyperAttackAmount;
		Invoke("Die", shotLife);
	}

	public virtual void Update()
	{
		if (!player && (bool)GameManager.getInstance().player)
		{
			player = GameManager.getInstance().player;
		}
		// Repeated every frame so the beam follows the player's movement and aim.
		transform.rotation = Quaternion.Euler(90f, ((scriptPlayer)player.GetComponent(typeof(scriptPlayer))).shotDirection - 90f, 0f);
		transform.position = player.position;
		transform.Translate(0f, 8.5f, 0f);
		shotTimer += Time.deltaTime;
		Quaternion newRotation = default(Quaternion);
		Collider collider = null;
		float scaledDamage = damage;
		// Damage drops 5% per target down to a floor of 50%. For example, with 4 targets, 30 × 0.8
		// = 24 per second; with 10 or more targets it stays at 15.
		scaledDamage = damage * Mathf.Max(0.5f, 1f - 0.05f * (float)targets.Count);
		int i = 0;
		while (i < targets.Count)
		{
			collider = targets[i] as Collider;
			// Drops entries whose collider is gone or whose enemy or boss component has health <=
			// 0. The i-- cancels the i++ below, so the element shifted into slot i is still
			// visited.
			if (!collider || ((bool)(scriptEnemy)(object)collider.gameObject.GetComponent(typeof(scriptEnemy)) && ((scriptEnemy)(object)collider.gameObject.GetComponent(typeof(scriptEnemy))).health <= 0) || ((bool)(scriptBoss1)(object)collider.gameObject.GetComponent(typeof(scriptBoss1)) && ((scriptBoss1)(object)collider.gameObject.GetComponent(typeof(scriptBoss1))).health <= 0) || ((bool)(scriptBoss2)(object)collider.gameObject.GetComponent(typeof(scriptBoss2)) && ((scriptBoss2)(object)collider.gameObject.GetComponent(typeof(scriptBoss2))).health <= 0) || ((bool)(scriptBoss3)(object)collider.gameObject.GetComponent(typeof(scriptBoss3)) && ((scriptBoss3)(object)collider.gameObject.GetComponent(typeof(scriptBoss3))).health <= 0) || ((bool)(scriptBoss4)(object)collider.gameObject.GetComponent(typeof(scriptBoss4)) && ((scriptBoss4)(object)collider.gameObject.GetComponent(typeof(scriptBoss4))).health <= 0))
			{
				targets.RemoveAt(i);
				i--;
			}
			else
			{
				// Only one hit particle spawns per particleDelay window across all targets,
				// because the first spawn resets shotTimer to 0.
				if ((bool)hitpart && !(shotTimer < particleDelay))
				{
					newRotation = Quaternion.Euler(0f, transform.rotation.eulerAngles[1] + 180f, 0f);
					UnityEngine.Object.Instantiate(hitpart, collider.transform.position, newRotation);
					shotTimer = 0f;
				}
				// Damage is a per-second rate multiplied by deltaTime, and only the first matching
				// component type is hit. With scaledDamage 24 and a delta of 0.02, an enemy takes
				// 0.48, bosses and arms take 1.44 (×3), and Boss4 segments take 0.72 (×1.5).
				if ((bool)(scriptEnemy)(object)collider.gameObject.GetComponent(typeof(scriptEnemy)))
				{
					((scriptEnemy)(object)collider.gameObject.GetComponent(typeof(scriptEnemy))).Damage(scaledDamage * Time.deltaTime, transform);
				}
				else if ((bool)(scriptBoss1)(object)collider.gameObject.GetComponent(typeof(scriptBoss1)))
				{
					((scriptBoss1)(object)collider.gameObject.GetComponent(typeof(scriptBoss1))).Damage(scaledDamage * Time.deltaTime * 3f, transform);
				}
				else if ((bool)(scriptBoss2)(object)collider.gameObject.GetComponent(typeof(scriptBoss2)))
				{
					((scriptBoss2)(object)collider.gameObject.GetComponent(typeof(scriptBoss2))).Damage(scaledDamage * Time.deltaTime * 3f, transform);
				}
				else if ((bool)(scriptBoss2Arm)(object)collider.gameObject.GetComponent(typeof(scriptBoss2Arm)))
				{
					((scriptBoss2Arm)(object)collider.gameObject.GetComponent(typeof(scriptBoss2Arm))).Damage(scaledDamage * Time.deltaTime * 3f, transform);
				}
				else if ((bool)(scriptBoss3)(object)collider.gameObject.GetComponent(typeof(scriptBoss3)))
				{
					((scriptBoss3)(object)collider.gameObject.GetComponent(typeof(scriptBoss3))).Damage(scaledDamage * Time.deltaTime * 3f, transform);
				}
				else if ((bool)(scriptBoss4Segment)(object)collider.gameObject.GetComponent(typeof(scriptBoss4Segment)))
				{
					((scriptBoss4Segment)(object)collider.gameObject.GetComponent(typeof(scriptBoss4Segment))).Damage(scaledDamage * Time.deltaTime * 3f / 2f, transform);
				}
			}
			i++;
		}
		// Scrolls the texture steadily along U to animate the beam; accessing material gives this
		// renderer its own material copy, which Die destroys.
		animationTimer -= animationSpeed * Time.deltaTime;
		Vector2 offset = new Vector2(animationTimer, 0f);
		GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
		// Ends the beam immediately when the player dies instead of waiting for the scheduled Die.
		if (!((scriptPlayer)player.GetComponent(typeof(scriptPlayer))).isAlive)
		{
			Die();
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		Quaternion newRotation = default(Quaternion);
		// Enemies and bosses are only recorded here; Update applies the damage while they stay
		// inside.
		if (other.gameObject.tag == "enemy")
		{
			targets.Push(other);
		}
		if (other.gameObject.tag == "enemyshot")
		{
			// Uses the same spawn throttle as Update, but with a +90° yaw instead of +180°.
			if ((bool)hitpart && !(shotTimer < particleDelay))
			{
				newRotation = Quaternion.Euler(0f, transform.rotation.eulerAngles[1] + 90f, 0f);
				UnityEngine.Object.Instantiate(hitpart, other.transform.position, newRotation);
				shotTimer = 0f;
			}
			// Enemy shots destroyed this way are only counted when difficulty is above 0.
			if (GameManager.difficulty > 0)
			{
				StatsManager.getInstance().enemyShots = StatsManager.getInstance().enemyShots + 1;
				AchievementManager.getInstance().checkAchievements("shots");
			}
			UnityEngine.Object.Destroy(other.gameObject);
		}
		if (other.gameObject.tag == "boss")
		{
			targets.Push(other);
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		// Removes only the first matching entry.
		for (int i = 0; i < targets.Count; i++)
		{
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(targets[i], other))
			{
				targets.RemoveAt(i);
				break;
			}
		}
	}

	public virtual void Die()
	{
		// Frees the per-renderer material copy created in Update before destroying the object.
		UnityEngine.Object.Destroy(GetComponent<Renderer>().material);
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}

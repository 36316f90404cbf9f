/*
 * Pulls a collectible toward the player on each physics step and applies its effect once it is
 * within half a unit. Start schedules Shrink after 11 seconds, and Shrink schedules Die one second
 * later, so a pickup that nobody collects shrinks away and is destroyed. On a boss level the pull
 * is stronger and both timers are cancelled. Collect branches on the type string to add gold,
 * health, overdrive, score, shield or hyper meter, then removes the object.
 */
using System;
using Object = UnityEngine.Object;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class scriptPickup : MonoBehaviour {
	public int pickupValue;
	public Transform textType;
	public string type;
	private bool isShrinking;
	private float scale;

	public scriptPickup() {
		this.type = string.Empty;
		this.scale = 1f;
	}

	public virtual void Start() {
		this.Invoke("Shrink", 11f);
		return;
	}

	public virtual void FixedUpdate() {
		var player = GameManager.getInstance().player;
		var distance = Vector3.Distance(player.position, this.transform.position);
		var toPlayer = (player.position - this.transform.position).normalized;
		var step = 0f;
		// The pull radius comes from the upgrade data for the current ship, indexed by shipType -
		// 1 and by shipSpeedLevel.
		var pickupRadius = (float) RuntimeServices.UnboxSingle(
			new UnityScript.Lang.Array(new object[]{
				scriptPlayerUpgrades.getInstance().shipPickupRadius[GameManager.shipType - 1]
			})[scriptPlayerUpgrades.shipSpeedLevel]
		);
		if (this.isShrinking) {
			// The scale falls by 1 per second from 1, so it is near 0 when Die fires one second
			// after Shrink.
			this.scale -= Time.deltaTime;
			this.transform.localScale = new Vector3(this.scale, this.scale, this.scale);
		}
		// While the player is dead, the pickup neither moves toward the player nor gets collected,
		// but it keeps shrinking and spinning.
		if (((scriptPlayer) player.GetComponent(typeof(scriptPlayer))).isAlive) {
			if (distance >= pickupRadius) {
				// Outside the radius the pickup drifts slowly, at 1.1 units per second.
				step = 1.1f * Time.deltaTime;
				this.transform.Translate(toPlayer * step, Space.World);
			}
			else {
				if (distance < pickupRadius) {
					// Speed rises as the player gets closer and never drops below 1.2 units per
					// second. With radius 3 and distance 2 it is 13 + 3 − 8 = 8 units per second.
					step = Mathf.Max(1.2f, (float) (13 + pickupRadius - distance * 4)) * Time.deltaTime;
					this.transform.Translate(toPlayer * step, Space.World);
				}
			}
			if (GameManager.getInstance().levelManager.GetCurrentLevel().type == "boss") {
				// Cancelling Shrink and Die stops pickups from expiring on a boss level, and an
				// extra 4 units per second pulls them in.
				this.CancelInvoke();
				this.isShrinking = false;
				step = Time.deltaTime * 4;
				this.transform.Translate(toPlayer * step, Space.World);
			}
			// With hasInvis, pickups within hyperDefenseValue of the player get another 6 units
			// per second.
			if (((scriptPlayer) player.GetComponent(typeof(scriptPlayer))).hasInvis && (Vector3.Distance(this.transform.position, player.position) < ((scriptPlayer) player.GetComponent(typeof(scriptPlayer))).hyperDefenseValue)) {
				step = Time.deltaTime * 6;
				this.transform.Translate(toPlayer * step, Space.World);
			}
			// Collection only happens while the player is alive; distance is measured before
			// this frame's moves.
			if (distance < 0.5f) {
				this.Collect();
			}
		}
		this.transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * 60);
		return;
	}

	public virtual void Collect() {
		var popup = default(Transform);
		var textPosition = default(Vector3);
		textPosition = this.transform.position;
		// The popup is placed at y = 0, under the pickup.
		textPosition.y = 0;
		if (this.type == "gold") {
			GameManager.getInstance().addGold(this.pickupValue);
			AudioSource.PlayClipAtPoint(this.GetComponent<AudioSource>().clip, this.transform.position);
			if (this.textType) {
				popup = (Transform) Object.Instantiate(this.textType, textPosition, Quaternion.Euler(90, 0, 0));
				((scriptTextPickup) popup.GetComponent(typeof(scriptTextPickup))).setValue(this.pickupValue);
			}
		}
		else {
			if (this.type == "health") {
				((scriptPlayer) GameManager.getInstance().player.GetComponent(typeof(scriptPlayer))).addHealth((float) this.pickupValue);
				AudioSource.PlayClipAtPoint(this.GetComponent<AudioSource>().clip, this.transform.position);
			}
			else {
				if (this.type == "overdrive") {
					((scriptPlayer) GameManager.getInstance().player.GetComponent(typeof(scriptPlayer))).activateOverdrive();
					AudioSource.PlayClipAtPoint(this.GetComponent<AudioSource>().clip, this.transform.position);
				}
				else {
					if (this.type == "score") {
						// The score and its popup both use pickupValue multiplied by the current
						// multiplier.
						GameManager.getInstance().addScore(this.pickupValue * GameManager.multiplier, true);
						AudioSource.PlayClipAtPoint(this.GetComponent<AudioSource>().clip, this.transform.position);
						if (this.textType) {
							popup = (Transform) Object.Instantiate(this.textType, textPosition, Quaternion.Euler(90, 0, 0));
							((scriptTextScore) popup.GetComponent(typeof(scriptTextScore))).setValue(this.pickupValue * GameManager.multiplier);
						}
					}
					else {
						if (this.type == "shield") {
							((scriptPlayer) GameManager.getInstance().player.GetComponent(typeof(scriptPlayer))).activateShield();
							AudioSource.PlayClipAtPoint(this.GetComponent<AudioSource>().clip, this.transform.position);
						}
						else {
							if (this.type == "hyper") {
								((scriptPlayer) GameManager.getInstance().player.GetComponent(typeof(scriptPlayer))).addHypermeter((float) this.pickupValue);
								AudioSource.PlayClipAtPoint(this.GetComponent<AudioSource>().clip, this.transform.position);
							}
						}
					}
				}
			}
		}
		// Destroyed whatever the type; an unknown type is removed with no effect or sound. Disabled
		// first, so further physics steps before the destroy do not collect it again.
		this.enabled = false;
		Object.Destroy(this.gameObject);
		return;
	}

	public virtual void Shrink() {
		this.isShrinking = true;
		this.Invoke("Die", 1f);
		return;
	}

	public virtual void Die() {
		Object.Destroy(this.gameObject);
		return;
	}

	public virtual void Main() {}
}

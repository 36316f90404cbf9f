/*
 * Drives a homing shot that accelerates along its local x axis and wanders by picking a new random
 * turn rate at short intervals. It also steers toward the nearest enemy that the enemy manager
 * reports. It ends after a 4 second timer, when it leaves a range around the world origin, or when
 * it hits an enemy or a boss, and in most of these cases it spawns the hitpart effect where it
 * stops. When it hits an enemy shot, the enemy shot is removed and this shot keeps flying.
 */
using System;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class scriptHyperShot1 : MonoBehaviour {
	public float shotSpeed;
	public float shotMaxSpeed;
	public float shotAcc;
	public float maxRange;
	public Transform hitpart;
	public float damage;
	public float swarmTimer;
	public float swarmDelay;
	public float rotSpeed;

	public scriptHyperShot1() {
		this.shotSpeed = 10;
		this.shotMaxSpeed = 25;
		this.shotAcc = 20;
		this.maxRange = 50;
		this.damage = 20;
		this.swarmDelay = 0.1f;
	}

	public virtual void Start() {
		// Sets the lifetime limit: Die runs after 4 seconds unless the object has been destroyed
		// earlier.
		this.Invoke("Die", 4);
		// Starts the shot half a unit ahead of its spawn point, along its heading.
		this.transform.Translate(0.5f, 0, 0);
		return;
	}

	public virtual void Update() {
		// The step uses the speed from before this frame's acceleration. With speed 10,
		// acceleration 20 and a 0.1 s frame, the shot moves 1 unit and its speed rises to 12,
		// capped at shotMaxSpeed.
		var step = this.shotSpeed * Time.deltaTime;
		this.shotSpeed = Mathf.Min(this.shotMaxSpeed, this.shotSpeed + this.shotAcc * Time.deltaTime);
		this.transform.Translate(step, 0, 0);
		this.swarmTimer = this.swarmTimer + Time.deltaTime;
		// A new random delay of 0.1 to 0.25 s and a yaw rate of up to 200 degrees per second in
		// either direction produce the wobbling swarm path.
		if (this.swarmTimer > this.swarmDelay) {
			this.swarmTimer = 0;
			this.swarmDelay = Random.Range(0.1f, 0.25f);
			this.rotSpeed = Random.Range(-200f, 200f);
		}
		this.transform.Rotate(0f, this.rotSpeed * Time.deltaTime, 0f);
		if (Vector3.Distance(this.transform.position, Vector3.zero) > this.maxRange) {
			Object.Destroy(this.gameObject);
		}
		var hitTransform = GameManager.getInstance().enemyManager.getNearestEnemyFrom(this.transform);
		if (hitTransform) {
			var hitVector = (hitTransform.position - this.transform.position).normalized;
			hitVector.y = 0;
			hitVector.Normalize();
			Debug.DrawRay(this.transform.position, hitVector * 4f, Color.green);
			// The shot travels along local x, so the direction is turned −90 degrees about Y
			// before LookRotation. That leaves local x pointing at the target, and RotateTowards
			// limits the turn to 80 degrees per second.
			var targetRotation = Quaternion.LookRotation(Quaternion.Euler(0, -90, 0) * hitVector, Vector3.up);
			this.transform.rotation = Quaternion.RotateTowards(this.transform.rotation, targetRotation, 80 * Time.deltaTime);
		}
		return;
	}

	public virtual void setInitSpeed(float speed) {
		// Only the size of the launcher's speed is added, so a negative value still speeds the
		// shot up.
		this.shotSpeed += Mathf.Abs(speed);
		return;
	}

	public virtual void OnTriggerEnter(Collider other) {
		var newRotation = default(Quaternion);
		if (other.gameObject.tag == "enemy") {
			if (this.hitpart) {
				newRotation = Quaternion.Euler(0, this.transform.rotation.eulerAngles[1] + 90, 0);
				Object.Instantiate(this.hitpart, this.transform.position, newRotation);
			}
			((scriptEnemy) other.gameObject.GetComponent(typeof(scriptEnemy))).Damage(this.damage, this.transform);
			Object.Destroy(this.gameObject);
		}
		if (other.gameObject.tag == "enemyshot") {
			if (this.hitpart) {
				newRotation = Quaternion.Euler(0, this.transform.rotation.eulerAngles[1] + 90, 0);
				Object.Instantiate(this.hitpart, this.transform.position, newRotation);
			}
			// Destroyed enemy shots count toward stats and achievements only when difficulty is
			// above 0.
			if (GameManager.difficulty > 0) {
				StatsManager.getInstance().enemyShots = StatsManager.getInstance().enemyShots + 1;
				AchievementManager.getInstance().checkAchievements("shots");
			}
			Object.Destroy(other.gameObject);
		}
		if (other.gameObject.tag == "boss") {
			if (this.hitpart) {
				newRotation = Quaternion.Euler(0, this.transform.rotation.eulerAngles[1] + 90, 0);
				Object.Instantiate(this.hitpart, this.transform.position, newRotation);
			}
			// Only the first matching boss component is damaged, and a boss segment takes half
			// damage.
			if ((bool) ((scriptBoss1) other.gameObject.GetComponent(typeof(scriptBoss1)))) {
				((scriptBoss1) other.gameObject.GetComponent(typeof(scriptBoss1))).Damage(this.damage, this.transform);
			}
			else if ((bool) ((scriptBoss2) other.gameObject.GetComponent(typeof(scriptBoss2)))) {
				((scriptBoss2) other.gameObject.GetComponent(typeof(scriptBoss2))).Damage(this.damage, this.transform);
			}
			else if ((bool) ((scriptBoss2Arm) other.gameObject.GetComponent(typeof(scriptBoss2Arm)))) {
				((scriptBoss2Arm) other.gameObject.GetComponent(typeof(scriptBoss2Arm))).Damage(this.damage, this.transform);
			}
			else if ((bool) ((scriptBoss3) other.gameObject.GetComponent(typeof(scriptBoss3)))) {
				((scriptBoss3) other.gameObject.GetComponent(typeof(scriptBoss3))).Damage(this.damage, this.transform);
			}
			else if ((bool) ((scriptBoss4Segment) other.gameObject.GetComponent(typeof(scriptBoss4Segment)))) {
				((scriptBoss4Segment) other.gameObject.GetComponent(typeof(scriptBoss4Segment))).Damage(this.damage / 2, this.transform);
			}
			Object.Destroy(this.gameObject);
		}
		return;
	}

	public virtual void Die() {
		var newRotation = default(Quaternion);
		if (this.hitpart) {
			newRotation = Quaternion.Euler(0, this.transform.rotation.eulerAngles[1] + 90, 0);
			Object.Instantiate(this.hitpart, this.transform.position, newRotation);
		}
		Object.Destroy(this.gameObject);
		return;
	}

	public virtual void Main() {}
}

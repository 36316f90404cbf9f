/*
 * Moves a projectile along its local Y axis each physics step and destroys it when it goes out of
 * range. On trigger contact it damages one enemy or boss and spawns a hit effect. It also cancels
 * enemy projectiles, counting each for stats and achievements when difficulty is above zero.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class scriptShot4 : MonoBehaviour {
		public float shotSpeed = 28 ;
		public float shotMaxSpeed = 30 ;
		public float maxRange = 30 ;
		public Transform hitpart ;
		public float damage = 4 ;
		private bool hit ;
		private float travelled ;

		public virtual void  Start ()
		{}

		public virtual void  FixedUpdate ()
		{
				
				// Inside FixedUpdate, Time.deltaTime is the fixed step, so with a 0.02 s step the
				// shot moves 28 × 0.02 = 0.56 units per step.
				var move = shotSpeed * Time.deltaTime ;
				transform.Translate (0, move, 0) ;
				travelled += move ;
				// The shot dies when either its distance from the world origin or the length of
				// its path exceeds maxRange.
				if (Vector3.Distance (transform.position, Vector3.zero) > maxRange || travelled > maxRange) Object.Destroy (gameObject) ;

		}

		public virtual void  OnTriggerEnter ( Collider  other  )
		{
				// The hit effect is spawned with the shot's yaw turned by 90 degrees.
				var newRotation = Quaternion.Euler(0, (transform.rotation.eulerAngles [1] + 90), 0) ;
				if (other.gameObject.tag == "enemy") {
						// Object.Destroy takes effect only after the current frame's work, so
						// without this flag a second trigger before removal could damage a target
						// again.
						if (hit) return ;
						hit = true ;
						if (hitpart) {
								newRotation = (Quaternion.Euler (0, (transform.rotation.eulerAngles [1] + 90), 0)) ;
								Instantiate (hitpart, transform.position, newRotation) ;
						}
						((scriptEnemy)other.gameObject.GetComponent (typeof(scriptEnemy))).Damage (damage, transform) ;
						Object.Destroy (gameObject) ;
				}
				// This branch has no hit guard; it removes both the enemy shot and this shot.
				if (other.gameObject.tag == "enemyshot") {
						if (hitpart) {
								newRotation = (Quaternion.Euler (0, (transform.rotation.eulerAngles [1] + 90), 0)) ;
								Instantiate (hitpart, transform.position, newRotation) ;
						}
						if ((GameManager.difficulty) > 0) {
								StatsManager.getInstance ().enemyShots = (StatsManager.getInstance ().enemyShots + 1) ;
								AchievementManager.getInstance ().checkAchievements ("shots") ;
						}
						Object.Destroy (other.gameObject) ;
						Object.Destroy (gameObject) ;
				}

				if (other.gameObject.tag == "boss") {
						if (hit) return ;
						hit = true ;
						if (hitpart) {
								newRotation = (Quaternion.Euler (0, (transform.rotation.eulerAngles [1] + 90), 0)) ;
								Instantiate (hitpart, transform.position, newRotation) ;
						}
						// The first matching boss component in this order takes the damage. If
						// none match, nothing is damaged but the shot is still destroyed.
						if (other.gameObject.GetComponent (typeof(scriptBoss1))) {
								((scriptBoss1)other.gameObject.GetComponent (typeof(scriptBoss1))).Damage (damage, transform) ;
						} else if (other.gameObject.GetComponent (typeof(scriptBoss2))) {
								((scriptBoss2)other.gameObject.GetComponent (typeof(scriptBoss2))).Damage (damage, transform) ;
						} else if (other.gameObject.GetComponent (typeof(scriptBoss2Arm))) {
								((scriptBoss2Arm)other.gameObject.GetComponent (typeof(scriptBoss2Arm))).Damage (damage, transform) ;
						} else if (other.gameObject.GetComponent (typeof(scriptBoss3))) {
								((scriptBoss3)other.gameObject.GetComponent (typeof(scriptBoss3))).Damage (damage, transform) ;
						} else if (other.gameObject.GetComponent (typeof(scriptBoss4Segment))) {
								((scriptBoss4Segment)other.gameObject.GetComponent (typeof(scriptBoss4Segment))).Damage (damage, transform) ;
						}
						Object.Destroy (gameObject) ;
				}
		}

		public virtual void  Main ()
		{}
}

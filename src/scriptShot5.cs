/*
 * A projectile that moves forward along its local Y axis while weaving sideways along local Z. The
 * width of the weave is set by the player's shotPrimaryAmount. On contact it damages one enemy or
 * boss and destroys itself, spawning a hit effect when one is set. Unlike the other shots, it does
 * not react to enemy shots.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class scriptShot5 : MonoBehaviour {
		public float shotSpeed = 18 ;
		public float maxRange = 30 ;
		public Transform hitpart ;
		public float damage = 1 ;
		public float t ;
		private bool hit ;
		private float travelled ;

		public virtual void  Start ()
		{
				// A random starting phase keeps shots fired together from weaving in step.
				t = UnityEngine.Random.Range (0.0f, (2 * Mathf.PI)) ;
		}

		public virtual void  FixedUpdate ()
		{
				
				t += 25 * Time.deltaTime ;
				// The width is looked up every step: an amount of 1 gives 4, 2 gives 8, and 3
				// gives 12, which is capped to 10.
				int w = Mathf.Min (10, 4 * ((scriptPlayer)GameManager.getInstance ().player.GetComponent (
						typeof(scriptPlayer))).shotPrimaryAmount) ;
				var moveZ = shotSpeed * Time.deltaTime ;
				// The sideways speed is w·cos(t) with t rising 25 rad/s, so the sideways offset
				// traces a sine curve.
				var moveX = w * Mathf.Cos (t) * Time.deltaTime ;
				transform.Translate (0, moveZ, moveX) ;
				// Only forward movement counts towards travelled; the sideways motion does not.
				travelled += moveZ ;
				if (Vector3.Distance (transform.position, Vector3.zero) > maxRange || travelled > maxRange) Object.Destroy (gameObject) ;

		}

		public virtual void  setInitSpeed ( float  speed  )
		{
				// Adds the magnitude, so a negative value also speeds the shot up, for example 18
				// + |-4| = 22.
				shotSpeed += (UnityEngine.Mathf.Abs (speed)) ;
		}

		public virtual void  OnTriggerEnter ( Collider  other  )
		{
				var newRotation = Quaternion.Euler(0, (transform.rotation.eulerAngles [1] + 90), 0) ;
				if (other.gameObject.tag == "enemy") {
						if (hit) return ;
						hit = true ;
						if (hitpart) {
								newRotation = (Quaternion.Euler (0, (transform.rotation.eulerAngles [1] + 90), 0)) ;
								Instantiate (hitpart, transform.position, newRotation) ;
						}
						((scriptEnemy)other.gameObject.GetComponent (typeof(scriptEnemy))).Damage (damage, transform) ;
						Object.Destroy (gameObject) ;
				}
				if (other.gameObject.tag == "boss") {
						// Guards against a second damage call before the deferred Destroy takes
						// effect.
						if (hit) return ;
						hit = true ;
						if (hitpart) {
								newRotation = (Quaternion.Euler (0, (transform.rotation.eulerAngles [1] + 90), 0)) ;
								Instantiate (hitpart, transform.position, newRotation) ;
						}
						if (other.gameObject.GetComponent (typeof(scriptBoss1)))
								((scriptBoss1)other.gameObject.GetComponent (typeof(scriptBoss1))).Damage (damage,
										transform) ;
						else if (other.gameObject.GetComponent (typeof(scriptBoss2)))
								((scriptBoss2)other.gameObject.GetComponent (typeof(scriptBoss2))).Damage (damage,
										transform) ;
						else if (other.gameObject.GetComponent (typeof(scriptBoss2Arm)))
								((scriptBoss2Arm)other.gameObject.GetComponent (typeof(scriptBoss2Arm))).Damage (
										damage, transform) ;
						else if (other.gameObject.GetComponent (typeof(scriptBoss3)))
								((scriptBoss3)other.gameObject.GetComponent (typeof(scriptBoss3))).Damage (damage,
										transform) ;
						else if (other.gameObject.GetComponent (typeof(scriptBoss4Segment)))
								((scriptBoss4Segment)other.gameObject.GetComponent (typeof(scriptBoss4Segment))).Damage (
										damage, transform) ;
						Object.Destroy (gameObject) ;
				}
		}

		public virtual void  Main ()
		{}
}

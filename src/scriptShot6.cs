/*
 * A projectile that orbits a moving centre point. For the first shotStay seconds the centre
 * follows the player and the orbit radius grows. After that the centre travels in a direction
 * taken from the shot's yaw while the shot keeps circling it. It has no hit flag and survives
 * contact with enemy shots, clearing each one it touches. It is destroyed only on enemy or boss
 * contact or when it leaves the range around the origin.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class scriptShot6 : MonoBehaviour {
		public Transform player ;
		public float rotSpeed = 15 ;
		public float shotSpeed = 10 ;
		public float maxRange = 30 ;
		public Transform hitpart ;
		public float damage = 2 ;
		public float t ;
		public float shotTimer ;
		public Vector3 centerPosition ;
		public float shotWidth = 1.4f ;
		public float shotStay = 0.4f ;

		public virtual void  Start ()
		{
				// Cached once here and read every physics step during the opening phase.
				player = GameManager.getInstance ().player ;
		}

		public virtual void  FixedUpdate ()
		{
				// t is the orbit angle in radians, advancing rotSpeed radians per second.
				t += rotSpeed * Time.deltaTime ;
				shotTimer += Time.deltaTime ;
				Vector3 position ;
				if (shotTimer >= shotStay) {
						var moveZ = shotSpeed * Time.deltaTime ;
						// The centre moves by x -= d·cos(yaw) and z += d·sin(yaw): a yaw of 0
						// moves it towards −x, and a yaw of 90 towards +z.
						centerPosition.x = centerPosition.x -
								moveZ * Mathf.Cos ((transform.eulerAngles.y) / (180) * Mathf.PI) ;
						centerPosition.z = centerPosition.z +
								moveZ * Mathf.Sin ((transform.eulerAngles.y) / (180) * Mathf.PI) ;
						position = transform.position ;
						// x and z are set from the centre at radius shotWidth, and y is kept from
						// the current position.
						position.x = centerPosition.x + shotWidth * (Mathf.Cos (t)) ;
						transform.position = position ;
						position = transform.position ;
						position.z = centerPosition.z + shotWidth * Mathf.Sin (t) ;
						transform.position = position ;
				} else {
						// During this phase the centre is re-read from the player each step, so
						// the player's last position becomes the starting centre for the moving
						// phase.
						centerPosition = player.transform.position ;
						position = transform.position ;
						// The radius is shotWidth·(timer/shotStay)·0.8 + 0.2. That gives 0.2 at a
						// timer of 0, 1.4·0.5·0.8 + 0.2 = 0.76 at 0.2 s, and close to 1.32 just
						// before 0.4 s. It becomes the full shotWidth once the moving phase
						// starts.
						position.x = centerPosition.x + (shotWidth * (shotTimer / (shotStay)) * 0.8f + 0.2f) *(Mathf.Cos (t)) ;
						transform.position = position ;
						position = transform.position ;
						position.z = centerPosition.z + (shotWidth * (shotTimer / (shotStay)) * 0.8f + 0.2f) *Mathf.Sin (t) ;
						transform.position = position ;
				}
				// Only the distance from the origin ends the shot; there is no path-length limit
				// here.
				if (Vector3.Distance (transform.position, Vector3.zero) > maxRange) Object.Destroy (gameObject) ;

		}

		public virtual void  setInitSpeed ( float  speed  )
		{
				shotSpeed += (UnityEngine.Mathf.Abs (speed)) ;
		}

		public virtual void  OnTriggerEnter ( Collider  other  )
		{
				var newRotation = Quaternion.Euler(0, (transform.rotation.eulerAngles [1] + 90), 0) ;
				if (other.gameObject.tag == "enemy") {
						if (hitpart) {
								newRotation = (Quaternion.Euler (0, (transform.rotation.eulerAngles [1] + 90), 0)) ;
								Instantiate (hitpart, transform.position, newRotation) ;
						}
						((scriptEnemy)other.gameObject.GetComponent (typeof(scriptEnemy))).Damage (damage, transform) ;
						Object.Destroy (gameObject) ;
				}
				// Destroys only the enemy shot, so one orbiting shot can clear several.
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
				}

				if (other.gameObject.tag == "boss") {
						if (hitpart) {
								newRotation = (Quaternion.Euler (0, (transform.rotation.eulerAngles [1] + 90), 0)) ;
								Instantiate (hitpart, transform.position, newRotation) ;
						}
						// The first matching boss component takes the damage, and the shot is
						// destroyed whether or not one matched.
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

/*
 * Chases the player on the ground plane. The heading turns toward the player by at most turnSpeed
 * radians per second, and speed rises while the heading is within minAngle of the player direction
 * and falls otherwise, clamped to minSpeed..maxSpeed. Motion and spin are scaled by the sibling
 * scriptEnemy timeFactor, and audio pitch follows speed as a fraction of maxSpeed.
 */
using System;
using UnityEngine;

[Serializable]
    public class scriptMoveEnemy3 : MonoBehaviour
{
	public float rotSpeed = 2f;
	public float turnSpeed = 0.1f;
	public Vector3 directionV;
	public float worldRange = 24f;
	public float movementSpeed = 2f;
	public float maxSpeed = 10f;
	public float minSpeed = 3f;
	public float accSpeed = 2f;
	private float minAngle = 50;
	public virtual void Start (){
		Transform player;
		Vector3 goalVect;
		player = GameManager.getInstance().player;
		goalVect = player.position;
		goalVect.y = 0;
		directionV = (goalVect - transform.position).normalized;
	}

	public virtual void Update (){
		float timeFactor;
		Transform player;
		Vector3 goalVect;
		float angle;
		float angleV;
		float smooth;
		Vector3 translation;
		float Y;
		timeFactor = Mathf.Max(0, ((scriptEnemy)(GetComponent(typeof(scriptEnemy)))).timeFactor);
		player = GameManager.getInstance().player;
		goalVect = player.position;
		goalVect.y = 0;
		goalVect = (goalVect - transform.position).normalized;
		angle = Vector3.Angle(goalVect,directionV);
		angleV = (180f - angle) / 360f;
		smooth = turnSpeed * Time.deltaTime;
		if (angle < minAngle){
			movementSpeed = Mathf.Clamp(movementSpeed + (accSpeed * Time.deltaTime), minSpeed, maxSpeed);
		}else {
			movementSpeed = Mathf.Clamp(movementSpeed - (accSpeed * Time.deltaTime), minSpeed, maxSpeed);
		}
		directionV = Vector3.RotateTowards(directionV, goalVect, smooth, 0).normalized;
		translation = movementSpeed * Time.deltaTime * directionV * timeFactor;
		// Draws the heading, 10 units long, as a ray in the scene view.
		Debug.DrawRay(transform.position, directionV * 10, UnityEngine.Color.green);
		transform.Translate(translation, Space.World);
		// Spin rate grows with speed: rotSpeed 2 at speed 5 turns 10 degrees per second.
		Y = rotSpeed * Time.deltaTime * movementSpeed * timeFactor;
		transform.Rotate(new Vector3(0, Y, 0));
		((AudioSource)(GetComponent(typeof(AudioSource)))).pitch = movementSpeed / maxSpeed;
	}

	/// <summary>
	/// Each call multiplies the tuning values by independent factors in 0.9..1.1, so repeated calls
	/// compound.
	/// </summary>
	public virtual void Variance (){
		minAngle *= UnityEngine.Random.Range(0.9f, 1.1f);
		turnSpeed *= UnityEngine.Random.Range(0.9f, 1.1f);
		maxSpeed *= UnityEngine.Random.Range(0.9f, 1.1f);
		minSpeed *= UnityEngine.Random.Range(0.9f, 1.1f);
		accSpeed *= UnityEngine.Random.Range(0.9f, 1.1f);
	}

	public virtual object DamageLogic (object pfDamage){
		return pfDamage;
	}

	public virtual void DieLogic (){
	}

	public virtual void Main (){
	}
}

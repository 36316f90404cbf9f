/*
 * Steers an enemy across the ground plane toward the player. It speeds up while its heading is
 * within minAngle of the player direction and slows otherwise, clamped to minSpeed..maxSpeed.
 * While the body is above y 0.1 it sinks at vertSpeed and its horizontal step shrinks once it is
 * above height 4. The indicator is then shown at ground level, fading with height; once low enough
 * the body is pinned to y 0 and the indicator hidden. Spin and audio pitch follow the current
 * speed.
 */
using System;
using UnityEngine;

[Serializable]
    public class scriptMoveEnemy26 : MonoBehaviour
{
	public float rotSpeed = 2f;
	public float turnSpeed = 0.1f;
	public Vector3 directionV;
	public float worldRange = 24f;
	public float movementSpeed = 2f;
	public float maxSpeed = 10f;
	public float minSpeed = 3f;
	public float accSpeed = 2f;
	public float vertSpeed = 1f;
	private float minAngle = 50;
	public GameObject indicator;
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
		float turn;
		// Negative factors are clamped to 0, which stops the steered step and the spin; the
		// sinking below uses only vertSpeed and is not scaled by it.
		timeFactor = Mathf.Max(0, ((scriptEnemy)(GetComponent(typeof(scriptEnemy)))).timeFactor);
		player = GameManager.getInstance().player;
		goalVect = player.position;
		goalVect.y = 0;
		goalVect = (goalVect - transform.position).normalized;
		angle = Vector3.Angle(goalVect,directionV);
		angleV = (180f - angle) / 360f;
		smooth = turnSpeed * Time.deltaTime;
		if (angle < minAngle){
			// Example: accSpeed 2 at a 0.02 s frame adds 0.04 per frame, so from minSpeed 3 it
			// reaches maxSpeed 10 in 3.5 s.
			movementSpeed = Mathf.Clamp(movementSpeed + (accSpeed * Time.deltaTime), minSpeed, maxSpeed);
		}else {
			movementSpeed = Mathf.Clamp(movementSpeed - (accSpeed * Time.deltaTime), minSpeed, maxSpeed);
		}
		directionV = Vector3.RotateTowards(directionV, goalVect, smooth, 0).normalized;
		translation = movementSpeed * Time.deltaTime * directionV * timeFactor;
		if (transform.position.y > 0.1f){
			Vector3 vDown = Vector3.down * Time.deltaTime * timeFactor * movementSpeed / 2;
			vDown = Vector3.down * Time.deltaTime * vertSpeed;
			transform.Translate(vDown, Space.World);
			indicator.GetComponent<Renderer>().enabled = true;
			Y = 0;
			Vector3 indicatorPosition = indicator.transform.position;
			indicatorPosition.y = Y;
			indicator.transform.position = indicatorPosition;
			// Above height 4 the step is divided by height minus 3: at y 8 it moves at one fifth
			// speed.
			if (Mathf.Abs(transform.position.y) > 4f){
				translation/=Mathf.Abs(transform.position.y)-3;
			}
			// Opacity falls linearly from 1 at ground to 0 at height 20; y 10 gives 0.5.
			float newAlpha = Mathf.Max(0, 1 - Mathf.Abs(transform.position.y) / 20);
			indicator.GetComponent<Renderer>().material.color = new Color(1, 1, 1, newAlpha);
			((LineRenderer)(indicator.GetComponent(typeof(LineRenderer)))).SetPosition(1, 
			new Vector3(0, transform.position.y / indicator.transform.localScale.y, 0));
		}else {
			int tempVar = 0;
			Vector3 tempVect = transform.position;
			float tempVect_y;
			tempVect.y = tempVect_y = tempVar;
			transform.position = tempVect;
			indicator.GetComponent<Renderer>().enabled = false;
		}
		transform.Translate(translation, Space.World);
		turn = rotSpeed * Time.deltaTime * movementSpeed * timeFactor;
		transform.Rotate(new Vector3(0, turn, 0));
		((AudioSource)(GetComponent(typeof(AudioSource)))).pitch = movementSpeed / maxSpeed;
	}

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

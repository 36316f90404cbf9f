/*
 * Drifts an enemy along its local x axis at movementSpeed while a state picks how it turns. Inside
 * worldRange minus 2 of the origin it wanders (state 1); beyond worldRange it turns back inward
 * (state 2). Within playerMargin of the player it heads for the player (state 3), which overrides
 * the other two. Between worldRange minus 2 and worldRange the previous state is kept, and steps
 * and turns are scaled by timeFactor.
 */
using System;
using UnityEngine;

[Serializable]
    public class scriptMoveEnemy29 : MonoBehaviour
{
	public float rotSpeed = 2f;
	public float turnSpeed = 0.1f;
	public Vector3 directionV;
	public float worldRange = 24f;
	public int state;
	public float playerMargin = 15;
	public float movementSpeed = 2f;
	public float maxSpeed = 10f;
	public float minSpeed = 3f;
	public float accSpeed = 2f;
	public float swarmTimer;
	public float swarmDelay = 0.1f;
	public virtual void Start (){
		Transform player;
		Vector3 goalVect;
		player = GameManager.getInstance().player;
		goalVect = player.position;
		goalVect.y = 0;
		directionV = (goalVect - transform.position).normalized;
		rotSpeed = UnityEngine.Random.Range(20, 40);
		rotSpeed = rotSpeed + (rotSpeed * UnityEngine.Random.Range(-1, 1) * 2);
	}

	public virtual void Update (){
		float timeFactor;
		Transform player;
		Vector3 goalVect;
		Vector3 toGoal;
		float smooth;
		Quaternion goal;
		timeFactor = Mathf.Max(0, ((scriptEnemy)(GetComponent(typeof(scriptEnemy)))).timeFactor);
		player = GameManager.getInstance().player;
		goalVect = player.position;
		goalVect.y = 0;
		toGoal = (goalVect - transform.position).normalized;
		toGoal.y = 0;
		toGoal.Normalize();
		smooth = movementSpeed * Time.deltaTime * timeFactor;
		transform.Translate(smooth, 0, 0);
		if (Vector3.Distance(transform.position, Vector3.zero) <  worldRange - 2){
			state = 1;
		}
		if (Vector3.Distance(transform.position, Vector3.zero) >  worldRange){
			state = 2;
		}
		if (Vector3.Distance(transform.position, player.position) <  playerMargin){
			state = 3;
		}
		// Wandering: every 0.1 to 0.25 s a new random turn rate of up to 300 degrees per second in
		// either direction is drawn.
		if ((state == 1) || (state == 3)){
			swarmTimer +=  Time.deltaTime;
			if (swarmTimer >  swarmDelay){
				swarmTimer = 0;
				swarmDelay = UnityEngine.Random.Range(0.1f, 0.25f);
				rotSpeed = UnityEngine.Random.Range(-300f, 300f);
			}
			transform.Rotate(0, rotSpeed * Time.deltaTime * timeFactor, 0);
		}
		if (state == 2){
			// Facing the position turned 90 degrees about y puts local x, the travel axis, along
			// the negative position, so the enemy moves back toward the origin.
			goal = Quaternion.LookRotation( Quaternion.Euler(0,90,0) * transform.position, Vector3.up );
			transform.rotation = Quaternion.RotateTowards( transform.rotation, goal, 180 * Time.deltaTime * timeFactor );
		}
		if (state == 3){
			// Likewise, the -90 degree turn puts local x along toGoal, so travel points at the
			// player.
			goal = Quaternion.LookRotation( Quaternion.Euler(0,-90,0) * toGoal, Vector3.up );
			transform.rotation = Quaternion.RotateTowards( transform.rotation, goal, 90 * Time.deltaTime * timeFactor );
		}
	}

	public virtual object DamageLogic (object pfDamage){
		return pfDamage;
	}

	public virtual void DieLogic (){
	}

	public virtual void Main (){
	}
}

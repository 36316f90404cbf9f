/*
 * Drives a snake-like enemy from FixedUpdate. The root steers toward the player and moves forward,
 * the head sways sideways on a sine, and six segments trail the head along its recorded path. Each
 * step stores the head position in a 40-entry history, fills stretched with ten interpolated
 * points between neighbouring entries, and places the segments at spacing liStep along it.
 * DamageLogic swaps the head to a hit material, which FixedUpdate restores two steps later.
 */
using System;
using UnityEngine;

[Serializable]
    public class scriptMoveEnemy30 : MonoBehaviour
{
	public float rotSpeed = 2f;
	public float turnSpeed = 0.1f;
	public Vector3 directionV;
	public float worldRange = 24f;
	public float wiggleSpeed = 10f;
	public float wiggleTimer = 0f;
	public float movementSpeed = 2f;
	public float maxSpeed = 10f;
	public float minSpeed = 3f;
	public float accSpeed = 2f;
	public Vector3[] positions;
	public Vector3[] stretched;
	public Transform head;
	public Transform[] segments;
	public bool hitShown;
	public Material mainMat;
	private int liStep = 50;
	public virtual void Start (){
		Transform player;
		Vector3 goalVect;
		Vector3 v;
		player = GameManager.getInstance().player;
		goalVect = player.position;
		goalVect.y = 0;
		directionV = (goalVect - transform.position).normalized;
		positions = new Vector3[40];
		for (int i = 0; i < 40; i++){
			positions[i] = new Vector3(head.position.x, head.position.y, head.position.z);
		}
		stretched = new Vector3[600];
		mainMat = ((Renderer)(head.GetComponent(typeof(Renderer)))).material;
		for (int i = 0; i <= 5; i++){
			v = new Vector3(head.position.x, head.position.y, head.position.z);
			segments[i].position = v;
		}
	}

	public virtual void FixedUpdate (){
		float timeFactor;
		Transform player;
		Vector3 goalVect;
		float angle;
		float angleV;
		float smooth;
		float playerDist;
		float rotAmount;
		float newYRot;
		float yRadians;
		float newX;
		float newZ;
		float remaining;
		int newStep;
		timeFactor = Mathf.Max(0, ((scriptEnemy)(GetComponent(typeof(scriptEnemy)))).timeFactor);
		player = GameManager.getInstance().player;
		goalVect = player.position;
		goalVect.y = 0;
		goalVect = (goalVect - transform.position).normalized;
		goalVect.y = 0;
		goalVect.Normalize();
		angle = Vector3.Angle(goalVect,directionV);
		angleV = (180f - angle) / 360f;
		smooth = turnSpeed * Time.deltaTime;
		directionV = Vector3.RotateTowards(directionV, goalVect, smooth, 0).normalized;
		playerDist = Vector3.Distance(player.position, transform.position);
		// When closing in (within 6 units and less than 90 degrees off) it accelerates and runs
		// child animations at full rate; otherwise they run at half rate, both scaled by
		// timeFactor.
		if (playerDist < 6 && angle < 90){
			movementSpeed = Mathf.Clamp(movementSpeed + (accSpeed * Time.deltaTime), minSpeed, maxSpeed);
			foreach (Animation childAnim in GetComponentsInChildren<Animation>()){
				foreach (AnimationState anim in childAnim){
					anim.speed = 1 * timeFactor;
				}
			}
		}else {
			movementSpeed = Mathf.Clamp(movementSpeed - accSpeed + (Time.deltaTime / 2), minSpeed, maxSpeed);
			foreach (Animation childAnim in GetComponentsInChildren<Animation>()){
				foreach (AnimationState anim in childAnim){
					anim.speed = 0.5f * timeFactor;
				}
			}
		}
		smooth = movementSpeed * Time.deltaTime * timeFactor;
		// The step uses the facing set on the previous step; the rotation is updated to directionV
		// only afterwards.
		transform.Translate(0, 0, smooth);
		rotAmount = rotSpeed * Time.deltaTime * movementSpeed * timeFactor;
		transform.rotation = Quaternion.LookRotation( directionV, Vector3.up );
		wiggleTimer +=  (Time.deltaTime * wiggleSpeed * timeFactor);
		newYRot = transform.rotation.eulerAngles.y;
		yRadians = newYRot * Mathf.Deg2Rad;
		// The offset (cos yaw, 0, -sin yaw) is the body's right axis, so the head swings up to 1
		// unit to each side while its yaw swings up to 35 degrees.
		newX = transform.position.x + Mathf.Sin(wiggleTimer) * 1 * Mathf.Cos(yRadians);
		Vector3 tempVect = head.position;
		tempVect.x = newX;
		head.position = tempVect;
		newZ = transform.position.z + Mathf.Sin(wiggleTimer) * 1 * Mathf.Sin(yRadians) * -1;
		Vector3 headPosition = head.position;
		headPosition.z = newZ;
		head.position = headPosition;
		head.rotation = Quaternion.Euler(0, newYRot + (Mathf.Cos(wiggleTimer - 0) * 35), 0);
		positions[0] = head.position;
		// After the shift, entries 0 and 1 both hold the current head position, and the oldest
		// entry is dropped.
		for (int i = 38; i >= 0; i--){
			positions[i + 1].x = positions[i].x;
			positions[i + 1].y = positions[i].y;
			positions[i + 1].z = positions[i].z;
		}
		// Only 38 gaps are filled, so stretched indices 0 to 379 are in use.
		for (int i = 0; i < 38; i++){
			stretched[i * 10] = positions[i];
			for (int k = 1; k < 10; k++){
				remaining = k / 10f;
				stretched[k + i * 10] = new Vector3(positions[i].x + ((positions[i + 1].x - positions[i].x) * remaining), positions[i].y + ((positions[i + 1].y - positions[i].y) * remaining), positions[i].z + ((positions[i + 1].z - positions[i].z) * remaining));
			}
		}
		// liStep eases 2% toward 100 / (2 * speed) and is rounded: from 50 with speed 3 the target
		// is 16.67 and the new value is 49.
		newStep = (int)Mathf.Round(Mathf.Lerp(liStep, 100f / (movementSpeed * 2), 0.02f));
		liStep = newStep;
		float stepIndex = Mathf.Round(liStep * 0.7f);
		// With liStep 49, stepIndex is 34 and the segments sit at indices 34, 83, 132, 181, 230
		// and 279.
		for (int i = 0; i <= 5; i++){
			segments[i].position = new Vector3(stretched[(int)(stepIndex + (i * liStep))].x, stretched[(int)(stepIndex + (i * liStep))].y, stretched[(int)(stepIndex + (i * liStep))].z);
		}
		if (head.position - segments[0].position != Vector3.zero){
			segments[0].rotation = Quaternion.LookRotation( Quaternion.Euler(0,0,0) * (head.position - segments[0].position), Vector3.up );
		}
		for (int i = 1; i <= 5; i++){
			// Coincident points give no direction to look along, so that segment keeps its
			// rotation.
			if (segments[i].position - segments[i - 1].position == Vector3.zero) continue;
			segments[i].rotation = Quaternion.LookRotation( Quaternion.Euler(0,0,0) * (segments[i - 1].position - segments[i].position), Vector3.up );
		}
		// The first step after a hit only marks the flash as shown; the next one restores mainMat,
		// so the flash lasts two fixed steps.
		if (((Renderer)(head.GetComponent(typeof(Renderer)))).material !=  mainMat){
			if (!hitShown){
				hitShown = true;
			}else {
				((Renderer)(head.GetComponent(typeof(Renderer)))).material = mainMat;
			}
		}
	}

	public virtual float DamageLogic (float pfDamage){
		if (pfDamage > 0){
			Material mat;
			mat = UnityEngine.Resources.Load("hitMaterial") as Material;
			((Renderer)(head.GetComponent(typeof(Renderer)))).material = mat;
			hitShown = false;
		}
		return pfDamage;
	}

	public virtual void DieLogic (){
	}

	public virtual void Variance (){
		turnSpeed *= UnityEngine.Random.Range(0.8f, 1.2f);
		maxSpeed *= UnityEngine.Random.Range(0.8f, 1.2f);
		minSpeed *= UnityEngine.Random.Range(0.8f, 1.2f);
		accSpeed *= UnityEngine.Random.Range(0.8f, 1.2f);
		wiggleSpeed *= UnityEngine.Random.Range(0.8f, 1.2f);
	}

	public virtual void Main (){
	}
}

/*
 * Runs an enemy in two phases tracked by phase. Phase 0 is a spawn arc under its parent, hidden
 * and pinned for the first second; after spawnTime it detaches, drops to y 0 and clears its tilt.
 * Phase 1 steers toward the player inside its own spinning frame and calls scriptEnemy.Die once
 * spawnTimer reaches lifeTime. On death it bursts into one explosion plus a ring of eight, but
 * only while a boss-tagged object exists.
 */
using System;
using UnityEngine;

[Serializable]
    public class scriptMoveEnemy27 : MonoBehaviour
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
	public Transform explosion;
	public GameObject indicator;
	public int phase;
	public float spawnTime = 1.8f;
	public float spawnTimer;
	public float lifeTime = 20.0f;
	public virtual void Start (){
		Transform player;
		Vector3 goalVect;
		player = GameManager.getInstance().player;
		goalVect = player.position;
		goalVect.y = 0;
		directionV = (goalVect - transform.position).normalized;
		phase = 0;
		rotSpeed = UnityEngine.Random.Range(20, 40);
		// Range with int arguments excludes the max, so the factor is -1 or 0 and rotSpeed ends up
		// negated or unchanged: 30 becomes -30 or stays 30.
		rotSpeed = rotSpeed + (rotSpeed * UnityEngine.Random.Range(-1, 1) * 2);
		transform.localEulerAngles = new Vector3(90, 90, 0);
	}

	public virtual void Update (){
		float timeFactor;
		Transform player;
		Vector3 goalVect;
		float angle;
		float smooth;
		Vector3 translation;
		float indicatorDistance;
		GameObject boss;
		float rotSpd;
		timeFactor = Mathf.Max(0, ((scriptEnemy)(GetComponent(typeof(scriptEnemy)))).timeFactor);
		player = GameManager.getInstance().player;
		goalVect = player.position;
		goalVect.y = 0;
		goalVect = (goalVect - transform.position).normalized;
		goalVect.y = 0;
		goalVect.Normalize();
		angle = Vector3.Angle(goalVect,directionV);
		smooth = turnSpeed * Time.deltaTime;
		// This one accelerates while its heading is 80 degrees or more off the player direction
		// and slows when it is closer.
		if (angle >=  80){
			movementSpeed = Mathf.Clamp(movementSpeed + (accSpeed * Time.deltaTime), minSpeed, maxSpeed);
		}else {
			movementSpeed = Mathf.Clamp(movementSpeed - (accSpeed * Time.deltaTime), minSpeed, maxSpeed);
		}
		directionV = Vector3.RotateTowards(directionV, goalVect, smooth, 0).normalized;
		translation = movementSpeed * Time.deltaTime * directionV * timeFactor;
		indicatorDistance = 1f;

		if (phase == 0){
			spawnTimer +=  Time.deltaTime;
			boss = GameObject.FindGameObjectWithTag("boss");
			// Phase 0 discards the steered step. The arc tilts about local x by -180 degrees per
			// spawnTime, centred at 0.5 s, and moves 14 units per second; with spawnTime 1.8, at
			// 1.4 s the step has turned 90 degrees from local up.
			translation = Quaternion.Euler((spawnTimer - 0.5f) / spawnTime * -180, 0, 0) * Vector3.up * Time.deltaTime * 14;
			transform.Translate(translation);

			if (spawnTimer < 1f){
				((Renderer)(GetComponent(typeof(Renderer)))).enabled = false;
				// Resetting the local position on each hidden frame throws away the arc so far, so
				// the visible path starts from this point at 1 s.
				transform.localPosition = new Vector3(-0.8f, 0, 0);
			}else if (spawnTimer >=  1f){
				((Renderer)(GetComponent(typeof(Renderer)))).enabled = true;
			}
			if (spawnTimer >=  spawnTime){
				transform.parent = null;
				phase = 1;
				Vector3 position = transform.position;
				position.y = 0;
				transform.position = position;
				Vector3 angles = transform.localEulerAngles;
				angles.x = 0;
				transform.localEulerAngles = angles;
				angles = transform.localEulerAngles;
				angles.z = 0;
				transform.localEulerAngles = angles;
			}
		}else if (phase == 1){
			// spawnTimer is not reset between phases, so lifeTime counts from spawn: with the
			// defaults, death comes about 18.2 s into phase 1.
			spawnTimer +=  Time.deltaTime;
			if (spawnTimer >=  lifeTime){
				((scriptEnemy)(GetComponent(typeof(scriptEnemy)))).Die(false, null);
			}
			// Translate here works in local space, so the steered step is applied relative to the
			// current spin rather than along world axes.
			transform.Translate(translation);
			rotSpd = rotSpeed * Time.deltaTime;

			transform.Rotate(new Vector3(0, rotSpd, 0));
		}
	}

	public virtual void Variance (){
		turnSpeed *= UnityEngine.Random.Range(0.6f, 1.4f);
		rotSpeed *= UnityEngine.Random.Range(0.9f, 1.4f);
		maxSpeed *= UnityEngine.Random.Range(0.8f, 1.2f);
		minSpeed *= UnityEngine.Random.Range(0.8f, 1.2f);
		accSpeed *= UnityEngine.Random.Range(0.8f, 1.2f);
		vertSpeed *= UnityEngine.Random.Range(0.8f, 1.2f);
	}

	public virtual object DamageLogic (object pfDamage){
		return pfDamage;
	}

	public virtual void DieLogic (){
		Transform explode = null;
		if (!((bool)GameObject.FindGameObjectWithTag("boss"))) return;
		explode = (Transform)(UnityEngine.Object.Instantiate(explosion, transform.position, transform.rotation));
		((scriptEnemyBurn)(explode.GetComponent(typeof(scriptEnemyBurn)))).damage = 3;
		((ParticleSystem)(explode.GetComponent(typeof(ParticleSystem)))).startDelay = 0;
		((ParticleSystem)(explode.GetComponent(typeof(ParticleSystem)))).Stop();
		((ParticleSystem)(explode.GetComponent(typeof(ParticleSystem)))).Play();
		((ParticleSystem)(explode.GetComponent(typeof(ParticleSystem)))).startSpeed = 5;
		((ParticleSystem)(explode.GetComponent(typeof(ParticleSystem)))).emissionRate = 50;
		((SphereCollider)(explode.GetComponent(typeof(SphereCollider)))).radius = 1.4f;
		// PlayClipAtPoint plays through a temporary source, so the sound does not depend on this
		// object staying alive.
		AudioSource.PlayClipAtPoint(((AudioSource)(GetComponent(typeof(AudioSource)))).clip, transform.position);
		for (int i = 0; i < 8; i++){
			// Euler(0, i*45, 90) rolls forward without changing it and then yaws it, placing the
			// eight copies 45 degrees apart on a horizontal circle of radius 2.
			explode = (Transform)(UnityEngine.Object.Instantiate(explosion, transform.position + (Quaternion.Euler(0, i * 360 / 8, 90) * Vector3.forward * 2), transform.rotation));
			// Ring copies are silenced and start 0.1 s later, so only the central blast is heard.
			explode.GetComponent<AudioSource>().Stop();
			((AudioSource)(explode.GetComponent(typeof(AudioSource)))).enabled = false;
			((scriptEnemyBurn)(explode.GetComponent(typeof(scriptEnemyBurn)))).damage = 3;
			((ParticleSystem)(explode.GetComponent(typeof(ParticleSystem)))).startDelay = 0.1f;
			((ParticleSystem)(explode.GetComponent(typeof(ParticleSystem)))).Stop();
			((ParticleSystem)(explode.GetComponent(typeof(ParticleSystem)))).Play();
			((ParticleSystem)(explode.GetComponent(typeof(ParticleSystem)))).startSpeed = 5;
			((ParticleSystem)(explode.GetComponent(typeof(ParticleSystem)))).emissionRate = 50;
			((SphereCollider)(explode.GetComponent(typeof(SphereCollider)))).radius = 1.4f;
		}
	}

	public virtual void Main (){
	}
}

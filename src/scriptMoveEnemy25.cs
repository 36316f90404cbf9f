/*
 * Drives a mine-like enemy that waits motionless for shotDelay, then turns on its particle
 * emission and waits for the player to come within lockRadius. It then locks on, accelerating
 * toward the player, and dies lockTime later. lifeTimer ends it in any phase; it counts from spawn
 * until the lock resets it to lockTime.
 */
using UnityEngine;

[System.Serializable]
public class scriptMoveEnemy25 : MonoBehaviour
{	
		
	public float rotSpeed = 2;
	public float turnSpeed = 0.1f;
	public Vector3 directionV;
	public float worldRange = 24;

	public float movementSpeed = 2;
	public float maxSpeed = 10;
	public float minSpeed = 3;
	public float accSpeed = 2;
	
	public Transform explosion;
	public float shotTimer;
	public float shotDelay = 2;
	public float lockRadius = 5;
	public float lockTime = 3;
	
	public float lifeTimer = 10;
	
	public int phase;

	public virtual void Start ()
	{
		Transform player = GameManager.getInstance().player;
		Vector3 playerPosition = player.position;
		playerPosition.y = 0;
		Vector3 toPlayer = (playerPosition-transform.position).normalized;
		directionV = toPlayer;
		
		// The integer overloads give a speed of 20 to 39. Random.Range(-1,1) returns -1 or 0, so
		// the speed either stays or flips sign; for example, 30 becomes -30.
		rotSpeed = Random.Range(20,40);
		rotSpeed += rotSpeed*Random.Range(-1,1)*2;
		GetComponent<scriptEnemy>().setFullScale();
		GetComponent<scriptEnemy>().Spawn();
	}
	
	public virtual void Update ()
	{
		float timeFactor = Mathf.Max(0,GetComponent<scriptEnemy>().timeFactor);
				
		Transform player = GameManager.getInstance().player;
		Vector3 playerPosition = player.position;
		playerPosition.y = 0;
		Vector3 toPlayer = (playerPosition-transform.position).normalized;
		toPlayer.y = 0;
		toPlayer.Normalize();
		
		shotTimer += Time.deltaTime*timeFactor;	
		lifeTimer -= Time.deltaTime*timeFactor;	
		
		float maxDelta = turnSpeed*Time.deltaTime;
		directionV = Vector3.RotateTowards(directionV,toPlayer,maxDelta,0).normalized;
		
		if (phase == 0){
			// Holding the speed at zero here keeps the enemy still through phase 1 as well, since
			// only phase 2 raises it.
			movementSpeed = 0;
			if (shotTimer > shotDelay){
				phase = 1;
				((ParticleSystem)(GetComponentInChildren(typeof(ParticleSystem)))).enableEmission = true;
				shotTimer = 0;
			}
		}
		
		if(phase == 1){
			float playerDistance = Vector3.Distance(playerPosition,transform.position);
			if (playerDistance < lockRadius){
				phase = 2;
				((ParticleSystem)(GetComponentInChildren(typeof(ParticleSystem)))).emissionRate = 2;
				((ParticleSystem)(GetComponentInChildren(typeof(ParticleSystem)))).startLifetime = 0.25f;
				lifeTimer = lockTime;
				shotTimer = 0;
			}
		}
		
		
		if (phase == 2){
			// Speed rises by accSpeed per frame, not per second, clamped between minSpeed and
			// maxSpeed: from 0, successive frames give 3, 5, 7, 9, then 10.
			movementSpeed = Mathf.Clamp(movementSpeed + accSpeed, minSpeed,maxSpeed);
			
			// shotTimer was reset at lock, so this fires lockTime after locking.
			if (shotTimer >= lockTime)
				GetComponent<scriptEnemy>().Die(false,null);
		}
		
		if (lifeTimer <= 0)
			GetComponent<scriptEnemy>().Die(false,null);
		
		Vector3 step = movementSpeed*Time.deltaTime*directionV*timeFactor;
		transform.Translate(step,Space.World);
			
		float turn = rotSpeed*Time.deltaTime*timeFactor;
		transform.Rotate(new Vector3(0,turn,0));
	}

	public virtual object DamageLogic (object pfDamage)
	{

			// Returns the damage unchanged.
			return pfDamage;

	}
	
	public virtual void DieLogic ()
	{
		
	}

	public virtual void Main ()
	{

	}
	



}

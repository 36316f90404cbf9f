/*
 * Steers an enemy at the player through a five-phase cycle: it brakes and turns to face the player
 * (0), accelerates while homing (1), closes in inside minDistance (2), fires a three-shot spread
 * once close and lined up (3), then slows down during a cooldown (4) before returning to 0. Each
 * Update recomputes the flat direction to the player, advances the phase, adjusts speed and
 * heading for that phase, then moves along directionV and faces it. The arm animations play only
 * while firing.
 */
using UnityEngine;

[System.Serializable]
public class scriptMoveEnemy12 : MonoBehaviour
{
	public float rotSpeed = 2;
	public float turnSpeed = 0.1f;
	public Vector3 directionV;
	public Vector3 turnV;
	public float worldRange = 24f;
	
	public int phase = 0;
	public GameObject[] arms;
	
	public float movementSpeed 		= 2;
	public float maxSpeed 			= 10;
	public float minSpeed;
	public float accSpeed 			= 2;

	/// <summary>
	/// Seconds spent in phase 3 before the volley fires; shotTimer is zeroed on entering phase 3
	/// and must pass this value.
	/// </summary>
	float shotDelay = 0.3f;
	/// <summary>
	/// Compared with shotTimer in phase 4; because the timer carries on from phase 3, the pause
	/// after a volley is about 2 - 0.3 = 1.7 seconds with the defaults.
	/// </summary>
	float attackWait = 2.0f;
	float followAngle = 90;
	float minAngle = 40;
	float minDistance = 7;
	float damageRange = 4.5f;
	float damage = 1f;
	public Transform shotType;
	
	public float shotTimer;
	
	public virtual void Start ()
	{
		Transform player 					= GameManager.getInstance().player;
		Vector3 target						= player.position;
		target.y 							= 0f;
		Vector3 targetV 					= (target - transform.position).normalized;
		
		
		directionV 							= targetV;
		turnV 								= new Vector3(targetV.x, targetV.y, targetV.z);

		((Animation)arms[0].GetComponent(typeof(Animation))).Stop();
		((Animation)arms[1].GetComponent(typeof(Animation))).Stop();

		// Quaternion.EulerAngles takes radians, so each axis gets a random turn of up to 180
		// degrees.
		arms [0].transform.rotation = Quaternion.EulerAngles (Random.Range (0f, Mathf.PI), Random.Range (0f, Mathf.PI), Random.Range (0f, Mathf.PI));
		arms [1].transform.rotation = Quaternion.EulerAngles (Random.Range (0f, Mathf.PI), Random.Range (0f, Mathf.PI), Random.Range (0f, Mathf.PI));

		// Damage on contact is 2 in most phases and 4 while firing in phase 3.
		damage 								= 2;
	}
	
	public virtual void Update ()
	{
		float fTimeFactor 					= Mathf.Max(0, ((scriptEnemy)GetComponent(typeof(scriptEnemy))).timeFactor);
		Transform player 					= GameManager.getInstance().player;
		Vector3 target						= player.position;
		target.y 							= 0f;
		Vector3 targetV 					= (target - transform.position).normalized;

		// Unsigned angle in degrees, 0 to 180, between the heading and the flat direction to the
		// player.
		float fAngle 						= Vector3.Angle(targetV, directionV);
		// Distance uses the player's real position, not the flattened target, so any height
		// difference counts toward it.
		float dist							= Vector3.Distance(player.position, transform.position);
		// RotateTowards reads this as radians, so turnSpeed 0.1 turns the heading about 5.7
		// degrees per second.
		float fMaxTurn						= turnSpeed * Time.deltaTime;
		
		// The transitions run in order within one frame, so a close, lined-up player can take the
		// enemy from phase 0 through 1 and 2 into 3 at once.
		if (phase == 0 && fAngle < minAngle)
			phase							= 1;
		
		if (phase == 1 && dist < minDistance)
			phase							= 2;
		
		if (phase == 2 && dist > minDistance)
			phase							= 0;
		
		// Firing needs the player inside damageRange and within half of minAngle of the heading,
		// 20 degrees by default.
		if (phase == 2 && dist < damageRange && fAngle < minAngle / 2)
		{
			shotTimer 						= 0f;
			phase							= 3;
		}
		
		if (phase == 0)
		{
			movementSpeed					= Mathf.Clamp(movementSpeed - accSpeed * 5 * Time.deltaTime, minSpeed, maxSpeed * 2);
			
			// In phase 0 it only turns once it has slowed to speed 1 or below, so it overshoots
			// before coming about.
			if (movementSpeed <= 1)
				directionV					= Vector3.RotateTowards(directionV, targetV, fMaxTurn, 0).normalized;
			
			((Animation)arms[0].GetComponent(typeof(Animation))).Stop();
			((Animation)arms[1].GetComponent(typeof(Animation))).Stop();
		}
		else if (phase == 1)
		{
			// Phase 1 caps speed at maxSpeed, while phases 2 and 3 let it reach twice that.
			movementSpeed					= Mathf.Clamp(movementSpeed + accSpeed * 2 * Time.deltaTime, minSpeed, maxSpeed);
			directionV						= Vector3.RotateTowards(directionV, targetV, fMaxTurn, 0).normalized;
		}
		else if (phase == 2)
		{
			movementSpeed					= Mathf.Clamp(movementSpeed + accSpeed * 2 * Time.deltaTime, minSpeed, maxSpeed * 2);
			// Turning is halved while closing in and cut to a tenth while firing, so the charge
			// holds its line.
			fMaxTurn 						*= 1f/2f;
			directionV						= Vector3.RotateTowards(directionV, targetV, fMaxTurn, 0).normalized;
			// damageRange follows speed, so a faster charge starts firing from farther away; at
			// speed 9 the range is 4.5.
			damageRange 					= movementSpeed / 2;
		}
		else if (phase == 3)
		{
			movementSpeed					= Mathf.Clamp(movementSpeed + accSpeed * 2 * Time.deltaTime, minSpeed, maxSpeed * 2);
			fMaxTurn 						*= 1f/10f;
			directionV						= Vector3.RotateTowards(directionV, targetV, fMaxTurn, 0).normalized;
			((Animation)arms[0].GetComponent(typeof(Animation))).Play();
			((Animation)arms[1].GetComponent(typeof(Animation))).Play();
			damage							= 4;
			
			shotTimer 						+= Time.deltaTime;
			if (shotTimer > shotDelay)
			{
				Transform shot;				
				int halfWidth				= Random.Range(-30, 30);
				halfWidth					= 0;
				for (int i = 0; i < 3; i++)
				{
					targetV					= (player.position - transform.position).normalized;
					targetV					= directionV;
					// Three shots at -30, 0 and +30 degrees around the current heading, spawned 3
					// units ahead.
					targetV 				= Quaternion.Euler(0f, -30f + halfWidth + 30 * i, 0f) * targetV;
					shot 					= (Transform)Instantiate(shotType, transform.position + directionV * 3f,
					                          	Quaternion.LookRotation(targetV, Vector3.forward));
					((scriptEnemyShot2)shot.GetComponent(typeof(scriptEnemyShot2))).damage = 1;
					((scriptEnemyShot2)shot.GetComponent(typeof(scriptEnemyShot2))).shotSpeed = Random.Range(7f, 9f);
				}
				
				((ParticleSystem)GetComponentInChildren(typeof(ParticleSystem))).Stop();
				((ParticleSystem)GetComponentInChildren(typeof(ParticleSystem))).Play();
				GetComponent<AudioSource>().Play();
				
				// shotTimer is not reset here, so the cooldown in phase 4 counts from the start of
				// phase 3.
				phase						= 4;
			}
		}
		else if (phase == 4)
		{
			// The clamp to maxSpeed pulls a charge that ran above it straight back down on the
			// first frame of phase 4.
			movementSpeed					= Mathf.Clamp(movementSpeed - accSpeed * 4 * Time.deltaTime, minSpeed, maxSpeed);
				shotTimer					+= Time.deltaTime;
			damage							= 2;
			
			if (shotTimer > attackWait)
				phase						= 0;
		}
		
		Vector3 move 						= movementSpeed * Time.deltaTime * directionV * fTimeFactor;
		
		Debug.DrawRay(transform.position, directionV * 10, Color.green);
		transform.Translate(move, Space.World);
		// Facing is rebuilt from the heading with world up, so the model always points where it
		// moves.
		transform.rotation 					= Quaternion.LookRotation(directionV, Vector3.up);
	}

	/// <summary>
	/// Each tuning value gets its own random factor between 0.9 and 1.1.
	/// </summary>
	public virtual void Variance()
	{
		turnSpeed 							*= Random.Range(0.9f, 1.1f);
		rotSpeed 							*= Random.Range(0.9f, 1.1f);
		maxSpeed 							*= Random.Range(0.9f, 1.1f);
		minSpeed 							*= Random.Range(0.9f, 1.1f);
		accSpeed 							*= Random.Range(0.9f, 1.1f);
	}
	
	public virtual object DamageLogic(object pfDamage)
	{
		return pfDamage;
	}
	
	public virtual void DieLogic()
	{
	}
	
	/// <summary>
	/// Returns the damage field, which is 4 from the first phase 3 frame until phase 4 sets it back
	/// to 2.
	/// </summary>
	public virtual float GetDamage()
	{
		return damage;
	}
}

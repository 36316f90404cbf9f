/*
 * Drives an enemy that drifts along a heading toward where the player stood at spawn, bounces
 * inside the worldRange circle, and keeps a laser aim point, targetV, that chases the player.
 * While its health stays at or above 80% it only moves. Once health falls below that, it enters
 * phase 2: it hides the icerock, spins the drill and spawns debris. In phase 2 it draws a beam
 * whenever the aim point is within 4 units of the player, and within 1 unit it damages and freezes
 * the player. It expects a scriptEnemy, a LineRenderer, an AudioSource and a child ParticleSystem
 * on the same object.
 */
using UnityEngine;

[System.Serializable]
public class scriptMoveEnemy14 : MonoBehaviour
{
	public float rotSpeed		= 2;
	/// <summary>
	/// How fast the aim point closes on the player. After a drop it climbs back by maxLaserSpeed
	/// per second.
	/// </summary>
	private float laserSpeed	= 9;
	public float maxLaserSpeed  = 9;
	public float turnSpeed 		= 0.1f;
	public Vector3 directionV;
	/// <summary>
	/// Holds the aim point as a world position, not a direction.
	/// </summary>
	public Vector3 targetV;
	public float worldRange 	= 24f;
	
	public int phase 			= 0;
	
	public float rotationSpeed 	= 100f;
	public float rotationDir;
	
	public float movementSpeed 	= 2;
	public float maxSpeed 		= 10;
	public float minSpeed 		= 3;
	public float accSpeed 		= 2;

	public Transform icerock;
	public Transform beampoint;
	public Transform splitPart;
	public Transform drill;
	float animationSpeed 		= 3;
	float animationTimer		= 0;
	
	/// <summary>
	/// SpawnDebris runs until this drops below zero. Starting at 1 gives two pieces: the first call
	/// leaves 0, and the second cancels the repeat.
	/// </summary>
	int debrisCounter 			= 1;

	public Transform shotType;
	
	public float shotTimer;
	public float shotDelay = 2;
	
	public virtual void Start ()
	{
		Transform player 					= GameManager.getInstance().player;
		Vector3 target						= player.position;
		target.y 							= 0f;
		// This local shadows the field. The field itself is set to the player's position below.
		Vector3 targetV 					= (target - transform.position).normalized;
		
		directionV 							= targetV;
		
		rotationDir 						= Random.Range(0f, 2f * Mathf.PI);
		rotationSpeed 						= Random.Range(50, 200);
		
		this.targetV						= target;
	}
	
	public virtual void Update ()
	{
		// fTimeFactor allows for time like control in videogames
		float fTimeFactor 					= Mathf.Max(0, ((scriptEnemy)GetComponent(typeof(scriptEnemy))).timeFactor);
		Transform player 					= GameManager.getInstance().player;
		Vector3 target						= player.position;
		target.y 							= 0f;
		Vector3 targetDir 					= (target - transform.position).normalized;
		targetDir.y 						= 0f;
		targetDir.Normalize();
		
		Vector3 move 						= movementSpeed * Time.deltaTime * directionV * fTimeFactor;
		transform.Translate(move, Space.World);
		Debug.DrawRay(transform.position, directionV * 10, Color.green);
		
		float dist 							= Vector3.Distance(transform.position, Vector3.zero);
		
		if (phase == 0 && dist < worldRange - 1f)
			phase 							= 1;
		
		// Phases 1 and 2 both bounce off the edge, but here a bounce does not raise the speed.
		if (phase >= 1)
		{
			if (dist > worldRange)
			{
				directionV 						= Vector3.Reflect(directionV, transform.position.normalized);
				transform.Translate(movementSpeed * directionV * Time.deltaTime * fTimeFactor, Space.World);
			}
			
			// switch to alt state to spawn debris
			if (phase == 1 && GetComponent<scriptEnemy>().health < GetComponent<scriptEnemy>().healthMax * 0.8f)
			{
				// Phase 2 can start only once, since it requires phase 1. The aim point restarts
				// at the enemy, so the beam must sweep out to the player. Debris spawns at once,
				// then every 0.3 s.
				phase						= 2;
				icerock.GetComponent<Renderer>().enabled = false;
				this.targetV 				+= (target - this.targetV) * 0.8f;	// adjust the laser position
				this.targetV 				= transform.position;
				// start spawning debris
				InvokeRepeating("SpawnDebris", 0f, 0.3f);
			}
		}
		
		// The drill turns at 540 degrees per second, scaled by the time factor.
		if (phase == 2)
			drill.Rotate(new Vector3(0, -540f * Time.deltaTime * fTimeFactor, 0f));
		
		dist 								= Vector3.Distance(target, transform.position);
		
		// The aim point rides along with the enemy's movement, keeping its offset while the player
		// is far.
		targetV								+= move;
		
		if (dist < 12f)
		{
			dist							= Vector3.Distance(target, transform.position) >= 10f ? 1f : 5f / Vector3.Distance(target, transform.position);
			// Within 12 units the aim closes at laserSpeed times max(4/distance, 0.3). For
			// example, at distance 8 the factor is 0.5 (4.5 units/s with laserSpeed 9); at
			// distance 2 it is 2 (18 units/s).
			dist							= Mathf.Max(4f / Vector3.Distance(target, transform.position), 0.3f);
			
			float fStep 					= Time.deltaTime * laserSpeed * dist * fTimeFactor;
			targetV 						= Vector3.MoveTowards(targetV, target, fStep);
		}
		
		Debug.DrawRay(transform.position, targetV - transform.position, Color.red);

		// From here on, dist is the gap between the aim point and the player.
		dist 								= Vector3.Distance(target, targetV);
		shotTimer 							+= Time.deltaTime;
		LineRenderer line 					= (LineRenderer)GetComponent(typeof(LineRenderer)) as LineRenderer;
		
		if (laserSpeed < maxLaserSpeed)
			laserSpeed 						= Mathf.Min(maxLaserSpeed, laserSpeed + maxLaserSpeed * Time.deltaTime);
		
		if (phase == 2 && dist < 4f)
		{
			shotTimer						= 0f;
			line.enabled 					= true;
			line.SetPosition(0, beampoint.position);
			line.SetPosition(1, targetV);
			
			// The beam fades with the gap: 3 units gives alpha 0.2, 1.2 units gives 0.5.
			float alpha 					= 0.6f / dist;
			line.SetColors(new Color(0f, 1f, 1f, alpha), new Color(0f, 0f, 1f, alpha));
			line.SetWidth(0.2f, 0.2f);
			
			laserSpeed 						= maxLaserSpeed;
			
			GetComponent<AudioSource>().pitch = 0.3f;
			GetComponent<AudioSource>().volume = 0.5f;
			
			if (!GetComponent<AudioSource>().isPlaying)
				GetComponent<AudioSource>().Play();
	

			// deciding if the laser is aimed at the player
			// hurt the player
			if (dist < 1f)
			{
				// continuous laser
				float fDamage 				= 3f * Time.deltaTime;
				((scriptPlayer)player.GetComponent(typeof(scriptPlayer))).TakeDamage(fDamage);
				
				// Damage is 3 per second and freeze 0.4 per second. Both scale with deltaTime
				// only, not with the time factor.
				fDamage 					= 0.4f * Time.deltaTime;
				((scriptPlayer)player.GetComponent(typeof(scriptPlayer))).Freeze(fDamage);
				
				line.SetColors(new Color(1f, 1f, 1f, 1f), new Color(0.2f, 0.5f, 1f, 0.8f));
				line.SetWidth(0.6f, 0.6f);
				// Scrolls the beam texture backward while the beam touches the player.
				animationTimer 				-= animationSpeed * Time.deltaTime;
				Vector2 offset 				= new Vector2 (animationTimer, 0f);
				line.material.SetTextureOffset ("_MainTex", offset);
				
				((ParticleSystem)GetComponentInChildren(typeof(ParticleSystem))).enableEmission = true;
				GetComponent<AudioSource>().pitch = 0.6f;
				GetComponent<AudioSource>().volume = 1f;
			}
			else
				((ParticleSystem)GetComponentInChildren(typeof(ParticleSystem))).enableEmission = false;
		}
		else
		{
			// Outside phase 2, or when the aim is 4 or more units away, the beam, particles and
			// sound are all switched off.
			line.enabled 					= false;
			((ParticleSystem)GetComponentInChildren(typeof(ParticleSystem))).enableEmission = false;
			if (GetComponent<AudioSource>().isPlaying)
				GetComponent<AudioSource>().Stop();
		}
		
		
		float fX 							= rotationSpeed * Time.deltaTime * fTimeFactor * Mathf.Cos(rotationDir);
		float fY 							= rotationSpeed * Time.deltaTime * fTimeFactor * Mathf.Sin(rotationDir);
		
		transform.Rotate(new Vector3(fX, 0f, fY));
	}
	
	public virtual void SpawnDebris()
	{
		// Each piece is parented to the enemy, so it moves and spins with it.
		Transform split = (Transform)Instantiate(splitPart, transform.position, transform.rotation);
		
		split.parent 							= transform;
		
		if (debrisCounter <= 0)
			CancelInvoke("SpawnDebris");
		debrisCounter--;
	}
	
	public virtual void Variance()
	{
		
		// Each call rescales these five values by up to ±10%, and repeated calls compound.
		turnSpeed 							*= Random.Range(0.9f, 1.1f);
		rotSpeed 							*= Random.Range(0.9f, 1.1f);
		maxSpeed 							*= Random.Range(0.9f, 1.1f);
		minSpeed 							*= Random.Range(0.9f, 1.1f);
		accSpeed 							*= Random.Range(0.9f, 1.1f);
	}
	
	/// <summary>
	/// Passes damage through unchanged.
	/// </summary>
	public virtual object DamageLogic(object pfDamage)
	{
		return pfDamage;
	}
	
	public virtual void DieLogic()
	{
	}
}

/*
 * Runs the player's ship. Update handles per-frame timers, meters, status tints and effect
 * visuals, and FixedUpdate reads stick and button input to move, turn, fire volleys and trigger
 * hyper abilities. Most stats are read from per-ship-type upgrade tables by UpdateShip, which has
 * to run again whenever a level or the overdrive bonus changes. Damage passes through TakeDamage
 * into the shield and then health, and Die, Respawn and the respawnTimer countdown in Update form
 * the death-and-return cycle. A charge meter fills over time and is spent either on a
 * ship-specific hyper attack or drained by a held defence, and entering a black hole replaces all
 * per-frame logic with a sinking animation.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[System.Serializable]
public class scriptPlayer : MonoBehaviour
{
	/// <summary>
	/// These values are only defaults. UpdateShip overwrites them from the upgrade tables, as it
	/// does most of the shot and hyper stats below.
	/// </summary>
	public float moveSpeed = 10f;
	public float rotationSpeed = 0.5f;
	public float currentSpeed;
	
	/// <summary>
	/// Damage drains the shield before health. The shield decays by 0.5 per second on its own, and
	/// addShield can push it above shipMaxShield.
	/// </summary>
	public float shipHealth = 10;
	public float shipMaxHealth = 10;
	public float shipShield;
	public float shipMaxShield = 10f;
	public GameObject shield;
	
	/// <summary>
	/// Starts below zero, so a fresh ship first has to charge 20 units to reach 0. With a charge
	/// factor of 1 and the passive rate of 1.6 per second, reaching the maximum of 100 takes 75
	/// seconds.
	/// </summary>
	public float shipHypermeter = -20;
	public float shipMaxHypermeter = 100f;
	public GameObject hyper;
	
	/// <summary>
	/// Counts down one unit per second while overdrive is active. activateOverdrive refills it to
	/// shipMaxOverdrivemeter, so 5 means five seconds of overdrive.
	/// </summary>
	public float shipOverdrivemeter;
	public float shipMaxOverdrivemeter = 5f;
	public GameObject overdrive;

	public Transform explosion;
	private float stunTime = 0.5f;
	private float respawnTimer;
	
	public bool isAlive = true;
	public bool isStunned;
	public bool isRespawning;
	public bool hasHyperattack;
	public bool hasOverdrive;
	public bool hasTimeShield;
	public bool hasRegen;
	public bool hasFrostNova;
	public bool hasInvis;
	public bool isEntering;
	
	/// <summary>
	/// One-based ship type, copied from GameManager in Start; every per-type array here is indexed
	/// with shipType - 1.
	/// </summary>
	public int shipType = 1;
	public Mesh[] shipMesh;
	public Material[] shipMaterials;
	public Transform[] shipEngine;
	public Transform[] shipStatusPart;
	
	public Transform[] shotPrimaryType;
	public int shotPrimaryAmount = 2;
	public float shotPrimarySpeed = 20.0f;
	public float shotPrimaryTimer;
	public float shotPrimaryDelay = 0.2f;
	public int shotPrimaryDamage = 2;
	public int shotPrimaryAngle = 20;
	public float shotPrimaryWidth = 0.2f;

	public Transform[] shotSecondaryType;
	public int shotSecondaryAmount = 2;
	public float shotSecondarySpeed = 20.0f;
	public float shotSecondaryTimer;
	public float shotSecondaryDelay = 1.0f;
	public int shotSecondaryDamage = 2;
	public int shotSecondaryAngle = 20;
	public float shotSecondaryWidth = 0.2f;
	
	public scriptPlayerUpgrades shipUpgradeLevels;
	public int shotPrimaryAmountLevel;
	public int shotPrimaryDamageLevel;		//0-5
	public int shotPrimarySpeedLevel;
	public int shotSecondaryAmountLevel;
	public int shotSecondaryDamageLevel;
	public int shotSecondarySpeedLevel;
	public AudioClip[] shotSounds;
	public int shipSpeedLevel;
	public int shipHealthLevel;
	public int hyperAttackLevel;
	/// <summary>
	/// 2 while overdrive is active and 0 otherwise. UpdateShip adds it to the primary and speed
	/// table indexes and adds half of it to the secondary ones.
	/// </summary>
	public int overdriveBonus;

	/// <summary>
	/// Last aim angle in degrees from the right stick. Ship 2's hyper attack faces this angle, so
	/// it still has a direction after the stick is released.
	/// </summary>
	public float shotDirection;
	public Transform[] hyperAttackType;
	/// <summary>
	/// Progress of a repeating spawn started by fireHyperAttack; spawnHyperAttack cancels itself
	/// once the counter reaches the max.
	/// </summary>
	public int hyperAttackCounter;
	public int hyperAttackMax;
	public int hyperAttackAmount = 10;
	public int hyperAttackDamage;
	public float hyperDefenseUsage = 10f;
	public float hyperDefenseValue = 10f;
	
	public GameObject[] hyperDefenseType;
	/// <summary>
	/// hyperCounter is 1 on fixed steps where the defence button is down and 0 otherwise.
	/// hyperCounterMax is a countdown set to 0.2 when a defence starts. An active defence ends when
	/// the meter is empty, or when both values are at or below zero.
	/// </summary>
	public float hyperCounter;
	public float hyperCounterMax = 10.0f;
	public bool hyperFired;
	
	public UnityScript.Lang.Array shotPrimaryOverdrive;
	public UnityScript.Lang.Array shotSecondaryOverdrive;
	public UnityScript.Lang.Array shipOverdrive;
	public Transform spiral;
	/// <summary>
	/// Radius around the origin. Going past it costs one damage, a push back and a stun, all
	/// handled in FixedUpdate.
	/// </summary>
	private float worldRange = 26f;
	/// <summary>
	/// Flag pair that keeps the red hit material on for about two Update calls before the ship
	/// material returns.
	/// </summary>
	private bool hitShown;
	private bool hitMaterial;
	/// <summary>
	/// Multipliers where 1 means normal. moveFactor scales movement and turning, and Freeze lowers
	/// it to no less than 0.3. attackFactor scales reload speed, and Slime lowers it to no less
	/// than 0.2. Update lets both recover.
	/// </summary>
	private float moveFactor = 1f;
	private float attackFactor = 1f;
	private Vector3 respawnPoint;
	private float t;
	
	public void Start ()
	{
		// Mesh, material, engine trail, hitbox and shot sounds are all picked by shipType, and
		// only the selected type's engine keeps emitting.
		shipType = GameManager.shipType;
		((MeshFilter) GetComponent(typeof(MeshFilter))).mesh = shipMesh[shipType - 1];
		GetComponent<Renderer>().material = shipMaterials[shipType - 1];
		((ParticleSystem)shipEngine[0].GetComponent(typeof(ParticleSystem))).enableEmission = false;
		((ParticleSystem)shipEngine[1].GetComponent(typeof(ParticleSystem))).enableEmission = false;
		((ParticleSystem)shipEngine[2].GetComponent(typeof(ParticleSystem))).enableEmission = false;
		((ParticleSystem)shipEngine[shipType-1].GetComponent(typeof(ParticleSystem))).enableEmission = true;
		((ParticleSystem)shipStatusPart[0].GetComponent(typeof(ParticleSystem))).emissionRate = 0f;
		((ParticleSystem)shipStatusPart[1].GetComponent(typeof(ParticleSystem))).emissionRate = 0f;
		// Has to be set before Reset, because Reset calls UpdateShip, which reads these tables.
		shipUpgradeLevels = scriptPlayerUpgrades.getInstance();
		
		// All defence visuals start hidden. Update turns on only those of the defence that is
		// active.
		hyperDefenseType[0].GetComponent<Renderer>().enabled = false;
		hyperDefenseType[1].GetComponent<Renderer>().enabled = false;
		hyperDefenseType[2].GetComponent<Renderer>().enabled = false;
		((ParticleSystem)hyperDefenseType[0].GetComponent(typeof(ParticleSystem))).GetComponent<Renderer>().enabled = false;
		((ParticleSystem)hyperDefenseType[0].GetComponentsInChildren(typeof(ParticleSystem))[0]).enableEmission = false;
		((ParticleSystem)hyperDefenseType[0].GetComponentsInChildren(typeof(ParticleSystem))[0]).Stop();
		((ParticleSystem)hyperDefenseType[1].GetComponentsInChildren(typeof(ParticleSystem))[0]).enableEmission = false;
		((ParticleSystem)hyperDefenseType[1].GetComponentsInChildren(typeof(ParticleSystem))[0]).Stop();
	
		// Ship 2 gets a smaller hitbox of 0.6 per side instead of 1. The two AudioSources then get
		// shot clips in pairs per type, so type 3 uses entries 4 and 5.
		if(shipType == 2)
			((BoxCollider)GetComponent(typeof(BoxCollider))).size = new Vector3(0.6f, 0.6f, 0.6f);
		else
			((BoxCollider)GetComponent(typeof(BoxCollider))).size = new Vector3(1f, 1f, 1f);
		((AudioSource)this.GetComponents(typeof(AudioSource))[0]).clip = shotSounds[(shipType-1)*2+0];
		((AudioSource)this.GetComponents(typeof(AudioSource))[1]).clip = shotSounds[(shipType-1)*2+1];
		
		// Reset runs UpdateShip, which sets the real delays, so the timers are filled only
		// afterwards. This lets the first primary and secondary volleys fire the moment the stick
		// is tilted.
		Reset();
		shotPrimaryTimer = shotPrimaryDelay;
		shotSecondaryTimer = shotSecondaryDelay;
		shotPrimaryOverdrive = new UnityScript.Lang.Array();
		shotSecondaryOverdrive = new UnityScript.Lang.Array();
		shipOverdrive = new UnityScript.Lang.Array();
		
		// Places the ship at its start point and starts the two-second entry sequence that Update
		// handles.
		Respawn();
	}
	
	public void Update ()
	{
		// While the ship sinks into a black hole only the entry animation runs. FixedUpdate also
		// returns early, so input is ignored.
		if(isEntering)
		{
			UpdateEntering();
			return;
		}
		
		// Respawn sets respawnTimer to 2. Above 1 the ship glides 10% of the remaining way per
		// frame from height 8 toward the ground point. Below 1 it becomes alive and is snapped to
		// y 0. At 0 the respawn protection ends. After a death the ship stays not alive until the
		// timer drops under 1, so Update stops after this block and FixedUpdate ignores input.
		if(isRespawning)
		{
			respawnTimer-=Time.deltaTime;
			Vector3 target = respawnPoint;
			target.y = 0;
			if(respawnTimer > 1)
				transform.position = Vector3.Lerp(transform.position, target, 0.1f);
			if(respawnTimer < 1)
			{
				isAlive = true;
				Vector3 position = transform.position;
				position.y = 0;
				transform.position = position;
			}
			if(respawnTimer <= 0)
			{
				// Turning the collider off and on makes physics treat it as newly enabled.
				// Overlaps that exist when protection ends can then be reported to OnTriggerEnter,
				// which no longer ignores them.
				isRespawning = false;
				((Collider)GetComponent(typeof(Collider))).enabled = false;
				((Collider)GetComponent(typeof(Collider))).enabled = true;
			}
		}
		else
		{
			if(isAlive)
			{
				// Outside respawn the renderer is forced on and Blink is cancelled every frame,
				// which undoes a blink that left the ship hidden.
				GetComponent<Renderer>().enabled = true;
				GetComponent<Collider>().enabled = true;
			}
			CancelInvoke("Blink");
		}
		if(!isAlive)		//or stop updating the ship functions
			return;
		
		Component[] x = null;
		// The shield's renderer and all of its child renderers follow whether any shield is left.
		if(shipShield > 0)
		{
			shipShield -= Time.deltaTime * 0.5f;
			shield.GetComponent<Renderer>().enabled = true;
			x = shield.GetComponentsInChildren(typeof(Renderer));
			foreach(Renderer y in x)
				y.enabled = true;
		}
		else
		{
			shield.GetComponent<Renderer>().enabled = false;
			x = shield.GetComponentsInChildren(typeof(Renderer));
			foreach(Renderer y in x)
				y.enabled = false;
		}
		// When the meter runs out, deactivateOverdrive runs once (guarded by hasOverdrive) to
		// rebuild stats without the bonus.
		if(hasOverdrive && shipOverdrivemeter > 0)
		{
			shipOverdrivemeter -= Time.deltaTime * 1.0f;
			overdrive.GetComponent<Renderer>().enabled = true;
			x = overdrive.GetComponentsInChildren(typeof(Renderer));
			foreach(Renderer y in x)
				y.enabled = true;
		}
		else
		{
			if(hasOverdrive)
				deactivateOverdrive();
			hasOverdrive = false;
			overdrive.GetComponent<Renderer>().enabled = false;
			x = overdrive.GetComponentsInChildren(typeof(Renderer));
			foreach(Renderer y in x)
				y.enabled = false;
		}
		// While an attack is charged, its visuals show and the meter neither charges nor drains.
		if(hasHyperattack)
		{
			hyper.GetComponent<Renderer>().enabled = true;
			x = hyper.GetComponentsInChildren(typeof(Renderer));
			foreach(Renderer y in x)
				y.enabled = true;
		}
		else
		{
			// Without a charged attack, an active defence drains hyperDefenseUsage per second.
			// With no defence active and the defence button not held, the meter charges at 1.6 per
			// second before addHypermeter applies the charge factor.
			if(hasInvis)
				useHypermeter(hyperDefenseUsage * Time.deltaTime);
			else if(hasTimeShield)
				useHypermeter(hyperDefenseUsage  * Time.deltaTime);
			else if(hasRegen)
				useHypermeter(hyperDefenseUsage  * Time.deltaTime);
			else if(!hyperFired)
				addHypermeter(Time.deltaTime*1.6f*(1));
			
			hyper.GetComponent<Renderer>().enabled = false;
			x = hyper.GetComponentsInChildren(typeof(Renderer));
			foreach(Renderer y in x)
				y.enabled = false;
		}
		// Invisibility adds shield at hyperDefenseValue per second, halved once the shield is
		// full, and TakeDamage halves incoming damage while it is active.
		if(hasInvis)
		{
			hyperCounterMax -= Time.deltaTime;
			((ParticleSystem)hyperDefenseType[0].GetComponent(typeof(ParticleSystem))).GetComponent<Renderer>().enabled = true;
			((ParticleSystem)hyperDefenseType[0].GetComponentsInChildren(typeof(ParticleSystem))[0]).enableEmission = true;
			((ParticleSystem)hyperDefenseType[0].GetComponentsInChildren(typeof(ParticleSystem))[0]).Play();
			addShield(Time.deltaTime * hyperDefenseValue);
			if(shipHypermeter <= 0 || (hyperCounter <= 0 && hyperCounterMax <= 0))
				hasInvis = false;
		}
		else
		{
			((ParticleSystem)hyperDefenseType[0].GetComponent(typeof(ParticleSystem))).GetComponent<Renderer>().enabled = false;
			((ParticleSystem)hyperDefenseType[0].GetComponentsInChildren(typeof(ParticleSystem))[0]).enableEmission = false;
			((ParticleSystem)hyperDefenseType[0].GetComponentsInChildren(typeof(ParticleSystem))[0]).Stop();
		}
		// Regeneration heals at hyperDefenseValue per second, capped at shipMaxHealth by
		// addHealth.
		if(hasRegen)
		{
			hyperCounterMax -= Time.deltaTime;
			addHealth(Time.deltaTime * hyperDefenseValue);
			hyperDefenseType[2].GetComponent<Renderer>().enabled = true;
			if(shipHypermeter <= 0 || (hyperCounter <= 0 && hyperCounterMax <= 0))
				hasRegen = false;
		}
		else
			hyperDefenseType[2].GetComponent<Renderer>().enabled = false;
		// This block only shows the time shield's particles and checks whether the shield should
		// end.
		if(hasTimeShield)
		{
			hyperCounterMax -= Time.deltaTime;
			((Renderer)((ParticleSystem)hyperDefenseType[1].GetComponentsInChildren(typeof(ParticleSystem))[0]).GetComponent<Renderer>()).enabled = true;
			((ParticleSystem)hyperDefenseType[1].GetComponentsInChildren(typeof(ParticleSystem))[0]).enableEmission = true;
			((ParticleSystem)hyperDefenseType[1].GetComponentsInChildren(typeof(ParticleSystem))[0]).Play();
			
			if(shipHypermeter <= 0  || (hyperCounter <= 0 && hyperCounterMax <= 0))
				hasTimeShield = false;
		}
		else
		{
			hyperDefenseType[1].GetComponent<Renderer>().enabled = false;
			((Renderer)((ParticleSystem)hyperDefenseType[1].GetComponentsInChildren(typeof(ParticleSystem))[0]).GetComponent<Renderer>()).enabled = false;
			((ParticleSystem)hyperDefenseType[1].GetComponentsInChildren(typeof(ParticleSystem))[0]).enableEmission = false;
			((ParticleSystem)hyperDefenseType[1].GetComponentsInChildren(typeof(ParticleSystem))[0]).Stop();
		}
		
		// A stunned ship jitters up to 3 units per second at random on x and z. The recovery and
		// hit-flash code below is skipped, so slow and slime tints and the red hit material stay
		// until the stun ends.
		if(isStunned)
		{
			transform.Translate(UnityEngine.Random.Range(-3f,3f)*Time.deltaTime, 0, UnityEngine.Random.Range(-3f,3f)*Time.deltaTime);
		}
		else
		{
			if(moveFactor < 1)
			{
				// The recovery rate is 1.1 per second times the remaining gap, but never less than
				// 0.2 of that rate. From 0.3 it first rises at 0.77 per second, slowing to 0.22
				// per second near 1.
				moveFactor = Mathf.Min(1, moveFactor + Time.deltaTime*1.1f*Mathf.Max(0.2f,1-moveFactor));
				shipMaterials[shipType-1].SetColor("_Color", new Color(moveFactor, 0.5f+moveFactor*0.5f,1,1));
				// The freeze particle rate is only set when no slime is active. When both apply,
				// the green slime tint set below overwrites the blue one.
				if(attackFactor == 1)
					((ParticleSystem)shipStatusPart[0].GetComponent(typeof(ParticleSystem))).emissionRate = (1-moveFactor)*400;
			}
			if(attackFactor < 1)
			{
				// Slime recovers linearly at 0.2 per second, so clearing the lowest value of 0.2
				// takes 4 seconds.
				attackFactor = Mathf.Min(1, attackFactor + Time.deltaTime * 0.2f);
				shipMaterials[shipType-1].SetColor("_Color", new Color(attackFactor,1,attackFactor,1));
				((ParticleSystem)shipStatusPart[1].GetComponent(typeof(ParticleSystem))).emissionRate = (1-attackFactor)*100;
			}
			if(moveFactor == 1 && attackFactor == 1)
			{
				shipMaterials[shipType-1].SetColor("_Color", new Color(1,1,1,1));
				((ParticleSystem)shipStatusPart[0].GetComponent(typeof(ParticleSystem))).emissionRate = 0f;
				((ParticleSystem)shipStatusPart[1].GetComponent(typeof(ParticleSystem))).emissionRate = 0f;
			}
			// TakeDamage sets hitMaterial and clears hitShown. The first Update after that marks
			// the flash as shown, and the second restores the ship material.
			if(hitMaterial)
			{
				if(!hitShown)
					hitShown = true;
				else
				{
					GetComponent<Renderer>().material = shipMaterials[shipType-1];
					hitMaterial = false;
				}
			}
		}
	}
	
	public void FixedUpdate ()
	{
		transform.Translate(Vector3.zero);	//dummy
		if(isEntering)
		{
			return;
		}
		if(!isAlive)
			return;
		if(isStunned)
		{
			return;
		}
		LorraraInputManager ticketManager = LorraraInputManager.getInstance();
		// RB or RT fires the hyper attack and LB or LT the hyper defence. Shooting is driven by
		// the right stick alone.
		bool buttonRT = ticketManager.GetButtonRB() || ticketManager.GetButtonRT();
		bool buttonLT = ticketManager.GetButtonDownLB() || 
			ticketManager.GetButtonDownLT();
		float leftX = ticketManager.GetLStickX();
		float leftY = ticketManager.GetLStickY();
		float rightX = ticketManager.GetRStickX();
		float rightY = ticketManager.GetRStickY();
		
		// Debug keys that reload the game scene one level up, adding 40 gold, or one level down.
		bool debugKeyN = Input.GetAxis("KEY_N")!=0;
		bool debugKeyB = Input.GetAxis("KEY_B")!=0;
		if(debugKeyN)
		{
			GameManager.currentLevel++;
			GameManager.gold+=40;
			Application.LoadLevel("sceneGame");
		}
		else if(debugKeyB)
		{
			GameManager.currentLevel--;
			Application.LoadLevel("sceneGame");
		}
		
		//unity has this stupid int vs float problem xD solved by adding .0f
		//vs calling 'dim pbX as float = psmooth.x' yey
		float pbX = leftX * moveSpeed * Time.deltaTime * 1.0f * moveFactor;
		float pbZ = leftY * moveSpeed * Time.deltaTime * 1.0f * moveFactor;
		
		// Stays zero when the stick is centred; otherwise it holds the distance moved this step.
		currentSpeed = 0;
		if(pbX != 0 || pbZ != 0)
		{
			Quaternion targetRotation = Quaternion.LookRotation(new Vector3(pbX, 0, pbZ));
			// Inside FixedUpdate, Time.deltaTime is the fixed step, so at 60 steps per second the
			// lerp factor equals rotationSpeed × moveFactor. With rotationSpeed 0.5 and no freeze,
			// each step closes half of the remaining turn.
			transform.localRotation = Quaternion.Lerp(transform.localRotation, targetRotation, rotationSpeed * moveFactor * Time.deltaTime * 60);
    		// targetRotation faces along (pbX, pbZ), so this equals the length of the input step: pbX 3 and
    		// pbZ 4 give 5. The ship moves that far along its current, still-turning facing.
    		float Y = (Mathf.Sin(targetRotation.ToEuler().y) * pbX)+(Mathf.Cos(targetRotation.ToEuler().y) * pbZ);
			currentSpeed = Y;
			transform.Translate(0, 0, Y);
		}
		
		// Example: at (30,0,0) the push is (-2,0,0), moving the ship to (28,0,0). The stun then
		// stops FixedUpdate for 0.5 seconds, so the check only repeats after that, and a ship
		// still outside is hit and pushed again.
		if(Vector3.Distance(transform.position, Vector3.zero) > worldRange && isAlive && !isRespawning)
		{
			TakeDamage(1);	//also sets the camera ticket
			Vector3 target = -transform.position.normalized * 2f;
			transform.Translate(target.x, target.y, target.z, Space.World);
			Stun();
		}
		

		
		
		// Checked every step the button is held; fireHyperAttack does nothing unless an attack is
		// charged.
		if(buttonRT)
		{
			fireHyperAttack();
		}
		if(buttonLT)
		{
			fireHyperDefense();
			hyperCounter = 1.0f;
			hyperFired = true;
		}
		else
		{
			hyperCounter = 0.0f;
			hyperFired = false;
		}
		
		
		
		float angle = 0;
		float direction = 0;
		Transform temp = null;
		// Aiming needs |x| + |y| above 0.5 on the right stick. The angle is atan2(y, -x) in
		// degrees, so pushing right gives 180 and pushing up gives 90.
		if(Mathf.Abs(rightX) + Mathf.Abs(rightY) > 0.5f)
		{
			angle = Mathf.Atan2(rightY, -rightX) * 180 / Mathf.PI;
			shotDirection = angle;
			// Subtracting the delay keeps the leftover time, so the firing rhythm holds across
			// steps. While no shot is due, the timer grows by deltaTime × attackFactor, so slime
			// at 0.5 halves the fire rate.
			if(shotPrimaryTimer >= shotPrimaryDelay)
			{
				angle = Mathf.Atan2(rightY, -rightX) * 180 / Mathf.PI;
				direction = Mathf.Atan2(rightY, -rightX);
				for(int shotIndex = 0; shotIndex < shotPrimaryAmount; shotIndex++)
				{
					Vector3 pos = transform.position;
					// This centres the volley across the aim line: each shot is offset by shotIndex*width
					// - width/2*(amount-1). For 3 shots with width 0.2 the offsets are -0.2, 0 and
					// 0.2 along (sin, cos) of the aim direction.
					pos.x += rightX*0.5f + Mathf.Sin(direction) * shotPrimaryWidth * shotIndex - Mathf.Sin(direction) * (shotPrimaryWidth / 2) * (shotPrimaryAmount - 1);
					pos.z += rightY*0.5f + Mathf.Cos(direction) * shotPrimaryWidth * shotIndex - Mathf.Cos(direction) * (shotPrimaryWidth / 2) * (shotPrimaryAmount - 1);
					// With 3 shots and an angle of 20, the shots turn -10, 0 and +10 degrees
					// around the aim. A single shot keeps the aim angle.
					if(shotPrimaryAmount > 1)
						angle = Mathf.Atan2(rightY, -rightX) * 180 / Mathf.PI + shotPrimaryAngle/(shotPrimaryAmount-1) * shotIndex - shotPrimaryAngle/2;
					temp = (Transform) Instantiate(shotPrimaryType[shipType-1], pos, Quaternion.Euler(0, angle, 90));
					// Each ship type's primary prefab carries its own shot script, so damage and
					// speed go to scriptShot1, scriptShot3 or scriptShot5.
					if(shipType == 1)
					{
						((scriptShot1)temp.GetComponent(typeof(scriptShot1))).damage = shotPrimaryDamage;
						((scriptShot1)temp.GetComponent(typeof(scriptShot1))).shotSpeed = shotPrimarySpeed;
					}
					if(shipType == 2)
					{
						((scriptShot3)temp.GetComponent(typeof(scriptShot3))).damage = shotPrimaryDamage;
						((scriptShot3)temp.GetComponent(typeof(scriptShot3))).shotSpeed = shotPrimarySpeed;
					}
					if(shipType == 3)
					{
						((scriptShot5)temp.GetComponent(typeof(scriptShot5))).damage = shotPrimaryDamage;
						((scriptShot5)temp.GetComponent(typeof(scriptShot5))).shotSpeed = shotPrimarySpeed;
					}
					// Shot size grows with the primary damage level read from
					// scriptPlayerUpgrades: level 0 gives 0.8 and level 2 gives 1.0.
					temp.transform.localScale *= 0.8f + scriptPlayerUpgrades.shotPrimaryDamageLevel * 0.1f;
				}
				shotPrimaryTimer -= shotPrimaryDelay;							//reload
				((AudioSource)this.GetComponents(typeof(AudioSource))[0]).Play();
			}
			else
				shotPrimaryTimer += Time.deltaTime*attackFactor;
			// An amount of 0 turns the secondary weapon off entirely, including its timer.
			// Secondary shots also start closer to the ship, at 0.3 of the stick vector instead of
			// 0.5.
			if(shotSecondaryAmount != 0 && shotSecondaryTimer >= shotSecondaryDelay)
			{
				angle = Mathf.Atan2(rightY, -rightX) * 180 / Mathf.PI;
				direction = Mathf.Atan2(rightY, -rightX);
				for(int shotIndex = 0; shotIndex < shotSecondaryAmount ; shotIndex++)
				{
					Vector3 pos = transform.position;
					pos.x += rightX*0.3f + Mathf.Sin(direction) * shotSecondaryWidth * shotIndex - Mathf.Sin(direction) * (shotSecondaryWidth / 2) * (shotSecondaryAmount - 1);
					pos.z += rightY*0.3f + Mathf.Cos(direction) * shotSecondaryWidth * shotIndex - Mathf.Cos(direction) * (shotSecondaryWidth / 2) * (shotSecondaryAmount - 1);
					if(shotSecondaryAmount > 1)
						angle = Mathf.Atan2(rightY, -rightX) * 180 / Mathf.PI + shotSecondaryAngle/(shotSecondaryAmount-1)* shotIndex - shotSecondaryAngle/2;
					// Ship 1's secondary shots face backwards (angle - 180, no roll), and
					// repositionShot receives each shot's index and the total count.
					if(shipType == 1)
					{
						temp = (Transform) Instantiate
						(shotSecondaryType[shipType-1], pos, Quaternion.Euler(0, angle - 180, 0));
						((scriptShot2)temp.GetComponent(typeof(scriptShot2))).damage = shotSecondaryDamage;
						((scriptShot2)temp.GetComponent(typeof(scriptShot2))).shotSpeed = shotSecondarySpeed;
						((scriptShot2)temp.GetComponent(typeof(scriptShot2))).repositionShot(shotIndex, shotSecondaryAmount);
						
					}
					if(shipType == 2)
					{
						temp = (Transform) Instantiate
						(shotSecondaryType[shipType-1], pos, Quaternion.Euler(0, angle, 90));
						((scriptShot4)temp.GetComponent(typeof(scriptShot4))).damage = shotSecondaryDamage;
						((scriptShot4)temp.GetComponent(typeof(scriptShot4))).shotSpeed = shotSecondarySpeed;
					}
					// Ship 3 gives each shot an evenly spaced phase t, so 4 shots get 0, π/2, π
					// and 3π/2.
					if(shipType == 3)
					{
						temp = (Transform) Instantiate
						(shotSecondaryType[shipType-1], pos, Quaternion.Euler(0, angle, 90));
						((scriptShot6)temp.GetComponent(typeof(scriptShot6))).damage = shotSecondaryDamage;
						((scriptShot6)temp.GetComponent(typeof(scriptShot6))).t = shotIndex*Mathf.PI*2/shotSecondaryAmount;
						((scriptShot6)temp.GetComponent(typeof(scriptShot6))).shotSpeed = shotSecondarySpeed;
					}
					// Size is 0.9 plus 0.05 per secondary damage level, so level 2 gives 1.0.
					temp.transform.localScale *= 0.9f + scriptPlayerUpgrades.shotSecondaryDamageLevel * 0.05f;
				}
				shotSecondaryTimer -= shotSecondaryDelay;						//reload
				((AudioSource)this.GetComponents(typeof(AudioSource))[1]).Play();
			}
			else if(shotSecondaryAmount != 0)
				shotSecondaryTimer += Time.deltaTime*attackFactor;
		}
		else
		{
			// Without aiming, the timers only fill up to their delay, so volleys can't be stored
			// up.
			if(shotPrimaryTimer < shotPrimaryDelay)
				shotPrimaryTimer += Time.deltaTime*attackFactor;		//*fire rate bonus
			if(shotSecondaryAmount != 0 && shotSecondaryTimer < shotSecondaryDelay)
				shotSecondaryTimer += Time.deltaTime*attackFactor;		//*fire rate bonus
		}
		
		// EulerAngles takes radians, so this pins the time-shield object at 90 degrees about x in
		// world space every step, however the ship turns.
		hyperDefenseType[1].transform.rotation = Quaternion.EulerAngles(Mathf.PI / 2,0,0);
		
	}
	
	/// <summary>
	/// Leaves black-hole mode and rebuilds all stats with full health.
	/// </summary>
	public void Reset()
	{
		isEntering = false;
		UpdateShip(true);
	}
	
	/// <summary>
	/// Each stat is the entry in its shipType row at a level index. Primary and speed indexes add
	/// overdriveBonus, secondary indexes add half of it, and hyper and health indexes add nothing.
	/// During overdrive, primary amount level 1 reads entry 3 and secondary level 1 reads entry 2.
	/// Each row therefore needs entries up to the highest level plus its bonus.
	/// </summary>
	public void UpdateShip(bool pbResetHealth)
	{
		//Shot primary amount
		UnityScript.Lang.Array primaryAmounts = null;
		// The amount row is coerced into a UnityScript Array when it isn't one already, before it
		// is indexed.
		object x = shipUpgradeLevels.shotPrimaryAmount[shipType - 1];
		if (!(x is UnityScript.Lang.Array))
			x = Boo.Lang.Runtime.RuntimeServices.Coerce(x, typeof(UnityScript.Lang.Array));
		primaryAmounts = (UnityScript.Lang.Array) x;
		
		shotPrimaryAmount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(primaryAmounts[scriptPlayerUpgrades.shotPrimaryAmountLevel+overdriveBonus]);
		shotPrimaryAngle = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(new UnityScript.Lang.Array(new object[] {shipUpgradeLevels.shotPrimaryAngle[shipType - 1]})[scriptPlayerUpgrades.shotPrimaryAmountLevel+overdriveBonus]);
		shotPrimaryWidth = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(new UnityScript.Lang.Array(new object[] {shipUpgradeLevels.shotPrimaryWidth[shipType - 1]})[scriptPlayerUpgrades.shotPrimaryAmountLevel+overdriveBonus]);
		shotPrimaryDelay = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(new UnityScript.Lang.Array(new object[] {shipUpgradeLevels.shotPrimaryDelay[shipType - 1]})[scriptPlayerUpgrades.shotPrimarySpeedLevel+overdriveBonus]);
		shotPrimarySpeed = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(new UnityScript.Lang.Array(new object[] {shipUpgradeLevels.shotPrimarySpeed[shipType - 1]})[scriptPlayerUpgrades.shotPrimarySpeedLevel+overdriveBonus]);
		shotPrimaryDamage = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(new UnityScript.Lang.Array(new object[] {shipUpgradeLevels.shotPrimaryDamage[shipType - 1]})[scriptPlayerUpgrades.shotPrimaryDamageLevel+overdriveBonus]);
		shotSecondaryAmount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(new UnityScript.Lang.Array(new object[] {shipUpgradeLevels.shotSecondaryAmount[shipType - 1]})[scriptPlayerUpgrades.shotSecondaryAmountLevel+overdriveBonus/2]);
		shotSecondaryAngle = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(new UnityScript.Lang.Array(new object[] {shipUpgradeLevels.shotSecondaryAngle[shipType - 1]})[scriptPlayerUpgrades.shotSecondaryAmountLevel+overdriveBonus/2]);
		shotSecondaryWidth = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(new UnityScript.Lang.Array(new object[] {shipUpgradeLevels.shotSecondaryWidth[shipType - 1]})[scriptPlayerUpgrades.shotSecondaryAmountLevel+overdriveBonus/2]);
		shotSecondaryDelay = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(new UnityScript.Lang.Array(new object[] {shipUpgradeLevels.shotSecondaryDelay[shipType - 1]})[scriptPlayerUpgrades.shotSecondarySpeedLevel+overdriveBonus/2]);
		shotSecondarySpeed = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(new UnityScript.Lang.Array(new object[] {shipUpgradeLevels.shotSecondarySpeed[shipType - 1]})[scriptPlayerUpgrades.shotSecondarySpeedLevel+overdriveBonus/2]);
		shotSecondaryDamage = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(new UnityScript.Lang.Array(new object[] {shipUpgradeLevels.shotSecondaryDamage[shipType - 1]})[scriptPlayerUpgrades.shotSecondaryDamageLevel+overdriveBonus/2]);
		hyperAttackAmount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(new UnityScript.Lang.Array(new object[] {shipUpgradeLevels.hyperAttackAmount[shipType - 1]})[scriptPlayerUpgrades.hyperAttackLevel]);
		hyperAttackDamage = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(new UnityScript.Lang.Array(new object[] {shipUpgradeLevels.hyperAttackDamage[shipType - 1]})[scriptPlayerUpgrades.hyperAttackLevel]);
		hyperDefenseUsage = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(new UnityScript.Lang.Array(new object[] {shipUpgradeLevels.hyperDefenseUsage[shipType - 1]})[scriptPlayerUpgrades.hyperAttackLevel]);
		hyperDefenseValue = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(new UnityScript.Lang.Array(new object[] {shipUpgradeLevels.hyperDefenseValue[shipType - 1]})[scriptPlayerUpgrades.hyperAttackLevel]);
		float shieldScale = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(new UnityScript.Lang.Array(new object[] {shipUpgradeLevels.hyperDefenseValue[shipType - 1]})[scriptPlayerUpgrades.hyperAttackLevel]);//comment next line and this will look different~
		// With hyperDefenseValue 12, the time-shield object gets a scale of 2 on each axis.
		shieldScale /= 6;
		hyperDefenseType[1].transform.localScale = new Vector3(shieldScale, shieldScale, shieldScale);
		moveSpeed = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(new UnityScript.Lang.Array(new object[] {shipUpgradeLevels.shipMoveSpeed[shipType - 1]})[scriptPlayerUpgrades.shipSpeedLevel+overdriveBonus]);
		rotationSpeed = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(new UnityScript.Lang.Array(new object[] {shipUpgradeLevels.shipRotSpeed[shipType - 1]})[scriptPlayerUpgrades.shipSpeedLevel+overdriveBonus]);
		shipMaxShield = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(new UnityScript.Lang.Array(new object[] {shipUpgradeLevels.shipMaxShield[shipType - 1]})[scriptPlayerUpgrades.shipHealthLevel]);
		shipMaxHealth = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(new UnityScript.Lang.Array(new object[] {shipUpgradeLevels.shipMaxHealth[shipType - 1]})[scriptPlayerUpgrades.shipHealthLevel]);
		// Of the callers here, only Reset passes true. Upgrades and overdrive keep the current
		// health even when the maximum changes.
		if(pbResetHealth)
			shipHealth = shipMaxHealth;
	}
	
	public void fireHyperAttack()
	{
		if(hasHyperattack)
		{	Transform temp;
			// Ship 1 starts a repeating spawn of hyperAttackAmount shots. Ship 2 creates a single
			// instance facing the last aim direction.
			if(shipType == 1)
			{
				hyperAttackMax = hyperAttackAmount;
				hyperAttackCounter = 0;
				InvokeRepeating("spawnHyperAttack", 0.005f, 0.005f);		//damn loading!
			}
			else if(shipType == 2)
				Instantiate(hyperAttackType[1], transform.position, Quaternion.Euler(90, shotDirection-90, 0));
			else if(shipType == 3)
			{
				// Ship 3 also uses the repeating spawn, plus one extra bomb placed immediately
				// with speed 0 and a shorter delay of 5 instead of 10.
				hyperAttackMax = hyperAttackAmount;
				hyperAttackCounter = 0;
				InvokeRepeating("spawnHyperAttack", 0.005f, 0.005f);		//damn loading!
				
				temp = (Transform) Instantiate(hyperAttackType[2], transform.position, Quaternion.Euler(0, hyperAttackCounter*360/hyperAttackMax, 90));
				((scriptHyperShot3)temp.GetComponent(typeof(scriptHyperShot3))).shotSpeed = 0;
				((scriptHyperShot3)temp.GetComponent(typeof(scriptHyperShot3))).damage = hyperAttackDamage;
				((scriptHyperShot3)temp.GetComponent(typeof(scriptHyperShot3))).bombDelay = 5f;
				temp.transform.localScale *= 0.9f + scriptPlayerUpgrades.hyperAttackLevel * 0.1f;
			}
			// Spending the charge clears the flag and empties the meter, and Update then resumes
			// passive charging from 0.
			hasHyperattack = false;
			shipHypermeter = 0;
		}
	}
	
	public void fireHyperDefense()
	{
		if(!(getHasHyperDefense()==true))
		{
			// With no defence active, starting one needs 20% of the usage rate, so a usage of 10
			// needs a meter of at least 2. A defence that is already running skips this check. The
			// 0.2 countdown makes even a short press last at least 0.2 seconds.
			if(!(shipHypermeter >= hyperDefenseUsage*0.2f))
				return;
			hyperCounterMax = 0.2f;
		}
		// Ship 1 maps to invisibility, ship 2 to the time shield and ship 3 to regeneration.
		if(shipType == 1)
		{
			hasInvis = true;
		}
		else if(shipType == 2)
		{
			((ParticleSystem)hyperDefenseType[1].GetComponentsInChildren(typeof(ParticleSystem))[0]).enableEmission = true;
			((ParticleSystem)hyperDefenseType[1].GetComponentsInChildren(typeof(ParticleSystem))[0]).Play();
			hasTimeShield = true;
		}
		else if(shipType == 3)
		{
			hyperDefenseType[2].GetComponent<Renderer>().enabled = true;
			hasRegen = true;
		}
		// Clears the charged flag without emptying the meter. If the meter is still full once
		// charging resumes, addHypermeter raises the flag again.
		hasHyperattack = false;
	}

	/// <summary>
	/// True when any of the three defences is active.
	/// </summary>
	public bool getHasHyperDefense()
	{
		return ((!(hasInvis) && !(hasTimeShield) && !(hasRegen)) ? false : true);
	}
	
	/// <summary>
	/// Called repeatedly by InvokeRepeating; each call spawns at most one piece and bumps the
	/// counter.
	/// </summary>
	public void spawnHyperAttack()
	{
		Transform temp = null;
		if(shipType == 1)
		{
			if(hyperAttackCounter < hyperAttackMax)
			{
				// The yaw spreads the shots over two full turns, so 10 shots sit at 0, 72, 144 and
				// so on up to 648 degrees.
				temp = (Transform) Instantiate(hyperAttackType[0], transform.position, Quaternion.Euler(0, hyperAttackCounter*720/hyperAttackMax, 0));
				((scriptHyperShot1)temp.GetComponent(typeof(scriptHyperShot1))).damage = hyperAttackDamage;
				temp.transform.localScale *= 0.9f + scriptPlayerUpgrades.hyperAttackLevel * 0.1f;
			
				hyperAttackCounter++;
			}
			else
				CancelInvoke("spawnHyperAttack");		//damn
		}
		else if(shipType == 3)
		{
			if(hyperAttackCounter < hyperAttackMax)
			{
				// One full ring: 8 bombs sit 45 degrees apart, each with a bomb delay of 10.
				temp = (Transform) Instantiate(hyperAttackType[2], transform.position, Quaternion.Euler(0, hyperAttackCounter*360/hyperAttackMax, 90));
				((scriptHyperShot3)temp.GetComponent(typeof(scriptHyperShot3))).damage = hyperAttackDamage;
				((scriptHyperShot3)temp.GetComponent(typeof(scriptHyperShot3))).bombDelay = 10f;
				temp.transform.localScale *= 0.9f + scriptPlayerUpgrades.hyperAttackLevel * 0.1f;
			
				hyperAttackCounter++;
			}
			else
				CancelInvoke("spawnHyperAttack");		//damn
		}
	}

	/// <summary>
	/// All three primary levels get the same value, and UpdateShip(false) rebuilds stats without
	/// restoring health.
	/// </summary>
	public void upgradePrimary(object piLevel)
	{
		shotPrimaryAmountLevel = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(piLevel);
		shotPrimaryDamageLevel = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(piLevel);
		shotPrimarySpeedLevel = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(piLevel);
		UpdateShip(false);
	}
	public void upgradeSecondary(object piLevel)
	{
		shotSecondaryAmountLevel = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(piLevel);
		shotSecondaryDamageLevel = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(piLevel);
		shotSecondarySpeedLevel = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(piLevel);
		UpdateShip(false);
	}

	/// <summary>
	/// Heals up to shipMaxHealth and no further.
	/// </summary>
	public void addHealth(float pfHealth)
	{
		shipHealth = Mathf.Min(shipMaxHealth, shipHealth + pfHealth);
	}
	/// <summary>
	/// At or above the maximum, the amount is halved before it is added. Below it the full amount
	/// is added, so shield 9 with a maximum of 10 plus 4 ends at 13.
	/// </summary>
	public void addShield(float pfShield)
	{
		if(shipShield >= shipMaxShield)
			pfShield/=2.0f;
		shipShield+=pfShield;
	}
	public void activateShield()
	{
		// Net effect is to top the shield up to full and then add the old shield value again at
		// half rate. For example, with max 10 and shield 4: missing is 6, the first call brings the
		// shield to 10, and the second adds 4 halved, ending at 12.
		float missing = shipMaxShield - shipShield;
		addShield(missing);
		addShield(shipMaxShield-missing);
		
		// The sound plays, and "SHIELD" shows on the first MainCamera-tagged object when it has a
		// scriptCamera.
		AudioClip clip = (AudioClip) Resources.Load("Shield");
		GetComponent<AudioSource>().PlayOneShot(clip, AudioListener.volume);
		GameObject[] objects = GameObject.FindGameObjectsWithTag("MainCamera");
    	if(objects[0].GetComponent(typeof(scriptCamera)))
        	((scriptCamera)objects[0].GetComponent(typeof(scriptCamera))).showSpeechText("SHIELD");
		
	}

	/// <summary>
	/// 500 is scaled by the charge factor and clamped to the maximum. Any factor of at least 0.24
	/// fills the meter even from -20.
	/// </summary>
	public void fillHypermeter()
	{
		addHypermeter(500);
	}
	/// <summary>
	/// The charge factor depends on ship type and hyper level. The sound and "HYPERCHARGE" text
	/// play only when the meter reaches the maximum while no attack is charged.
	/// </summary>
	public void addHypermeter(float pfHyper)
	{
		float chargeFactor = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(new UnityScript.Lang.Array(
			new object[] {shipUpgradeLevels.hyperAttackCharge[shipType - 1]})[scriptPlayerUpgrades.hyperAttackLevel]);
			pfHyper *= chargeFactor;
		shipHypermeter = Mathf.Min(shipMaxHypermeter, shipHypermeter + pfHyper);
		if(!hasHyperattack && shipHypermeter >= shipMaxHypermeter)
		{
			hasHyperattack = true;
			AudioClip clip = (AudioClip) Resources.Load("hypercharge");
			GetComponent<AudioSource>().PlayOneShot(clip, AudioListener.volume);
			
			GameObject[] objects = GameObject.FindGameObjectsWithTag("MainCamera");
    		if(objects[0].GetComponent(typeof(scriptCamera)))
		        ((scriptCamera)objects[0].GetComponent(typeof(scriptCamera))).showSpeechText("HYPERCHARGE");
		}
	}
	/// <summary>
	/// Floors at 0, so a drained meter can't drop back below zero.
	/// </summary>
	public void useHypermeter(float pfHyper)
	{
		shipHypermeter = Mathf.Max(0, (shipHypermeter - pfHyper));
	}

	/// <summary>
	/// Every call refills the timer. Only the call that starts overdrive plays the cue, sets the
	/// bonus to 2 and rebuilds stats.
	/// </summary>
	public void activateOverdrive()
	{
		shipOverdrivemeter = shipMaxOverdrivemeter;
		if(hasOverdrive)
			return; //anti-spam
		
		hasOverdrive = true;
		AudioClip clip = (AudioClip) Resources.Load("overdrive");
		GetComponent<AudioSource>().PlayOneShot(clip, AudioListener.volume);
		
		GameObject[] objects = GameObject.FindGameObjectsWithTag("MainCamera");
    	if(objects[0].GetComponent(typeof(scriptCamera)))
        	((scriptCamera)objects[0].GetComponent(typeof(scriptCamera))).showSpeechText("OVERDRIVE");
		
		overdriveBonus = 2;
		UpdateShip(false);
	}
	/// <summary>
	/// Rebuilds stats without the bonus and keeps the current health.
	/// </summary>
	public void deactivateOverdrive()
	{
		overdriveBonus = 0;
		UpdateShip(false);
	}
	
	/// <summary>
	/// Ignored while dead, respawning or entering. Two hits of 0.5 take moveFactor from 1 to 0.5
	/// and then to the floor of 0.3.
	/// </summary>
	public void Freeze(float pfValue)
	{
		if(!isAlive || isRespawning || isEntering)
			return;

		moveFactor = Mathf.Max(0.3f, moveFactor-pfValue);
	}
	/// <summary>
	/// Same guards as Freeze, with a floor of 0.2.
	/// </summary>
	public void Slime(float pfValue)
	{
		if(!isAlive || isRespawning || isEntering)
			return;
		attackFactor = Mathf.Max(0.2f, attackFactor-pfValue);
	}
	
	/// <summary>
	/// Stopping FixedUpdate while stunned blocks movement, firing and the edge check until Unstun
	/// runs 0.5 seconds later.
	/// </summary>
	public void Stun()
	{
		isStunned = true;
		Invoke("Unstun", stunTime);
	}
	
	public void Unstun()
	{
		isStunned = false;
	}
	
	/// <summary>
	/// Returns 1 at or beyond hyperDefenseValue and otherwise distance / (1.5 × value). With value
	/// 10, distance 6 gives 0.4, 9 gives 0.6, and 10 gives 1.
	/// </summary>
	public float getTimeFactor(float distance)
	{
		return (distance >= hyperDefenseValue ? 1 : Mathf.Min(1, distance / (1.5f * hyperDefenseValue)));
	}

	/// <summary>
	/// Ignored while dead, respawning or entering. Damage above 0.3 passes -1 to resetKills, and
	/// smaller damage passes 0.
	/// </summary>
	public void TakeDamage(float piDamage)
	{
		if(!isAlive || isRespawning || isEntering)
			return;
		
		//turned off when crashing with edge, doesnt count as a no-damage-bonus-hit lol
		if(piDamage > 0.3f)
			GameManager.getInstance().resetKills(-1);
		else
			GameManager.getInstance().resetKills(0);
		
		if(hasInvis)
			piDamage/=2;	//faster than useHypermeter
		// The shield absorbs damage first, and any overflow carries to health. With shield 1 and
		// damage 3, the shield drops to 0 and health loses 2. The camera rumbles 0.2 when a shield
		// was up and 0.35 when it was not.
		if(shipShield > 0)
		{
			shipShield -= piDamage;
			if(shipShield < 0)
			{
				piDamage = -shipShield;
				shipShield = 0;
			}
			else 
				piDamage = 0;
			((scriptCamera)GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(scriptCamera))).rumbleTimer = 0.2f;
		}
		else
			((scriptCamera)GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(scriptCamera))).rumbleTimer = 0.35f;
			
		// The red material loads only when no flash is already showing. Either way the flash
		// restarts.
		if(!hitMaterial)
		{
			Material hitMat = (Material) Resources.Load("hitMaterialRed");
			GetComponent<Renderer>().material = hitMat;
		}
		hitShown = false;
		hitMaterial = true;
		shipHealth -= piDamage;
		if(shipHealth <= 0)
			Die();
	}
	
	/// <summary>
	/// Explodes, hides the ship, clears overdrive, charge and status effects, then counts the life.
	/// </summary>
	public void Die()
	{
		if(explosion)
			Instantiate(explosion, transform.position, Quaternion.identity);
		((ParticleSystem)(this.GetComponentsInChildren(typeof(ParticleSystem)))[shipType-1]).enableEmission = false;
		((ParticleSystem)(this.GetComponentsInChildren(typeof(ParticleSystem)))[shipType-1]).Stop();
		((scriptCamera)GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(scriptCamera))).rumbleTimer = 1;
		isAlive = false;
		GetComponent<Renderer>().enabled = false;
		GetComponent<Collider>().enabled = false;
		hasOverdrive = false;
		shipOverdrivemeter = 0f;
		// Runs after the flags are cleared, so the stats are rebuilt without the overdrive bonus.
		deactivateOverdrive();
		hasHyperattack = false;
		shipHypermeter = 0;
		attackFactor = 1;
		moveFactor = 1;
		((ParticleSystem)shipStatusPart[0].GetComponent(typeof(ParticleSystem))).emissionRate = 0f;
		((ParticleSystem)shipStatusPart[1].GetComponent(typeof(ParticleSystem))).emissionRate = 0f;
		GetComponent<Renderer>().material = shipMaterials[shipType-1];
		// Freeze and Slime tint the shipMaterials entries themselves, so all three are reset to
		// white here.
		shipMaterials[0].SetColor("_Color", Color.white);
		shipMaterials[1].SetColor("_Color", Color.white);
		shipMaterials[2].SetColor("_Color", Color.white);
		
		// The life is removed and a death is counted, then either game over shows or Respawn runs
		// one second later.
		GameManager.lives--;
		StatsManager.getInstance().numberOfDeaths = StatsManager.getInstance().numberOfDeaths + 1;
		GameManager.getInstance().resetKills(1);
		if(GameManager.lives <= 0)
			GameManager.getInstance().ShowGameOver();
		else
			Invoke("Respawn", 1);
	}

	/// <summary>
	/// Restores full health and moves the ship to height 8 above its landing point; Update then
	/// handles the descent.
	/// </summary>
	public void Respawn()
	{
		GetComponent<Renderer>().enabled = true;
		shipHealth = shipMaxHealth;
		respawnPoint = new Vector3(0,8,0);
		// On level 19, when enemies exist, the code picks random integer coordinates from -15 to
		// 14 until the point is at least 12 units from the first enemy.
		if(GameManager.currentLevel == 19)
		{
			if(GameManager.getInstance().enemyManager.enemies.length != 0)
			{
				Transform target = (Transform) GameManager.getInstance().enemyManager.enemies[0];
				while(Vector3.Distance(respawnPoint, target.position) < 12)
					respawnPoint = new Vector3(UnityEngine.Random.Range(-15,15),8,UnityEngine.Random.Range(-15,15));
			}
		}
		transform.position = respawnPoint;
		((ParticleSystem)(this.GetComponentsInChildren(typeof(ParticleSystem)))[shipType-1]).Play();
		// The engine particle system restarts now, and its emission comes back 0.3 seconds later
		// through RestartEngine.
		Invoke("RestartEngine", 0.3f);
		respawnTimer = 2;
		isRespawning = true;
		// Blinking starts 0.5 seconds in and toggles every 0.2 seconds; Update cancels it once
		// respawning ends.
		InvokeRepeating("Blink", 0.5f, 0.2f);
		moveFactor = 1.0f;
		attackFactor = 1.0f;
		// The secondary weapon is ready right away; the primary timer is left as it was.
		shotSecondaryTimer = shotSecondaryDelay;
	}
	
	/// <summary>
	/// Reset clears this flag.
	/// </summary>
	public void EnterBlackhole()
	{
		isEntering = true;
	}
	
	/// <summary>
	/// Sinks toward (0,-20,0) and stops once y reaches -20. The percent is (y + 50)/51, capped at
	/// 0.99. At y 0 it is about 0.98, so each step moves about 0.08 units, the depth scale is about
	/// 0.6 and the width and height are about 0.94. At y -20 it is about 0.59, so steps grow to
	/// about 1.65, width and height reach 0 and depth reaches about 12.4. The ship stretches and
	/// thins as it falls.
	/// </summary>
	public void UpdateEntering()
	{
		if(transform.position.y > -20)
		{
			Vector3 target = new Vector3(0,-20,0);
			Vector3 normal = (target - transform.position).normalized;
			Vector3 up = new Vector3(normal.x, 0, normal.z);
			float bonus = transform.position.y + 50;
			float percent = Mathf.Min(0.99f, bonus/51);
			transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(normal, up), 300 * Time.deltaTime);
			transform.Translate(normal * (1.0f - percent) * 4.0f, Space.World);
			float depth = Mathf.Max(0, 30 - percent * 30);
			Vector3 scale = transform.localScale;
			scale.z = depth;
			transform.localScale = scale;
			float width = Mathf.Max(0, -2 + percent * 3);
			scale = transform.localScale;
			scale.x = width;
			transform.localScale = scale;
			float height = Mathf.Max(0, -2 + percent * 3);
			scale = transform.localScale;
			scale.y = height;
			transform.localScale = scale;
		}
	}
	
	/// <summary>
	/// Flips renderer visibility on each call.
	/// </summary>
	public void Blink()
	{
		GetComponent<Renderer>().enabled = !GetComponent<Renderer>().enabled;
	}
	
	public void RestartEngine()
	{
		((ParticleSystem)(this.GetComponentsInChildren(typeof(ParticleSystem)))[shipType-1]).enableEmission = true;
	}
	
	/// <summary>
	/// Enemies whose scriptEnemy has canCollide false are skipped. During respawn, Collide is not
	/// called at all, and the damage otherwise comes from its return value.
	/// </summary>
	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "enemy")
		{
			if(!((scriptEnemy)other.gameObject.GetComponent(typeof(scriptEnemy))).canCollide)
				return; //pickups etc.
			if(isRespawning)		//meaning i cant get damage after respawning, didnt wanted to make a new bool
				return;
			float damage = other.gameObject.GetComponent<scriptEnemy>().Collide();
			//Didnt wanted to create a new function in scriptEnemy.cs
			TakeDamage(damage);
		}
		if (other.gameObject.tag == "boss")
		{
			if(isRespawning)		//meaning i cant get damage after respawning, didnt wanted to make a new bool
				return;
			// Touching a boss always costs 4 damage.
			float damage = 2*2;
			TakeDamage(damage);
		}
	}
}

/*
 * Drives a slime enemy whose size, speed, turn rate and firing rate follow its health. It steers
 * toward the player or, when weak, toward the nearest other slime, and fires at fixed intervals.
 * Overlapping slimes trade health through OnTriggerStay and Absorb, with the healthier one
 * draining the other. Heavy damage makes DamageLogic split a large slime into two copies and
 * shrink the original away through the isDying path in Update, while DieLogic scatters four small
 * copies that cannot split again. Copies receive directionV and splitTimer right after
 * Instantiate, so Start keeps that heading and the copies fly straight for a second.
 */
using UnityEngine;

[System.Serializable]
public class scriptMoveEnemy20 : MonoBehaviour
{	

	public float movementSpeed = 2;
	public float maxSpeed = 10;
	public float minSpeed = 3;
	public float accSpeed = 2;
	public float rotationSpeed = 100;
	public float rotationDir;
	public float turnSpeed = 1;	

	public Vector3 directionV = Vector3.zero;
	public float worldRange = 24;
	
	public Transform shotType;
	public float shotTimer;
	public float shotDelay = 2;
	public float damageGate;
	/// <summary>
	/// Nonzero lets DieLogic spawn four fragments; fragments are given 0 so they do not split
	/// again.
	/// </summary>
	public int iSplitChildren = 1;
	public Transform splitPartType;
	public float splitTimer;
	
	public float animationSpeed = 1;
	public float animationTimer;
	
	public float slimebombTimer;
	public float slimebombDelay = 0.3f;
	public float slimeTimer;
	public float slimeSpeed = 2;
	
	/// <summary>
	/// Cached result of the nearest-slime search, which Update refreshes only every 20 frames.
	/// </summary>
	Transform nearSlime;
	int nearCounter;
	
	public bool isDying;
	
	/// <summary>
	/// Random tie-breaker used by OnTriggerStay when two slimes have equal health.
	/// </summary>
	public int rank;
	
	public int phase;

	public virtual void Start ()
	{
		rank = Random.Range(1,1000000);
		Transform player = GameManager.getInstance().player;
		Vector3 playerPosition = player.position;
		playerPosition.y = 0;
		Vector3 toPlayer = (playerPosition-transform.position).normalized;
		// Faces the player only when no heading was set beforehand, for example by a parent
		// spawning this slime as a fragment.
		if (directionV == Vector3.zero)
			directionV = toPlayer;

		rotationDir = Random.Range(0,Mathf.PI * 2);
		rotationSpeed = Random.Range(5,20);
	}

	public virtual void Update ()
	{
		float timeFactor = Mathf.Max(0,GetComponent<scriptEnemy>().timeFactor);
		
		// Shrinks by 30 units per second of unscaled time and calls Die once the scale is exactly
		// zero; the early return stops all other behaviour meanwhile.
		if (isDying){
			float temp = 30*Time.deltaTime;
			transform.localScale = Vector3.MoveTowards(transform.localScale,Vector3.zero,temp);
			if (transform.localScale == Vector3.zero)
				GetComponent<scriptEnemy>().Die(false,null);
			return;
		}
		
		scriptEnemy se = GetComponent<scriptEnemy>();
		
		// Size grows with the natural log of health, floored at 0.8. At health 100 this gives
		// about 3.68, so shotDelay is about 1.66, target speed 1.5 + 1.63 = 3.13 and turnSpeed
		// 1.92. Below about 2.7 health the floor gives shotDelay 6.55 and target speed 5.5.
		se.maxScale = Mathf.Max((Mathf.Log(se.health))*0.8f,0.8f);

		shotDelay = 0.3f + 5/se.maxScale;
		// Eases toward the target speed, so the extra speed given to fragments fades gradually
		// instead of dropping at once.
		movementSpeed = Mathf.Lerp(movementSpeed,1.5f + Mathf.Min(6/se.maxScale,4),2*Time.deltaTime);
		turnSpeed = 1 + se.maxScale/4;



		// Caps the current scale at the health-based maximum.
		if (se.scale > se.maxScale)
			se.scale = se.maxScale;
		

		Transform player = GameManager.getInstance().player;
		Vector3 playerPosition = player.position;
		playerPosition.y = 0;
		Vector3 toPlayer = (playerPosition-transform.position).normalized;
		toPlayer.y = 0;
		toPlayer.Normalize();

		float centreDistance = Vector3.Distance(transform.position,Vector3.zero);
		// Slimes under 40 health that are inside worldRange-1 of the origin steer toward the
		// nearest slime instead of the player. Until the first search after 20 frames, nearSlime
		// is unset and they keep heading for the player.
		if (se.health < 40 && centreDistance < (worldRange - 1)){
			nearCounter++;
			if (nearCounter >= 20){
				nearCounter = 0;
				nearSlime = GameManager.getInstance().enemyManager.GetNearestSlime(transform);
			}
			
			if (nearSlime){
				toPlayer = (nearSlime.position - transform.position).normalized;
				toPlayer.y = 0;
				toPlayer.Normalize();
			}
		}

		shotTimer += Time.deltaTime*timeFactor;	
		
		// While splitTimer runs, steering is frozen and the slime keeps the heading its parent
		// gave it.
		if (splitTimer > 0){
			splitTimer -= Time.deltaTime*timeFactor;
		}else{
			float maxDelta = turnSpeed*Time.deltaTime;
			directionV = Vector3.RotateTowards(directionV, toPlayer, maxDelta,0).normalized;	
			}
		
		float playerDistance = Vector3.Distance(playerPosition,transform.position);
		
		// Firing has no facing check, and the shot aims at the player's full position including
		// height.
		if(shotTimer > shotDelay){
			shotTimer = 0;
			Transform shot = null;
			toPlayer = (player.transform.position - transform.position).normalized;
			shot = Instantiate(shotType,transform.position,Quaternion.LookRotation(toPlayer,Vector3.forward)) as Transform;
			(shot.GetComponent("scriptEnemyShot3") as scriptEnemyShot3).damage = 2;
			(shot.GetComponent("scriptEnemyShot3") as scriptEnemyShot3).shotSpeed = 10;
		}
		
		Vector3 step = movementSpeed*Time.deltaTime*directionV*timeFactor;
		transform.Translate(step,Space.World);
			
		float rotX = rotationSpeed*Time.deltaTime*timeFactor*Mathf.Cos(rotationDir);
		float rotZ = rotationSpeed*Time.deltaTime*timeFactor*Mathf.Sin(rotationDir);
		float rotY = rotationSpeed*Time.deltaTime*timeFactor*Mathf.Sin(rotationDir)*0.37f;
		slimeTimer += Time.deltaTime*(slimeSpeed);
		// Each axis wobbles around se.scale with quarter-turn phase offsets, amplitude 0.2 on x
		// and z and 0.1 on y, driven by unscaled time.
		transform.localScale = new Vector3(	se.scale + Mathf.Sin(slimeTimer)*0.2f, 
											se.scale + Mathf.Sin(slimeTimer+(1.57f))*0.1f, 
											se.scale + Mathf.Sin(slimeTimer+(2*1.57f))*0.2f);

		
		slimebombTimer += Time.deltaTime;

	}

	public virtual float DamageLogic (float pfDamage)
	{
		damageGate += pfDamage;
		
		// Once accumulated damage exceeds a third of healthMax, splitPartType is spawned if set,
		// and slimes with healthMax above 20 split in two; with health 30, for example, each copy
		// gets healthMax 15.
		if(damageGate > GetComponent<scriptEnemy>().healthMax/3){
			damageGate = 0;
			if (splitPartType)
				Instantiate(splitPartType,transform.position,transform.rotation);
			if(GetComponent<scriptEnemy>().healthMax > 20){
				Transform enemy = GameManager.getInstance().enemyManager.enemyTypes[19];
				AudioSource.PlayClipAtPoint(GetComponent<AudioSource>().clip,transform.position);
				for(int i = 0; i < 2; i++){
					Transform child = Instantiate(enemy,transform.position,Quaternion.identity) as Transform;
					
					// i = 0 gives -90 degrees and i = 1 gives +90, so the two copies leave at
					// right angles on either side of the current heading.
					Vector3 dir = Quaternion.Euler(0,-90+i*180,0)*directionV;
					(child.GetComponent("scriptMoveEnemy20") as scriptMoveEnemy20).directionV = dir;
					
					float offset = GetComponent<scriptEnemy>().maxScale/6;
					
					// Translate works in the copy's own space, which matches world space because
					// the copy was created with identity rotation; the offset grows with the
					// parent's size.
					child.transform.Translate(dir*offset);
				
					(child.GetComponent("scriptMoveEnemy20") as scriptMoveEnemy20).maxSpeed = movementSpeed+1;
					(child.GetComponent("scriptMoveEnemy20") as scriptMoveEnemy20).minSpeed = minSpeed;
					(child.GetComponent("scriptMoveEnemy20") as scriptMoveEnemy20).accSpeed = accSpeed;
					
					
					(child.GetComponent("scriptMoveEnemy20") as scriptMoveEnemy20).movementSpeed = movementSpeed+3;
					(child.GetComponent("scriptMoveEnemy20") as scriptMoveEnemy20).splitTimer = 1;
					
					
					(child.GetComponent("scriptEnemy") as scriptEnemy).healthMax = (GetComponent("scriptEnemy") as scriptEnemy).health/2;
					
					(child.GetComponent("scriptEnemy") as scriptEnemy).isSpawning = false;
					
					GameManager.getInstance().enemyManager.Add(child);
				}
				
				// The original then shrinks away in Update; with isDying set, DieLogic returns at
				// once, so this split spawns no extra fragments.
				isDying = true;
				GetComponent<scriptEnemy>().CollideOff();
				GetComponent<scriptEnemy>().maxScale = 0;
			}
		}
		return pfDamage;
	}
	
	public virtual void DieLogic ()
	{
		// Spawns no fragments when the slime already split or was drained away, nor for fragments,
		// which have iSplitChildren 0.
		if (isDying)
			return;
		if (iSplitChildren == 0)
			return;
		Transform enemy = GameManager.getInstance().enemyManager.enemyTypes[19];
		AudioSource.PlayClipAtPoint(GetComponent<AudioSource>().clip,transform.position);
		for(int i = 0; i < 4; i++){
			Transform child = Instantiate(enemy,transform.position,Quaternion.identity) as Transform;
			
			// Four copies leave at 0, 90, 180 and 270 degrees from the heading, each with
			// healthMax 1 and no further splitting.
			Vector3 dir = Quaternion.Euler(0,i*90,0)*directionV;
			(child.GetComponent("scriptMoveEnemy20") as scriptMoveEnemy20).directionV = dir;
			
			float offset = GetComponent<scriptEnemy>().maxScale/6;
			
			child.transform.Translate(dir*offset);
			
			
			
			(child.GetComponent("scriptMoveEnemy20") as scriptMoveEnemy20).splitTimer = 1;
			(child.GetComponent("scriptMoveEnemy20") as scriptMoveEnemy20).iSplitChildren = 0;
			
			(child.GetComponent("scriptMoveEnemy20") as scriptMoveEnemy20).movementSpeed = movementSpeed+3;
			
			(child.GetComponent("scriptEnemy") as scriptEnemy).healthMax = 1;
			
			(child.GetComponent("scriptEnemy") as scriptEnemy).isSpawning = false;
			
			GameManager.getInstance().enemyManager.Add(child);
		}
	}
	
	public virtual void OnTriggerStay (Collider other)
	{
		if(other.gameObject.tag == "enemy"){
			// Only other scriptMoveEnemy20 slimes that can collide take part. The healthier one
			// absorbs; on equal health only the higher-ranked one absorbs, and equal ranks mean
			// neither does.
			if (!(other.gameObject.GetComponent("scriptEnemy") as scriptEnemy).canCollide)
				return;
			if(other.gameObject.GetComponent("scriptMoveEnemy20") as scriptMoveEnemy20){
				float otherHealth = (other.gameObject.GetComponent("scriptEnemy") as scriptEnemy).health;
				float ownHealth = (gameObject.GetComponent("scriptEnemy") as scriptEnemy).health;
				if (ownHealth > otherHealth)
					Absorb(other.gameObject);
				else if (ownHealth == otherHealth){
					if ((other.gameObject.GetComponent("scriptMoveEnemy20") as scriptMoveEnemy20).rank < (GetComponent<scriptMoveEnemy20>().rank))
						Absorb(other.gameObject);	
				}
			}
		}
	}
	
	public virtual void Absorb (GameObject other)
	{
		float otherHealth = (other.GetComponent("scriptEnemy") as scriptEnemy).health;
		// The drain per call is otherHealth/50 but at least 1, and the absorber gains one and a
		// half times that in both health and healthMax. Against a slime with 100 health, the
		// absorber gains 3 and the other loses 2, repeating each call while they overlap.
		float power = Mathf.Max(otherHealth/50,1);
		(GetComponent("scriptEnemy") as scriptEnemy).health = (GetComponent("scriptEnemy") as scriptEnemy).health + power*1.5f;
		(GetComponent("scriptEnemy") as scriptEnemy).healthMax = (GetComponent("scriptEnemy") as scriptEnemy).healthMax + power*1.5f;
		(other.GetComponent("scriptEnemy") as scriptEnemy).health = (other.GetComponent("scriptEnemy") as scriptEnemy).health - power;
		// isDying is set before Die so that the drained slime's DieLogic, if it runs, spawns no
		// fragments.
		if ((other.GetComponent("scriptEnemy") as scriptEnemy).health <= 0){
			(other.GetComponent("scriptMoveEnemy20") as scriptMoveEnemy20).isDying = true;
			(other.GetComponent("scriptEnemy") as scriptEnemy).Die(false,null);
		}
	}
	
	public virtual void Main ()
	{


	}
	



}

/*
 * Drives an enemy that cycles through four phases held in phase. It grows a rotating hole and then
 * its body while collisions are off, then turns toward the player and fires while active. Once
 * accumulated damage passes a third of its maximum health it shrinks away, waits hidden, and
 * reappears at a random spot on the ground plane. Update runs the phase steps every frame, scaled
 * by the enemy's timeFactor. DamageLogic feeds the damage counter that forces phase 2 and swaps in
 * a hit material that Update restores a frame later.
 */
using UnityEngine;

[System.Serializable]
public class scriptMoveEnemy19 : MonoBehaviour
{
	public float rotSpeed = 180;
	public float turnSpeed = 1;
	public Vector3 directionV;
	public float worldRange = 24;
	public float movementSpeed = 2;
	public float maxSpeed = 10;
	public float minSpeed = 3;
	public float accSpeed = 2;
	public Transform body;
	public Transform matBody;
	public Transform hole;
	public Transform shotType;
	public float shotTimer;
	public float shotDelay = 2;
	public float shotSpeed = 10;
	public float hideTimer = 2;
	public float damageGate;
	public Vector3 nextPos;
	public Vector3 lastPos;
	float animationSpeed = 0.3f;
	float animationTimer;
	float holeScale = 58;
	public bool hitShown;
	public Material mainMat;
	
	public int phase;

	public virtual void Start ()
	{
		Transform player = GameManager.getInstance().player;
		Vector3 playerPosition = player.position;
		playerPosition.y = 0;
		Vector3 toPlayer = (playerPosition-transform.position).normalized;
		directionV = toPlayer;
		// Both start at zero scale so that phase 0 can grow them in.
		body.localScale = new Vector3(0,0,0);
		hole.localScale = new Vector3(0,0,0);
		lastPos = transform.position;
		// Keeps the body's material so Update can put it back after a hit flash.
		mainMat = matBody.GetComponent<Renderer>().material;
	}
	
	public virtual void Update ()
	{
		
		// Clamped at zero so a negative timeFactor cannot run timers or scaling backwards.
		float timeFactor = Mathf.Max(0,GetComponent<scriptEnemy>().timeFactor);
				
		Transform player = GameManager.getInstance().player;
		Vector3 playerPosition = player.position;
		playerPosition.y = 0;
		Vector3 toPlayer = (playerPosition-transform.position).normalized;
		toPlayer.y = 0;
		toPlayer.Normalize();
		
		shotTimer += Time.deltaTime*timeFactor;	
		
		float maxDelta = turnSpeed*Time.deltaTime;
		directionV = Vector3.RotateTowards(directionV,toPlayer,maxDelta,0).normalized;

		if (phase == 0){
			GetComponent<scriptEnemy>().CollideOff();
			maxDelta = turnSpeed*Time.deltaTime;
			directionV = Vector3.RotateTowards(directionV,toPlayer,maxDelta,0).normalized;
			body.transform.rotation = Quaternion.LookRotation(directionV,Vector3.up);
			// The hole grows first and the body only after the hole reaches holeScale: at
			// timeFactor 1 the hole takes about one second (58 units at 58 per second) and the
			// body a third of a second (1 unit at 3 per second).
			if (hole.localScale.x <holeScale){
				maxDelta = 1*Time.deltaTime*holeScale*timeFactor;
				hole.localScale = Vector3.MoveTowards(hole.localScale, new Vector3(holeScale,holeScale,holeScale), maxDelta);
			}else if(body.localScale.x<1){
				maxDelta = 3*Time.deltaTime*timeFactor;
				body.localScale = Vector3.MoveTowards(body.localScale, new Vector3(1,1,1), maxDelta);
			}else{
			// Clearing shotTimer here makes the enemy wait a full shotDelay before its first shot
			// in phase 1.
			damageGate = 0;
			shotTimer = 0;
			phase = 1;
				GetComponent<scriptEnemy>().CollideOn();
			}
		}
		
		if (phase == 1){

			float playerDistance = Vector3.Distance(playerPosition,transform.position);
			
			maxDelta = turnSpeed*Time.deltaTime;
			directionV = Vector3.RotateTowards(directionV,toPlayer,maxDelta,0).normalized;
			body.transform.rotation = Quaternion.LookRotation(directionV,Vector3.up);
			
			float angle = Vector3.Angle(toPlayer,directionV);
			
			// Fires only while the player lies within 60 degrees of the facing direction, and at
			// most once per shotDelay of scaled time.
			if(angle < 60 && shotTimer > shotDelay){
				shotTimer = 0;
				Transform shot = null;
				toPlayer = (player.transform.position - transform.position).normalized;
				shot = Instantiate(shotType,transform.position,Quaternion.LookRotation(toPlayer,Vector3.forward)) as Transform;
				(shot.GetComponent("scriptEnemyShot3") as scriptEnemyShot3).damage = 2;
				(shot.GetComponent("scriptEnemyShot3") as scriptEnemyShot3).shotSpeed = shotSpeed;

			}
		}
		
		if (phase == 2){
			GetComponent<scriptEnemy>().CollideOff();
			// The body shrinks first at 5 units per second, which is 0.2 seconds from full size,
			// then the hole shrinks, and only when both reach zero does phase 3 begin.
			if (body.localScale.x>0){
				maxDelta = 5*Time.deltaTime*timeFactor;
				body.localScale = Vector3.MoveTowards(body.localScale, new Vector3(0,0,0), maxDelta);
			}else if (hole.localScale.x >0){
				maxDelta = 1*Time.deltaTime*holeScale*timeFactor;
				hole.localScale = Vector3.MoveTowards(hole.localScale, new Vector3(0,0,0), maxDelta);
			}else phase = 3;
		}
		
		if(phase == 3){
			// The hide wait counts unscaled time, so it lasts two seconds whatever timeFactor is,
			// and it is reset to 2 for the next cycle.
			hideTimer -= Time.deltaTime;
			if (hideTimer <= 0){
				newPosition();
				phase = 0;
				hideTimer = 2;
			}
		}
		
		animationTimer += animationSpeed*Time.deltaTime*timeFactor;
		// Only the vertical offset changes, scrolling the hole texture along one axis.
		Vector2 textureOffset = new Vector2(animationTimer*0, -animationTimer);
		hole.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", textureOffset);
		
		float holeTurn = rotSpeed*Time.deltaTime*timeFactor;
		hole.Rotate(0,0,holeTurn); 
		
		// If the stored material is a hit material, the normal enemy material is loaded from
		// Resources in its place.
		if (mainMat.name.IndexOf("hit") != -1)
			mainMat = Resources.Load("matEnemy19", typeof(Material)) as Material;
		// After DamageLogic swaps in the hit material and clears hitShown, the first frame only
		// marks it shown and the next frame puts mainMat back, so the flash lasts about one frame.
		if (matBody.GetComponent<Renderer>().material != mainMat){
			if (!hitShown){
				hitShown = true;
			}else{
				matBody.GetComponent<Renderer>().material = mainMat;	
			}
		}
			
	}
	
	public virtual void newPosition (){
		// An integer angle from 0 to 359 and a float length below worldRange-1 place the enemy on
		// the ground plane around the origin; for example, angle 90 and length 10 give (10, 0, 0).
		float angle = Random.Range(0,360);
		float length = Random.Range(0,worldRange-1);
		nextPos =  Quaternion.Euler (0, angle, 0) * Vector3.forward * length;
		transform.position = nextPos;
	}
	
	public virtual float DamageLogic (float pfDamage)
	{
		// Damage accumulates across hits. Once it exceeds a third of healthMax (for example more
		// than 20 with healthMax 60), the enemy retreats in phase 2 and the counter starts over.
		damageGate += pfDamage;
		
		if(damageGate > GetComponent<scriptEnemy>().healthMax/3){
			damageGate = 0;
			phase = 2;
		}
		
		if(pfDamage > 0){
			var hitMat = Resources.Load("hitMaterial") as Material;
			matBody.GetComponent<Renderer>().material = hitMat;
			hitShown = false;
		}
		
		return pfDamage;
	}
	
	public virtual void Variance ()
	{
		// Multiplies the current pitch by 0.9 to 1.2, so repeated calls compound.
		GetComponent<AudioSource>().pitch *= Random.Range(0.9f,1.2f);
	}

	public virtual void DieLogic ()
	{
		
	}

	public virtual void Main ()
	{

	}
	



}

/*
 * Moves a splitting enemy across the horizontal plane and, when it dies, breaks it into faster
 * child copies and fires shots at the player. Start picks a heading toward a random point. Update
 * moves the enemy along that heading, scaled by the sibling scriptEnemy's time factor. Once the
 * enemy is inside the circle of radius worldRange around the origin, Update bounces it off that
 * edge; it also spins the enemy and scrolls its glow texture. setSplit stores the child count and
 * grows the scriptEnemy's size and health to match. DieLogic reads that count to spawn the
 * children and pick how many shots to fire.
 */
using UnityEngine;

[System.Serializable]
public class scriptMoveEnemy11 : MonoBehaviour
{
	/// <summary>
	/// Current speed: a bounce raises it, and in phase 1 it decays back toward minSpeed.
	/// </summary>
	public float 				movementSpeed 		= 2;
	public float 				maxSpeed 			= 10;
	public float 				minSpeed 			= 3;
	public float 				accSpeed 			= 2;
	public float 				direction;
	public Vector3 				directionV;
	public float 				rotationSpeed 		= 100f;
	public float 				rotationDir;
	public float 				worldRange 			= 24f;

	/// <summary>
	/// Number of children spawned on death. Zero spawns none and fires one shot instead of five.
	/// </summary>
	public int 					iSplitChildren;

	public Transform			splitPartType;
	public Transform 			shotType;
	
	/// <summary>
	/// 0 means the enemy is still entering from outside the arena; 1 turns on edge bouncing and
	/// speed decay.
	/// </summary>
	public int 					phase 				= 0;
	
	public float				animationSpeed		= 1;
	public float 				animationTimer		= 0;
	
	public virtual void Start ()
	{
		Vector3 vTargetLocation 	= new Vector3();
		
		if (phase == 0)
		{
			// An entering enemy heads for a random point in the 16-unit square, so it crosses into
			// the arena.
			vTargetLocation 		= new Vector3(Random.Range(-16f, 16f), 0f, Random.Range(-16f, 16f));
			
			directionV 				= (vTargetLocation - transform.position).normalized;
		}
		else if (directionV == null)
		{
			vTargetLocation 		= new Vector3(Random.Range(-worldRange, worldRange), 0f, Random.Range(-worldRange, worldRange));
			directionV 				= (vTargetLocation - transform.position).normalized;
		}
		
		// This angle divides each frame's spin between the X and Z axes in Update.
		rotationDir 				= Random.Range(0f, 2f * Mathf.PI);
		rotationSpeed 				= Random.Range(50, 200);
	}
	
	public virtual void setSplit(int piSplit, float pfScale)
	{
		iSplitChildren 						= piSplit;
		float fMaxScale 					= Random.Range(0.9f, pfScale);
		fMaxScale 							= 1.0f;
		scriptEnemy scriptEnemy 			= (scriptEnemy)GetComponent(typeof(scriptEnemy));
		
		if (iSplitChildren != 0)
		{
			// Example: 3 children gives 1 + 0.6 = 1.6.
			fMaxScale 						+= iSplitChildren * 0.2f;
		}
		
		scriptEnemy.maxScale 				= fMaxScale;
		// A chained assignment: healthMax grows by half of itself per child, then health copies
		// it. For example, healthMax 10 with 2 children gives 10 + 2*10*0.5 = 20 for both.
		scriptEnemy.health = scriptEnemy.healthMax += iSplitChildren * scriptEnemy.healthMax * 0.5f;
	}
	
	public virtual void Update ()
	{
		// Negative time factors are clamped to 0, so the enemy never moves backward. A factor of 0
		// freezes movement and spin but not the texture scroll.
		float fTimeFactor 					= Mathf.Max(0, ((scriptEnemy)GetComponent(typeof(scriptEnemy))).timeFactor);
		Transform tPlayer 					= GameManager.getInstance().player;
		float dist 							= Vector3.Distance(transform.position, Vector3.zero);
		
		// Phase 1 starts only once the enemy is a unit inside the edge, so an enemy spawned
		// outside is not reflected while entering.
		if (phase == 0 && dist < worldRange - 1)
			phase 							= 1;
		
		if (phase == 1 && dist > worldRange)
		{
			// Reflecting about the radial direction turns an outward heading back inward, and the
			// extra step pushes the enemy back in. Speed then rises by 2, capped at maxSpeed + 2
			// (for example 3 becomes 5).
			directionV 						= Vector3.Reflect(directionV, transform.position.normalized);
			transform.Translate(movementSpeed * directionV * Time.deltaTime * fTimeFactor, Space.World);
			
			movementSpeed 					= Mathf.Min(movementSpeed + 2, maxSpeed + 2);
		}
		
		Vector3 move 						= movementSpeed * directionV * Time.deltaTime * fTimeFactor;
		transform.Translate(move, Space.World);
		
		// Speed falls by accSpeed per second, never below minSpeed. In phase 0 the speed is kept.
		if (phase == 1 && movementSpeed > minSpeed)
			movementSpeed 					= Mathf.Max(minSpeed, movementSpeed - accSpeed * Time.deltaTime);
		
		
		float fX 							= rotationSpeed * Time.deltaTime * fTimeFactor * Mathf.Cos(rotationDir);
		float fY 							= rotationSpeed * Time.deltaTime * fTimeFactor * Mathf.Sin(rotationDir);
		
		transform.Rotate(new Vector3(fX, 0f, fY));
		
		
		// Not scaled by the time factor. The Y offset scrolls at 0.314 times the X rate.
		animationTimer 						+= animationSpeed * Time.deltaTime;
		Vector2 offset 						= new Vector2 (animationTimer, animationTimer * 0.314f);
		GetComponent<Renderer> ().material.SetTextureOffset ("_Illum", offset);
	}
	
	public virtual object DamageLogic(object pfDamage)
	{
		return pfDamage;
	}
	
	public virtual void DieLogic()
	{
		// spawn debris or death effect
		if (splitPartType)
			Instantiate(splitPartType, transform.position, transform.rotation);

		Transform tPlayer 					= GameManager.getInstance().player;
		
		if (iSplitChildren > 0)
		{
			Transform tChild;
			Vector3 directionChildV;
			// Children are built from entry 10 of the enemy manager's type list.
			Transform tType 				= GameManager.getInstance().enemyManager.enemyTypes[10];
			float fSplitRadius;
			
			for (int i = 0; i < iSplitChildren; i++)
			{
				tChild 						= (Transform)Instantiate(tType, transform.position, Quaternion.identity);

				// Each child gets a random horizontal heading and starts maxScale/6 out along it.
				// For example, maxScale 1.6 gives about 0.27 units.
				directionChildV				= new Vector3(Random.Range(-1f, 1f), 0f, Random.Range(-1f, 1f)).normalized;
				
				((scriptMoveEnemy11)tChild.GetComponent(typeof(scriptMoveEnemy11))).directionV = directionChildV;
				
				fSplitRadius 				= ((scriptEnemy)GetComponent(typeof(scriptEnemy))).maxScale / 6f;
				tChild.transform.Translate (directionChildV * fSplitRadius);
				((scriptMoveEnemy11)tChild.GetComponent(typeof(scriptMoveEnemy11))).setSplit(0, 1.4f);
				((scriptMoveEnemy11)tChild.GetComponent(typeof(scriptMoveEnemy11))).maxSpeed = Mathf.Min(movementSpeed + Random.Range(6f, 10f), 16f);
				((scriptMoveEnemy11)tChild.GetComponent(typeof(scriptMoveEnemy11))).minSpeed = minSpeed;
				((scriptMoveEnemy11)tChild.GetComponent(typeof(scriptMoveEnemy11))).accSpeed = accSpeed;
				((scriptMoveEnemy11)tChild.GetComponent(typeof(scriptMoveEnemy11))).movementSpeed = ((scriptMoveEnemy11)tChild.GetComponent(typeof(scriptMoveEnemy11))).maxSpeed;
				tChild.transform.Rotate (Random.Range(0f, Mathf.PI), Random.Range(0f, Mathf.PI), Random.Range(0f, Mathf.PI));
				((scriptEnemy)tChild.GetComponent(typeof(scriptEnemy))).healthMax = ((scriptEnemy)GetComponent(typeof(scriptEnemy))).healthMax / iSplitChildren;
				((scriptEnemy)tChild.GetComponent(typeof(scriptEnemy))).isSpawning = false;
				GameManager.getInstance().enemyManager.Add(tChild);
			}
		}
		
		// shoot at the player
		
		Vector3 directionShotV;
		Transform tShot;
		// A splitting enemy fires 5 shots, any other enemy 1. Each shot is turned by a random
		// whole-degree yaw from -45 to 44 around the direction to the player.
		int iShotReps 						= iSplitChildren == 0 ? 1 : 5;
		
		for (int i = 0; i < iShotReps; i++)
		{
			directionShotV 					= (tPlayer.position - transform.position).normalized;
			directionShotV 					= Quaternion.Euler(0, Random.Range(-45, 45), 0) * directionShotV;
			
			tShot							= (Transform)Instantiate(shotType, transform.position, Quaternion.LookRotation(directionShotV, Vector3.forward));
			
			scriptEnemyShot2 scriptShot 	= (scriptEnemyShot2)tShot.GetComponent(typeof(scriptEnemyShot2));
			
			scriptShot.damage 				= 1;
			scriptShot.shotSpeed 			= Random.Range(5f, 10f);
		}
	}
}

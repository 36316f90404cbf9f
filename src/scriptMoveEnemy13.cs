/*
 * Chases the player and fires rings of shots. Each frame it turns its heading toward the player,
 * speeds up or slows depending on how well it is lined up, and moves and faces along that heading.
 * A ring of six shots fires whenever accumulated time passes a delay that grows with distance. On
 * death, DieLogic releases a ring of twelve.
 */
using UnityEngine;

[System.Serializable]
public class scriptMoveEnemy13 : MonoBehaviour
{
	public float rotSpeed		= 2;
	public float turnSpeed 		= 0.1f;
	public Vector3 directionV;
	public float worldRange 	= 24f;
	
	public float movementSpeed 	= 2;
	public float maxSpeed 		= 10;
	public float minSpeed 		= 3;
	public float accSpeed 		= 2;

	public Transform shotType;
	
	public float shotTimer;
	/// <summary>
	/// Recomputed from distance in every Update before it is compared, so this starting value never
	/// decides a shot.
	/// </summary>
	public float shotDelay = 3;
	
	/// <summary>
	/// Delay at one unit from the player; shotDelayMax is added for every further 24 units.
	/// </summary>
	public float shotDelayMin = 0.3f;
	public float shotDelayMax = 3f;
	
	public virtual void Start ()
	{
		Transform player 					= GameManager.getInstance().player;
		Vector3 target						= player.position;
		target.y 							= 0f;
		Vector3 targetV 					= (target - transform.position).normalized;
		
		directionV 							= targetV;
	}
	
	public virtual void Update ()
	{
		float fTimeFactor 					= Mathf.Max(0, ((scriptEnemy)GetComponent(typeof(scriptEnemy))).timeFactor);
		Transform player 					= GameManager.getInstance().player;
		Vector3 target						= player.position;
		target.y 							= 0f;
		Vector3 targetV 					= (target - transform.position).normalized;
		// The y component is cleared and the vector renormalized because the enemy itself may sit
		// above or below the plane.
		targetV.y 							= 0f;
		targetV.Normalize();

		float fAngle 						= Vector3.Angle(targetV, directionV);
		// RotateTowards reads this as radians; the heading turns no more than this in one frame.
		float fMaxTurn						= turnSpeed * Time.deltaTime;

		// It speeds up while the player is within 60 degrees of its heading and slows down
		// otherwise.
		if (fAngle < 60)
			movementSpeed					= Mathf.Clamp(movementSpeed + accSpeed * Time.deltaTime, minSpeed, maxSpeed);
		else
			movementSpeed					= Mathf.Clamp(movementSpeed - accSpeed * Time.deltaTime, minSpeed, maxSpeed);
		
		directionV							= Vector3.RotateTowards(directionV, targetV, fMaxTurn, 0).normalized;
		
		Vector3 move 						= movementSpeed * Time.deltaTime * directionV * fTimeFactor;
		transform.Translate(move, Space.World);
		transform.rotation 					= Quaternion.LookRotation(directionV, Vector3.up);
		
		// Closer than one unit, dist goes negative and the delay drops below shotDelayMin: at 0.5
		// units it is 0.3 - 0.0625, about 0.24 seconds.
		float dist 							= Vector3.Distance(player.position, transform.position) - 1f;
		// Delay grows with distance: at 25 units with the defaults it is 0.3 + 1 * 3 = 3.3
		// seconds.
		shotDelay 							= shotDelayMin + dist / 24f * shotDelayMax;
				
		shotTimer 							+= Time.deltaTime;
		
		
		if (shotTimer > shotDelay)
		{
			// Subtracting the delay rather than zeroing keeps the firing rhythm steady across
			// frames.
			shotTimer -= shotDelay;
			GetComponent<Animation>().Play();
			Transform shot;
			// A random starting angle below 60 degrees keeps successive rings from lining up.
			int iAngle							= Random.Range(0, 360 / 6);;

			for (int i = 0; i < 6; i++)
			{
				// Each ring is laid out around the unflattened line to the player, six shots 60
				// degrees apart, each spawned one unit out along its own direction.
				targetV							= (player.position - transform.position).normalized;
				targetV 						= Quaternion.Euler(0f, iAngle + 360f / 6f * i, 0f) * targetV;
				shot 							= (Transform)Instantiate(shotType, transform.position + targetV.normalized * 1f,
					Quaternion.LookRotation(targetV, Vector3.forward));
				((scriptEnemyShot2)shot.GetComponent(typeof(scriptEnemyShot2))).damage = 1;
				((scriptEnemyShot2)shot.GetComponent(typeof(scriptEnemyShot2))).shotSpeed = Random.Range(7f, 9f);
			}
		}
	}

	public virtual object DamageLogic(object pfDamage)
	{
		return pfDamage;
	}

	/// <summary>
	/// Turning and speed limits vary by up to 20 percent; acceleration and the shot delays by up to
	/// 10.
	/// </summary>
	public virtual void Variance()
	{
		turnSpeed 					*= Random.Range(0.8f, 1.2f);
		rotSpeed 					*= Random.Range(0.9f, 1.1f);
		maxSpeed 					*= Random.Range(0.8f, 1.2f);
		minSpeed 					*= Random.Range(0.8f, 1.2f);
		accSpeed 					*= Random.Range(0.9f, 1.1f);
		shotDelayMin				*= Random.Range(0.9f, 1.1f);
		shotDelayMax				*= Random.Range(0.9f, 1.1f);
	}

	/// <summary>
	/// The death ring is also measured from the line to the player, with a start offset drawn below
	/// 45 degrees.
	/// </summary>
	public virtual void DieLogic()
	{
		// spawn debris or death effect
		Vector3 directionShotV;
		Transform tShot 				= null;
		Transform player 				= GameManager.getInstance().player;
		int iAngle						= Random.Range(0, 45);

		// On death twelve shots go out 30 degrees apart, a full ring that starts at a random
		// offset.
		for (int i = 0; i < 12; i++)
		{
			directionShotV 				= (player.position - transform.position).normalized;
			directionShotV 				= Quaternion.Euler(0, iAngle + 30 * i, 0) * directionShotV;
			tShot 						= (Transform)Instantiate(shotType, transform.position, Quaternion.LookRotation(directionShotV, Vector3.forward));
			
			scriptEnemyShot2 scriptShot = (scriptEnemyShot2)tShot.GetComponent(typeof(scriptEnemyShot2));
			
			scriptShot.damage 			= 1;
			scriptShot.shotSpeed 		= Random.Range(8f, 9f);
		}
	}
}

/*
 * Moves an enemy whose facing stays locked on the player while its travel heading trails behind,
 * so it drifts in wide arcs around the arena. Each Update turns the facing vector turnV toward the
 * player, then turns the movement vector directionV toward turnV, moves along it and bounces off
 * the arena edge once inside. Shots fire once the delay has passed if the player was within 60
 * degrees of the facing. Variance scales the tuning values by random factors.
 */
using UnityEngine;

[System.Serializable]
public class scriptMoveEnemy2 : MonoBehaviour
{	
		
	public float rotSpeed = 2;
	public float turnSpeed = 0.1f;
	/// <summary>
	/// Travel heading; it only ever turns toward turnV, never straight at the player.
	/// </summary>
	public Vector3 directionV;
	/// <summary>
	/// Facing heading, which also sets the transform's rotation each frame.
	/// </summary>
	public Vector3 turnV;
	public float worldRange = 24;
	public int phase;

	public float movementSpeed = 2;
	public float maxSpeed = 10;
	public float minSpeed = 3;
	public float accSpeed = 2;
	
	public Transform shotType;
	public float shotTimer;
	public float shotDelay = 2;

	public virtual void Start ()
	{
		Transform player = GameManager.getInstance().player;
		Vector3 playerPosition = player.position;
		playerPosition.y = 0;
		Vector3 toPlayer = (playerPosition-transform.position).normalized;
		directionV = toPlayer;
		turnV = new Vector3(toPlayer.x, toPlayer.y, toPlayer.z);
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
		
		
		// Angle is measured before this frame's turn and gates firing below.
		float angle = Vector3.Angle(toPlayer,turnV);
		
		// Both turns use unscaled time, so facing and heading keep turning when timeFactor is
		// zero; only the translation stops.
		float maxDelta = rotSpeed*Time.deltaTime;
		turnV = Vector3.RotateTowards(turnV,toPlayer,maxDelta,0).normalized;

		transform.rotation = Quaternion.LookRotation(turnV,Vector3.up);
		
		// With the default turnSpeed of 0.1 radians per second, directionV needs about 15.7 s to
		// swing 90 degrees, while turnV at rotSpeed 2 gets there in under a second.
		maxDelta = turnSpeed*Time.deltaTime;
		directionV = Vector3.RotateTowards(directionV,turnV,maxDelta,0).normalized;
		
		Vector3 step = movementSpeed*Time.deltaTime*directionV*timeFactor;
		transform.Translate(step,Space.World);
			
		Debug.DrawRay(transform.position,directionV * 10, Color.green);

		float centreDistance = Vector3.Distance(transform.position,Vector3.zero);

		// Phase 1 begins only once inside worldRange-1, so an enemy spawning outside can enter
		// before the boundary bounce applies.
		if (phase == 0 && centreDistance < worldRange-1){
			phase = 1;
		}
		
		if (phase == 1 && centreDistance > worldRange){
			// Outside the arena the direction is reflected about the outward normal, then one
			// extra step is moved to get back inside.
			directionV = Vector3.Reflect(directionV, transform.position.normalized);
			transform.Translate(movementSpeed*directionV*Time.deltaTime*timeFactor,Space.World);
		}
		
		// The shot timer uses unscaled time, unlike movement.
		shotTimer += Time.deltaTime;
		if(angle < 60 && shotTimer > shotDelay){
			shotTimer = 0;
			Transform shot = null;
			toPlayer = (player.transform.position - transform.position).normalized;
			shot = Instantiate(shotType,transform.position,Quaternion.LookRotation(toPlayer,Vector3.forward)) as Transform;
			(shot.GetComponent("scriptEnemyShot1") as scriptEnemyShot1).damage = 1;
			(shot.GetComponent("scriptEnemyShot1") as scriptEnemyShot1).shotSpeed = maxSpeed + 2;

		}
	}

	public virtual void Variance ()
	{
		turnSpeed = turnSpeed*Random.Range(0.9f,1.1f);
		rotSpeed = rotSpeed*Random.Range(0.9f,1.1f);
		maxSpeed = maxSpeed*Random.Range(0.9f,1.1f);
		minSpeed = minSpeed*Random.Range(0.9f,1.1f);
		accSpeed = accSpeed*Random.Range(0.9f,1.1f);	

		GetComponent<AudioSource>().pitch *= Random.Range(0.7f,1.5f);
	}

	/// <summary>
	/// Damage passes through unchanged; this enemy has no retreat or split reaction.
	/// </summary>
	public virtual object DamageLogic (object pfDamage)
	{
			return pfDamage;

	}
	
	public virtual void DieLogic ()
	{

	}

	public virtual void Main ()
	{

	}

}

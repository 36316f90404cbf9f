using UnityEngine;

[System.Serializable]
public class scriptMoveEnemy2 : MonoBehaviour
{	
		
	public float rotSpeed = 2;
	public float turnSpeed = 0.1f;
	public Vector3 directionV;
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
		Transform p = GameManager.getInstance().player;
		Vector3 kp1 = p.position;
		kp1.y = 0;
		Vector3 kvx = (kp1-transform.position).normalized;
		directionV = kvx;
		turnV = new Vector3(kvx.x, kvx.y, kvx.z);
	}

	public virtual void Update ()
	{
		float t = Mathf.Max(0,(float)GetComponent<scriptEnemy>().timeFactor);
				
		Transform p = GameManager.getInstance().player;
		Vector3 kp1 = p.position;
		kp1.y = 0;
		Vector3 kdp = (kp1-transform.position).normalized;
		kdp.y = 0;
		kdp.Normalize();
		
		
		// Angle is measured before this frame's turn and gates firing below.
		float k2 = Vector3.Angle(kdp,turnV);
		
		float tfactor = rotSpeed*Time.deltaTime;
		turnV = Vector3.RotateTowards(turnV,kdp,tfactor,0).normalized;

		transform.rotation = Quaternion.LookRotation(turnV,Vector3.up);
		
		tfactor = turnSpeed*Time.deltaTime;
		directionV = Vector3.RotateTowards(directionV,turnV,tfactor,0).normalized;
		
		Vector3 kff = movementSpeed*Time.deltaTime*directionV*t;
		transform.Translate(kff,Space.World);
			
		Debug.DrawRay(transform.position,directionV * 10, Color.green);

		float kdistance = Vector3.Distance(transform.position,Vector3.zero);

		// Phase 1 begins only once inside worldRange-1, so an enemy spawning outside can enter
		// before the boundary bounce applies.
		if (phase == 0 && kdistance < worldRange-1){
			phase = 1;
		}
		
		if (phase == 1 && kdistance > worldRange){
			// Outside the arena the direction is reflected about the outward normal, then one
			// extra step is moved to get back inside.
			directionV = Vector3.Reflect(directionV, transform.position.normalized);
			transform.Translate(movementSpeed*directionV*Time.deltaTime*t,Space.World);
		}
		
		// The shot timer uses unscaled time, unlike movement.
		shotTimer += Time.deltaTime;
		if(k2 < 60 && shotTimer > shotDelay){
			shotTimer = 0;
			Transform n = null;
			kdp = (p.transform.position - transform.position).normalized;
			n = Instantiate(shotType,transform.position,Quaternion.LookRotation(kdp,Vector3.forward)) as Transform;
			(n.GetComponent("scriptEnemyShot1") as scriptEnemyShot1).damage = 1;
			(n.GetComponent("scriptEnemyShot1") as scriptEnemyShot1).shotSpeed = maxSpeed + 2;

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

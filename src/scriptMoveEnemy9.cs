/*
 * Controls an enemy that turns to face the player, charges, and burns the player at close range. A
 * three-state phase field drives it. In phase 0 it coasts and slows; phase 1 starts once it faces
 * within minAngle, and it steers toward the player and speeds up. Phase 2 starts inside
 * minDistance and turns on both flames and the audio, falling back to 0 once the player moves
 * away. Facing (turnV) and travel heading (directionV) are separate vectors, so it can slide one
 * way while aiming another.
 */
using UnityEngine;

[System.Serializable]
public class scriptMoveEnemy9 : MonoBehaviour
{
	public float rotSpeed;
	public float turnSpeed;
	
	public Vector3 directionV;
	/// <summary>
	/// Facing vector, turned at rotSpeed. directionV is the travel heading, turned at turnSpeed
	/// only in phases 1 and 2.
	/// </summary>
	public Vector3 turnV;
	
	public float worldRange;
	
	public int phase;
	
	public GameObject[] flames;
	
	public float movementSpeed;
	
	public float maxSpeed;
	public float minSpeed;
	public float accSpeed;
	
	private float followAngle;
	private float minAngle;
	private float minDistance;
	
	private float damageRange;
	private float damageAngle;
	
	public scriptMoveEnemy9()
	{
		rotSpeed = 2;
		turnSpeed = 0.1f;
		worldRange = 24;
		movementSpeed = 2;
		maxSpeed = 10f;
		minSpeed = 3;
		accSpeed = 2;
		
		followAngle = 90;
		minAngle = 40;
		minDistance = 7;
		
		damageRange = 4;
		damageAngle = 26;
	}
	
	public void Start()
	{
		Transform player = GameManager.getInstance().player;
		Vector3 playerPos = player.position;
		playerPos.y = 0;
		Vector3 dirV = (playerPos - transform.position).normalized;
		directionV = dirV;
		
		turnV = new Vector3(dirV.x, dirV.y, dirV.z);
	}
	
	public void Update()
	{
		float timeFactor = Mathf.Max(0, GetComponent<scriptEnemy>().timeFactor);
		
		Transform player = GameManager.getInstance().player;
		Transform target = player;
		Vector3 targetDirV = (target.position - new Vector3(0, 0, 0) - transform.position).normalized;
	
		// The angle is measured from the facing turnV, not the travel heading.
		float angleDiff = Vector3.Angle(targetDirV, turnV);
		float targetDistance = Vector3.Distance(target.position, transform.position);
	
		float turnSpeed = this.turnSpeed * Time.deltaTime;
		float rotSpeed = this.rotSpeed * Time.deltaTime;
		
		// angle change logic
		if(phase == 0 && angleDiff < minAngle)
			phase = 1;
		if(phase == 1 && targetDistance < minDistance)
			phase = 2;
			
		// At exactly minDistance it stays in phase 2.
		if(phase == 2 && targetDistance > minDistance)
			phase = 0;
			
	
		if(phase == 0)
		{
			// Braking uses twice accSpeed, but the minSpeed clamp means it never stops; it keeps
			// coasting on its last heading.
			movementSpeed = Mathf.Clamp(movementSpeed - accSpeed * 2 * Time.deltaTime, minSpeed, maxSpeed);
			(flames[0].GetComponent(typeof(ParticleSystem)) as ParticleSystem).enableEmission = false;
			(flames[1].GetComponent(typeof(ParticleSystem)) as ParticleSystem).enableEmission = false;
			(GetComponent(typeof(AudioSource)) as AudioSource).Stop();
		}
		else if(phase == 1)
		{
			movementSpeed = Mathf.Clamp(movementSpeed + accSpeed * Time.deltaTime, minSpeed, maxSpeed);
			directionV = Vector3.RotateTowards(directionV, targetDirV, turnSpeed, 0).normalized;
			(flames[0].GetComponent(typeof(ParticleSystem)) as ParticleSystem).enableEmission = false;
			(flames[1].GetComponent(typeof(ParticleSystem)) as ParticleSystem).enableEmission = false;
			(GetComponent(typeof(AudioSource)) as AudioSource).Stop();
		}
		else if(phase == 2)
		{
			movementSpeed = Mathf.Clamp(movementSpeed + accSpeed * Time.deltaTime, minSpeed, maxSpeed);
			// Charging cuts steering to 15% and facing turn to 40%, so a rotSpeed of 2 rad/s
			// becomes 0.8.
			turnSpeed *= 0.15f;
			rotSpeed *= 0.4f;
			directionV = Vector3.RotateTowards(directionV, targetDirV, turnSpeed, 0).normalized;
			
			(flames[0].GetComponent(typeof(ParticleSystem)) as ParticleSystem).enableEmission = true;
			(flames[1].GetComponent(typeof(ParticleSystem)) as ParticleSystem).enableEmission = true;
			// The sound only starts if it is not already playing, so it is not restarted every
			// frame.
			if(!(GetComponent(typeof(AudioSource)) as AudioSource).isPlaying)
				(GetComponent(typeof(AudioSource)) as AudioSource).Play();
		}
		
		Vector3 movement = movementSpeed * Time.deltaTime * directionV * timeFactor;
		
		Debug.DrawRay(transform.position, directionV * 10, Color.green);
		transform.Translate(movement, Space.World);
		
		// Rotation uses turnV from before this frame's update.
		transform.rotation = Quaternion.LookRotation (turnV, Vector3.up); // look towards to our target normal
		
		// targetDirV is not flattened, so the facing also tilts toward the player's height.
		turnV = Vector3.RotateTowards(turnV, targetDirV, rotSpeed, 0).normalized;
		
		// range attack
		if(targetDistance < damageRange && angleDiff < damageAngle)
			player.GetComponent<scriptPlayer>().TakeDamage(5 * Time.deltaTime);
	}
	
	public void Variance()
	{
		turnSpeed *= Random.Range(0.8f, 1.2f);
		rotSpeed *= Random.Range(0.8f, 1.2f);
		maxSpeed *= Random.Range(0.9f, 1.1f);
		minSpeed *= Random.Range(0.9f, 1.1f);
		accSpeed *= Random.Range(0.9f, 1.1f);
	}
	
	public object DamageLogic(object pfDamage) {
		return (pfDamage);
	}
	
	public void DieLogic() {
	}
}

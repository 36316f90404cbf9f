/*
 * Moves an enemy that circles the player on the ground plane while firing shots and dropping mines
 * on timers. Each Update aims at a point offset sideways from the player, turns directionV toward
 * it at turnSpeed, and moves at a constant movementSpeed scaled by timeFactor. shotTimer and
 * mineTimer count frame time, and when either passes its delay it resets and spawns a shot or a
 * mine. Mines are registered with the enemy manager. Variance randomises tuning and may reverse
 * the circling side, and DieLogic leaves one last mine.
 */
using UnityEngine;

[System.Serializable]
public class scriptMoveEnemy8 : MonoBehaviour
{

	// move towards player after facing and maintain distance, shoot
	public float rotSpeed;
	public float turnSpeed;
	
	public Vector3 directionV;
	public Vector3 turnV;
	
	public float worldRange;
	
	public int phase;
	
	public float movementSpeed;
	
	public float maxSpeed;
	public float minSpeed;
	public float accSpeed;
	 
	
	public GameObject indicator;
	
	public Transform shotType;
	public Transform mineType;
	
	public float shotTimer;
	public float mineTimer;
	public float mineDelay;
	public float shotDelay;
	
	public float proximityNear;
	public float proximityMine;
	
	/// <summary>
	/// Either 1 or -1, it picks which side of the player the enemy aims for and so the circling
	/// direction.
	/// </summary>
	private int turnDirection;
	private float t;
	
	public scriptMoveEnemy8()
	{
		rotSpeed = 2;
		turnSpeed = 0.1f;
		worldRange = 24;
		movementSpeed = 2;
		maxSpeed = 10f;
		minSpeed = 3;
		accSpeed = 2;
		
		mineDelay = 3;
		shotDelay = 2;
		
		proximityNear = 6;
		proximityMine = 8;
		
		turnDirection = 1;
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
		
		Transform t = GameManager.getInstance().player;
		Vector3 p = t.position;
		p.y = 0;
		Vector3 pVector = (p - transform.position).normalized;
		
		pVector.y = 0;
		
		// offset to get that circling effect
		
		Vector3 targetP = p - (p - transform.position).normalized * proximityNear;
		// Example: with the player at the origin, the enemy at (0,0,-20) and proximityNear 6, the
		// first term gives (0,0,-6) and the sideways term adds (6,0,0). The target is (6,0,-6),
		// beside the player rather than on it.
		targetP += Quaternion.Euler(0, 90 *  turnDirection, 0) * (p - transform.position).normalized * proximityNear;
		
		Vector3 targetDirV = (targetP - transform.position).normalized;
		targetDirV.y = 0;
		targetDirV.Normalize();

		// Rotation is taken from the heading before this frame's turn, so the model lags one frame
		// behind directionV.
		transform.rotation = Quaternion.LookRotation (directionV, Vector3.up); // look towards to our target normal
		
		float deltaV = turnSpeed * Time.deltaTime;
		
		// There is no acceleration here; speed stays at movementSpeed.
		directionV = Vector3.RotateTowards(directionV, targetDirV, deltaV, 0).normalized;
		Vector3 movement = movementSpeed * Time.deltaTime * directionV * timeFactor;

		transform.Translate(movement, Space.World);
		
		Debug.DrawRay(transform.position, directionV * (p - transform.position).magnitude, Color.green);
		
		// shooting logic
		float pDist = Vector3.Distance(p, transform.position);
		// Timers advance by Time.deltaTime, not timeFactor, so firing keeps its rate whatever
		// timeFactor is.
		shotTimer += Time.deltaTime;
		
		mineTimer += Time.deltaTime;
		
		// spawners
		Transform shot = null;
		
		if(shotTimer > shotDelay)
		{
			shotTimer = 0;
			// Shots aim at the player's full position, including height.
			targetDirV = (t.transform.position - transform.position).normalized;
			shot = (Transform)Instantiate(shotType, transform.position, Quaternion.LookRotation(targetDirV, Vector3.forward));
			shot.GetComponent<scriptEnemyShot1>().damage = 1;
			// Integer Random.Range excludes 8, so the speed is 6 or 7.
			shot.GetComponent<scriptEnemyShot1>().shotSpeed = Random.Range(6, 8);
		}
		
		if(mineTimer > mineDelay)
		{
			mineTimer = 0;
			targetDirV = (t.transform.position - transform.position).normalized;
			shot = (Transform)Instantiate(mineType, transform.position, Quaternion.identity);
			// The mine skips its spawning state, starts at its full 0.6 scale, then joins the
			// enemy manager like any other enemy.
			shot.GetComponent<scriptEnemy>().isSpawning = false;
			shot.GetComponent<scriptEnemy>().maxScale = 0.6f;
			shot.GetComponent<scriptEnemy>().scale = shot.GetComponent<scriptEnemy>().maxScale;
			GameManager.getInstance().enemyManager.Add(shot);
		}
	}
	
	public void Variance()
	{
		turnSpeed *= Random.Range(0.6f, 1.4f);
		rotSpeed *= Random.Range(0.9f, 1.4f);
		maxSpeed *= Random.Range(0.8f, 1.2f);
		minSpeed *= Random.Range(0.8f, 1.2f);
		accSpeed *= Random.Range(0.8f, 1.2f);
		
		proximityNear *= Random.Range(0.6f, 1.6f);
		// movementSpeed is scaled too, because nothing else changes it: the default 2 becomes 1.2
		// to 3.2.
		movementSpeed *= Random.Range(0.6f, 1.6f);
		
		// Random.Range(0, 2) yields 0 or 1, so half of calls set turnDirection to -1; no call sets
		// it back to 1.
		if(Random.Range(0, 2) > 0)
			turnDirection = -1;
	}
	
	public object DamageLogic(object pfDamage) {
		return (pfDamage);
	}
	
	public void DieLogic() {
		Transform river = null;
		Transform t = GameManager.getInstance().player;
		Vector3 targetDirV = (t.transform.position - transform.position).normalized;
		
		// Dying leaves one final mine, set up the same way as the timed ones.
		river = (Transform)Instantiate(mineType, transform.position, Quaternion.identity);
		river.GetComponent<scriptEnemy>().isSpawning = false;
		river.GetComponent<scriptEnemy>().maxScale = 0.6f;
		river.GetComponent<scriptEnemy>().scale = river.GetComponent<scriptEnemy>().maxScale;
		
		GameManager.getInstance().enemyManager.Add(river);
	}
}

/*
 * Drives an enemy that homes on the player across the ground plane while spinning, and that drifts
 * back to the plane if it starts above or below it. Start aims the heading at the player and
 * records the sign of the starting height in phase. Update then steers directionV a little each
 * frame and speeds up or slows down depending on how far off the heading is. It also shows a
 * ground indicator and line while the enemy is off the plane, and shrinks it when below. DieLogic
 * spawns a central explosion plus a ring of eight, and Variance randomly scales the tuning values.
 */
using UnityEngine;

[System.Serializable]
public class scriptMoveEnemy7 : MonoBehaviour
{
	public float rotSpeed;
	public float turnSpeed;
	
	public Vector3 directionV;
	
	public float worldRange;
	
	public float movementSpeed;
	
	public float maxSpeed;
	public float minSpeed;
	public float accSpeed;
	
	public float vertSpeed;
	
	public Transform explosion;
	
	public GameObject indicator;
	
	/// <summary>
	/// Holds -1, 0 or 1 from the sign of the starting height. Multiplying Vector3.down by it moves
	/// a raised enemy down and a sunken one up, and 0 means no vertical drift.
	/// </summary>
	public int phase;
	
	public scriptMoveEnemy7()
	{
		rotSpeed = 2;
		turnSpeed = 0.1f;
		worldRange = 24;
		movementSpeed = 2;
		maxSpeed = 10f;
		minSpeed = 3;
		accSpeed = 2;
		vertSpeed = 1;
	}
	
	public void Start()
	{
		Transform player = GameManager.getInstance().player;
		Vector3 playerPos = player.position;
		playerPos.y = 0;
		Vector3 dirV = (playerPos - transform.position).normalized;
		directionV = dirV;
		
		if(transform.position.y < 0)
		{
			phase = -1;
		}
		else if(transform.position.y > 0)
		{
			phase = 1;
		}
		else
		{
			phase = 0;
		}
		
		rotSpeed = Random.Range(20, 40);
		// Random.Range with int arguments excludes the upper bound, so the factor is -1 or 0: a
		// rotSpeed of 30 becomes -30 (reversed spin) or stays 30. This overwrites any rotSpeed set
		// earlier, including one scaled by Variance.
		rotSpeed += rotSpeed * Random.Range(-1, 1) * 2;
	}
	
	public void Update()
	{
		// timeFactor comes from the sibling scriptEnemy component and is clamped at zero, so a
		// negative value cannot push the enemy backwards.
		float timeFactor = Mathf.Max(0, GetComponent<scriptEnemy>().timeFactor);
		
		Transform player = GameManager.getInstance().player;
		Vector3 targetDirV = (player.position - Vector3.zero - transform.position).normalized;
		targetDirV.y = 0;
		targetDirV.Normalize();
		
		float angleDiff = Vector3.Angle(targetDirV, directionV);
		
		float turnSpeed = this.turnSpeed * Time.deltaTime;
		
		// Within 80 degrees of the player it accelerates by accSpeed per second, otherwise it
		// brakes. Both cases are clamped to [minSpeed, maxSpeed], so with the defaults speed stays
		// between 3 and 10.
		if(angleDiff < 80)
		{
			movementSpeed = Mathf.Clamp(movementSpeed + accSpeed * Time.deltaTime, minSpeed, maxSpeed);
		}
		else
		{
			movementSpeed = Mathf.Clamp(movementSpeed - accSpeed * Time.deltaTime, minSpeed, maxSpeed);
		}
		
		// RotateTowards takes radians, so the default turnSpeed of 0.1 turns the heading about 5.7
		// degrees per second.
		directionV = Vector3.RotateTowards(directionV, targetDirV, turnSpeed * 1, 0).normalized;
		Vector3 movement = movementSpeed * Time.deltaTime * directionV * timeFactor;
		
		float targetScale = 1;

		// Anything within 0.1 of the plane counts as landed and is snapped to y = 0 in the else
		// branch.
		if(Mathf.Abs(transform.position.y) > 0.1f)
		{

			Vector3 movementY = Vector3.down * Time.deltaTime * timeFactor * movementSpeed / 2;
			// Vertical drift uses vertSpeed and phase and does not scale with timeFactor.
			movementY = Vector3.down * Time.deltaTime * vertSpeed * phase;
			transform.Translate(movementY, Space.World);
			
			indicator.GetComponent<Renderer>().enabled = true;
			
			// The indicator is kept flat on y = 0 directly under the enemy.
			Vector3 positionTemp = indicator.transform.position;
			positionTemp.y = 0;
			indicator.transform.position = positionTemp;
			
			// Horizontal movement shrinks far from the plane: at height 8 the step is divided by
			// 5. The divisor only exceeds 1 past height 4, so there is no jump at the threshold.
			if(Mathf.Abs(transform.position.y) > 4)
			{
				movement /= Mathf.Abs(transform.position.y) - 3;
			}
			
			// Alpha fades linearly with height: 0.5 at height 10 and 0 from 20 upward.
			float indicatorTransparency = Mathf.Max(0, 1 - Mathf.Abs(transform.position.y) / 20);
			indicator.GetComponent<Renderer>().material.color = new Color(1, 1, 1, indicatorTransparency);
			
			LineRenderer lr = indicator.GetComponent(typeof(LineRenderer)) as LineRenderer;
			// The line's second point is in the indicator's local space, so the height is divided
			// by its y scale to reach the enemy.
			lr.SetPosition(1, new Vector3(0, transform.position.y / indicator.transform.localScale.y, 0));
			
			if(phase == -1)
			{
				// Only sunken enemies shrink: at y = -10 the scale is 0.6, and near the plane 1.1
				// minus a small value is capped at 1.
				targetScale = Mathf.Min(Mathf.Max(0, 1.1f - Mathf.Abs(transform.position.y) / 20), 1);
				transform.localScale = new Vector3(targetScale, targetScale, targetScale);
			}
		}
		else
		{
			Vector3 positionTemp2 = transform.position;
			positionTemp2.y = 0;
			transform.position = positionTemp2;

			indicator.GetComponent<Renderer>().enabled = false;
			transform.localScale = new Vector3(1, 1, 1);
		}
		
		transform.Translate(movement, Space.World);	
		
		float rotSpeed = this.rotSpeed * Time.deltaTime;
		// Spin is about the local y axis and is independent of the movement heading.
		transform.Rotate(new Vector3(0, rotSpeed, 0));
	}
	
	public object DamageLogic(object pfDamage) {
		return (pfDamage);
	}
	
	public void DieLogic() {
		Transform burn = null;
		// Central explosion: 3 damage, radius 1.4, particles restarted with no delay.
		burn = (Transform)Instantiate(explosion, transform.position, transform.rotation);
		burn.GetComponent<scriptEnemyBurn>().damage = 3;
		burn.GetComponent<ParticleSystem>().startDelay = 0;
		burn.GetComponent<ParticleSystem>().Stop();
		burn.GetComponent<ParticleSystem>().Play();
		burn.GetComponent<ParticleSystem>().startSpeed = 5;
		burn.GetComponent<ParticleSystem>().emissionRate = 50;
		burn.GetComponent<SphereCollider>().radius = 1.4f;
		
		// The enemy's own clip plays as a one-shot at its position.
		AudioSource.PlayClipAtPoint(GetComponent<AudioSource>().clip, transform.position);
		
		// burst
		for(int i = 0; i < 8; i++)
		{
			// A 90 degree rotation about z leaves Vector3.forward unchanged, so the offsets form a
			// horizontal ring of radius 3 in 45 degree steps.
			burn = (Transform)Instantiate(explosion, transform.position + Quaternion.Euler(0, i*360/8, 90) * Vector3.forward * 3, transform.rotation);
			// Ring copies are silenced and start 0.1 seconds after the centre one.
			burn.GetComponent<AudioSource>().Stop();
			burn.GetComponent<AudioSource>().enabled = false;
			burn.GetComponent<scriptEnemyBurn>().damage = 3;
			burn.GetComponent<ParticleSystem>().startDelay = 0.1f;
			burn.GetComponent<ParticleSystem>().Stop();
			burn.GetComponent<ParticleSystem>().Play();
			burn.GetComponent<ParticleSystem>().startSpeed = 5;
			burn.GetComponent<ParticleSystem>().emissionRate = 50;
			burn.GetComponent<SphereCollider>().radius = 1.4f;
		}
	}
	
	public void Variance()
	{
		// Each call compounds on the previous values; for example, turnSpeed 0.1 becomes between
		// 0.06 and 0.14.
		turnSpeed *= Random.Range(0.6f, 1.4f);
		rotSpeed *= Random.Range(0.9f, 1.4f);
		maxSpeed *= Random.Range(0.8f, 1.2f);
		minSpeed *= Random.Range(0.8f, 1.2f);
		accSpeed *= Random.Range(0.8f, 1.2f);
		
		vertSpeed *= Random.Range(0.8f, 1.2f);
	}
}

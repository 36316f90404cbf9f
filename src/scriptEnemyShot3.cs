/*
 * Fires a spinning shot that homes on the player. Start aims it at the player's position with y
 * set to 0. Each Update turns its heading a little further toward the player's current position
 * and moves it in world space, so the spin around its local Z axis does not bend the path. Speed
 * uses the same time-shield factor as the other shots, and hitting the Player applies Slime(0.2)
 * before the damage.
 */
using UnityEngine;

[System.Serializable]
public class scriptEnemyShot3 : MonoBehaviour {

	public float shotSpeed = 20f;
	public float rotSpeed = 2f;
	public float maxRange = 30f;
	public Transform hitpart;
	public float damage = 1;
	public float timeFactor = 1;
	public Vector3 directionV;
	public float turnSpeed = 0.1f;
	
	
	// Use this for initialization
	public virtual void  Start (){
	this.transform.Rotate(new  Vector3(0f ,0f , Random.Range( 0,360)));
	
	Transform target = GameManager.getInstance().player;
	Vector3 targetV = target.position;
	targetV.y = 0;
	Vector3 targetDir = (targetV-this.transform.position).normalized;
	directionV = targetDir;
	}
	
	// Update is called once per frame
	public virtual void  Update (){
	Transform player = GameManager.getInstance().player;
	float dist = 0;
	float playerTimeFactor = 1;
	if (player.GetComponent<scriptPlayer>().hasTimeShield){
		dist = Vector3.Distance(player.position, this.transform.position);
		playerTimeFactor = player.GetComponent<scriptPlayer>().getTimeFactor(dist);
		if(playerTimeFactor != 1) timeFactor = playerTimeFactor;
		else timeFactor = Mathf.Min(1,timeFactor + Time.deltaTime * 1f);
		}else timeFactor = Mathf.Min(1,timeFactor + Time.deltaTime * 1f);
		
	float timeFactorFix = Mathf.Max(0, timeFactor);
		
		Transform target = GameManager.getInstance().player;
		Vector3 targetV = target.position;
		targetV.y = 0;
		Vector3 targetDir = (targetV-this.transform.position).normalized;
		float maxDegreesDelta = turnSpeed * Time.deltaTime;
		// RotateTowards limits the turn in radians: with turnSpeed 0.1 the heading turns at most
		// 0.1 rad (about 5.7°) per second of real time, since timeFactor does not scale the turn.
		directionV = Vector3.RotateTowards(directionV, targetDir, maxDegreesDelta, 0).normalized;
		Vector3 shotSpeedMove = shotSpeed * Time.deltaTime * directionV * timeFactorFix;
		
		
		this.transform.Translate(shotSpeedMove, Space.World);

		// Range is measured from the world origin, not from where the shot was fired.
		if (Vector3.Distance(this.transform.position, Vector3.zero) > maxRange) Destroy(this.gameObject);
		
		//shoot rotation
		this.transform.Rotate(new  Vector3(0f ,0f , rotSpeed * Time.deltaTime));
		
		
		
		}
	
	
	public virtual void setInitSpeed ( float speed  ){
		shotSpeed = shotSpeed + Mathf.Abs(speed);
		}
	
	
	
	public virtual void  OnTriggerEnter ( Collider other  ){
		
		if (other.gameObject.tag == "Player") {
		if (hitpart){
			 var lookHitRotationY= Quaternion.Euler (0, this.transform.rotation.eulerAngles[1]+90, 0);
			Instantiate(hitpart, this.transform.position, lookHitRotationY);
			}
			
			other.GetComponent<scriptPlayer>().Slime(0.2f);
			other.GetComponent<scriptPlayer>().TakeDamage(damage);
			Destroy(this.gameObject);
			}
		
		}
	
	public virtual void  Die (){
	Destroy(this.gameObject);
	}

	}

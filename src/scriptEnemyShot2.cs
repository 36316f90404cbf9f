/*
 * Moves a spinning shot along its local Z axis, slowed near a time-shielded player, and gives it a
 * limited life. Inside the player's hyperDefenseValue radius the time factor is distance/20,
 * capped at 1; elsewhere it recovers toward 1. After shotLife seconds of scaled time the shot
 * shrinks and is destroyed one second later. On touching the Player it freezes them for 0.4, deals
 * damage and disappears.
 */
using UnityEngine;

[System.Serializable]
public class scriptEnemyShot2 : MonoBehaviour {

	public float shotSpeed = 20f;
	public float rotSpeed = 2f;
	public float maxRange = 30f;
	public Transform hitpart;
	public float damage = 1;
	public float timeFactor = 1;
	public float shotTimer = 0;
	public float shotLife = 5;
	
	
	// Use this for initialization
	public virtual void  Start (){
	this.transform.Rotate(new  Vector3(0f ,0f , Random.Range( 0,360)));
	}
	
	// Update is called once per frame
	public virtual void  Update (){
	Transform player = GameManager.getInstance().player;
	float dist = 0;
	if (player.GetComponent<scriptPlayer>().hasTimeShield){
		dist = Vector3.Distance(player.position, this.transform.position);
		// At 10 units away the factor is 0.5; at 20 or more it is 1.
		if (dist < player.GetComponent<scriptPlayer>().hyperDefenseValue ) timeFactor = Mathf.Min(1,dist/20);else timeFactor = Mathf.Min(1,timeFactor + Time.deltaTime * 1f);
		}else timeFactor = Mathf.Min(1,timeFactor + Time.deltaTime * 1f);
	float timeFactorFix = Mathf.Max(0, timeFactor);
		
		float shotSpeedMove = shotSpeed * Time.deltaTime * timeFactorFix;
		
		this.transform.Translate(0f, 0f, shotSpeedMove);

		if (Vector3.Distance(this.transform.position, Vector3.zero) > maxRange) Destroy(this.gameObject);
		
		//shoot rotation
		this.transform.Rotate(new  Vector3(0f ,0f , rotSpeed * Time.deltaTime));
		
		//time
		if (shotTimer < shotLife) shotTimer += Time.deltaTime * timeFactor;
		else {
			float scale = this.transform.localScale.x-Time.deltaTime;
			this.transform.localScale = new Vector3(scale,scale,1);
			// Setting the timer to 20 marks the end of life, so Die is scheduled only once while
			// the shrinking goes on every frame.
			if (shotTimer != 20) {
			shotTimer = 20;
			Invoke("Die", 1);
			}
			}
		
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
			
			other.GetComponent<scriptPlayer>().Freeze(0.4f);
			other.GetComponent<scriptPlayer>().TakeDamage(damage);
			Destroy(this.gameObject);
			}
		
		}
	
	public virtual void  Die (){
	Destroy(this.gameObject);
	}

	}

/*
 * Drives a drill shot that starts at shotSpeed, loses 0.5 speed per second of scaled time, curves
 * by drift degrees per second around its local Y axis and spins 720° per second around local Z.
 * When its speed reaches zero it bursts into the hitpart effect and is destroyed. It also vanishes
 * beyond maxRange from the origin, or on touching the Player, who takes damage.
 */
using UnityEngine;

[System.Serializable]
public class scriptEnemyShotDrill : MonoBehaviour {

	public float shotSpeed = 20f;
	
	public float maxRange = 30f;
	public Transform hitpart;
	public float damage = 1;
	public float timeFactor = 1;
	public float drift;
	
	// Use this for initialization
	public virtual void  Start (){}
	
	// Update is called once per frame
	public virtual void  Update (){
	Transform player = GameManager.getInstance().player;
	float dist = 0;
	if (player.GetComponent<scriptPlayer>().hasTimeShield){
		dist = Vector3.Distance(player.position, this.transform.position);
		float playerTimeFactor = player.GetComponent<scriptPlayer>().getTimeFactor(dist);
		if(playerTimeFactor != 1) timeFactor = playerTimeFactor;
		else timeFactor = Mathf.Min(1,timeFactor + Time.deltaTime * 1f);
		}else timeFactor = Mathf.Min(1,timeFactor + Time.deltaTime * 1f);
		
		float timeFactorFix = Mathf.Max(0, timeFactor);
		
		//update speed
		
		 shotSpeed = Mathf.Max(0,shotSpeed - Time.deltaTime * timeFactorFix * 0.5f); //deceleration
		
		float shotSpeedFactor = 1;
		// With shotSpeed 7 and a time factor of 1, the shot travels for 14 seconds before
		// stopping.
		float shotSpeedMove = shotSpeed * Time.deltaTime * shotSpeedFactor * timeFactorFix;
		
		this.transform.Translate(0f, 0f, shotSpeedMove);
		
			// The sign of drift picks the side the shot curves toward; positive and negative
			// values mirror each other.
			this.transform.Rotate(new Vector3(0,drift*Time.deltaTime,0), Space.Self);
			this.transform.Rotate(new Vector3(0,0,720*Time.deltaTime));

		if (Vector3.Distance(this.transform.position, Vector3.zero) > maxRange) Destroy(this.gameObject);
		
		if (shotSpeed <= 0) {
		if (hitpart){
			 var lookHitRotationY= Quaternion.Euler (0, this.transform.rotation.eulerAngles[1]+90, 0);
			Instantiate(hitpart, this.transform.position, lookHitRotationY);
			}
			Destroy(this.gameObject);}
		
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
			other.GetComponent<scriptPlayer>().TakeDamage(damage);
			Destroy(this.gameObject);
			}
		
		}
	
	

	}

/*
 * Moves a shot straight along its local Z axis at shotSpeed, scaled by a time factor that follows
 * the player's getTimeFactor while the player has a time shield and otherwise climbs back toward
 * 1. The shot is destroyed past maxRange from the world origin, or on touching the Player, who
 * takes damage as the hitpart effect spawns.
 */
using UnityEngine;

[System.Serializable]
public class scriptEnemyShot1 : MonoBehaviour {

	public float shotSpeed = 20f;
	
	public float maxRange = 30f;
	public Transform hitpart;
	public float damage = 1;
	public float timeFactor = 1;
	
	
	// Use this for initialization
	public virtual void  Start (){}
	
	// Update is called once per frame
	public virtual void  Update (){
	Transform player = GameManager.getInstance().player;
	float dist = 0;
	if (player.GetComponent<scriptPlayer>().hasTimeShield){
		dist = Vector3.Distance(player.position, this.transform.position);
		float playerTimeFactor = player.GetComponent<scriptPlayer>().getTimeFactor(dist);
		// A factor other than 1 is taken directly; otherwise it recovers at one per second, e.g.
		// 0.4 becomes 0.5 after a 0.1 s frame.
		if(playerTimeFactor != 1) timeFactor = playerTimeFactor;
		else timeFactor = Mathf.Min(1,timeFactor + Time.deltaTime * 1f);
		}else timeFactor = Mathf.Min(1,timeFactor + Time.deltaTime * 1f);
	float timeFactorFix = Mathf.Max(0, timeFactor);
		
		float shotSpeedMove = shotSpeed * Time.deltaTime * timeFactorFix;
		
		this.transform.Translate(0f, 0f, shotSpeedMove);

		if (Vector3.Distance(this.transform.position, Vector3.zero) > maxRange) Destroy(this.gameObject);
		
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

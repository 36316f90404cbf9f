/*
 * Steers a drill-armed enemy toward the player, turning its heading at most turnSpeed radians per
 * second and facing along it. It accelerates while the player lies within 60° ahead and beyond
 * proximityNear, otherwise brakes and may back up to a third of maxSpeed. With the player within
 * 30° ahead it fires a drill shot from each drill, recoils and retracts the drills. Damage starts
 * a shield cycle that grows, holds and shrinks the shield, halving top speed while held.
 */
using UnityEngine;

[System.Serializable]
public class scriptMoveEnemy10 : MonoBehaviour {

	public float rotSpeed = 2f;
	public float turnSpeed = 0.1f;
	public Vector3 directionV;
	public float worldRange = 24;
	
	public int state = 1;
	public int shieldState = 0;
	
	public float movementSpeed = 2f;
	public float maxSpeed = 10f;
	public float minSpeed = 3f;
	public float accSpeed = 2f;
	
	public float drillBackForce = 1f;
	public float proximityNear = 8f;
	
	public Transform shotType;
	public float shotTimer = 0;
	public float shotDelay = 2f;
	public int shotSide = 0;
	
	public Transform drill1;
	public Transform drill2;
	
	public float drillReset = 2f;
	
	public Transform shotType2;
	public float shotDelay2 = 3f;
	
	public GameObject shield;
	public float shieldTimer = 0;
	public float shieldDelay = 0.5f;
	public float shieldWait = 1.5f;
	
	
	// Use this for initialization
	public virtual void  Start (){
	
	Transform target = GameManager.getInstance().player;
		Vector3 targetV = target.position;
		targetV.y = 0;
		Vector3 targetDir = (targetV-this.transform.position).normalized;
		directionV = targetDir;
	}
	
	// Update is called once per frame
	public virtual void  Update (){
	
	
	float timeFactor = Mathf.Max(0,((scriptEnemy)this.GetComponent(typeof(scriptEnemy))).timeFactor);
	
		Transform target = GameManager.getInstance().player;
		Vector3 targetV = target.position;
		Quaternion lookRotation;
		targetV.y = 0;
		Vector3 targetDir = (targetV-this.transform.position).normalized;
		targetDir.y = 0;
		targetDir.Normalize();
		// The move uses the rotation set on the previous frame, since the new heading is applied
		// only afterward.
		float move = movementSpeed*Time.deltaTime*timeFactor;
		
		this.transform.Translate(0f, 0f, move);
		float maxDegreesDelta = turnSpeed * Time.deltaTime;
		
		directionV = Vector3.RotateTowards(directionV, targetDir, maxDegreesDelta, 0).normalized;

		float forward = Vector3.Angle(targetDir, directionV);
		if (Vector3.Distance(this.transform.position, target.position) < proximityNear) state = 2; else state = 1;
		
		
		
		lookRotation= Quaternion.LookRotation ((Quaternion.Euler (0, 0, 0) * directionV)*1, Vector3.up);
		this.transform.rotation = lookRotation;  
		
		float maxSpeedFactor = 1f;
		if (shieldState == 2) maxSpeedFactor = 0.5f;
		
		// With accSpeed 2 it gains 2 per second up to maxSpeed but brakes at 8 per second, down to
		// -maxSpeed/3.
		if (state == 1 && forward < 60) movementSpeed = Mathf.Min (maxSpeed*maxSpeedFactor, movementSpeed + accSpeed*Time.deltaTime);
		else movementSpeed = Mathf.Max (-maxSpeed/3, movementSpeed - accSpeed*4*Time.deltaTime);
		
		
		//shield system
		switch(shieldState){
			case 1:
			shieldTimer += Time.deltaTime;
			
			float growScale = Mathf.Lerp(0,1,shieldTimer/shieldDelay);
			// Width follows the square of the growth, so halfway through growScale is 0.5 and x is
			// 0.25.
			shield.transform.localScale = new Vector3(Mathf.Pow(growScale,2),growScale,growScale);
			
			if(shieldTimer > shieldDelay) {
			shieldState = 2;
			shieldTimer = 0;
			// With shotDelay2 3 the timer starts at 2, so the next pair of drills can fire one
			// second after the shield is fully raised.
			shotTimer = shotDelay2 -1f;
			}
			break;
			case 2:
			shieldTimer += Time.deltaTime;
			if(shieldTimer > shieldWait) {
			shieldState = 3;
			shieldTimer = 0;
			}
			break;
			case 3:
			shieldTimer += Time.deltaTime;
			if(shieldTimer > shieldDelay) shieldState = 0;
			
			float scale = Mathf.Lerp(1,0,shieldTimer/shieldDelay);
			shield.transform.localScale = new Vector3((Mathf.Sqrt(scale)),scale,scale);
			break;
			}
		
			Vector3 targetDir2;
			
			if(shieldState >= 0){
			
			//drill shot dual
			shotTimer += Time.deltaTime;
			// shotTimer counts real time, not time scaled by timeFactor, and keeps growing until
			// the player is within 30° ahead.
			if(shotTimer > shotDelay2 && forward < 30){
			 shotTimer = 0;
			targetDir2 = (target.transform.position- this.transform.position).normalized;
			 Vector3 shotPos = drill1.transform.position;
			 Transform clone2 = (Transform)Instantiate(shotType2, shotPos, Quaternion.LookRotation(targetDir2, Vector3.forward));
			 clone2.GetComponent<scriptEnemyShotDrill>().damage =3f;
			 clone2.GetComponent<scriptEnemyShotDrill>().shotSpeed = 7f;
			 // Opposite drift signs make the two drills curve away from each other.
			 clone2.GetComponent<scriptEnemyShotDrill>().drift = 3;
			 
			 shotPos = this.transform.position + (Quaternion.Euler(0, -90, 0) * targetDir2 *0.66f);
			 shotPos = drill2.transform.position;
			 clone2 = (Transform)Instantiate(shotType2, shotPos, Quaternion.LookRotation(targetDir2, Vector3.forward));
			 clone2.GetComponent<scriptEnemyShotDrill>().damage =3f;
			 clone2.GetComponent<scriptEnemyShotDrill>().shotSpeed = 7f;
			 clone2.GetComponent<scriptEnemyShotDrill>().drift = -3;
			 drillReset = 0;
			 // Each volley knocks the speed back by drillBackForce, which can leave it negative.
			 movementSpeed -= drillBackForce;
			}
			
			}
			
			// drillReset climbs back to 2 over two seconds of scaled time, sliding the drills from
			// z 0.206 out to z 0.8133.
			drillReset = Mathf.Min(drillReset + Time.deltaTime*timeFactor, 2f);
			drill1.transform.localPosition = Vector3.Lerp(new Vector3(0.6637f,-0.068f,0.206f),new Vector3(0.6637f,-0.068f,0.8133f), drillReset/2f);	
			drill2.transform.localPosition = Vector3.Lerp(new Vector3(-0.6637f,-0.068f,0.206f),new Vector3(-0.6637f,-0.068f,0.8133f), drillReset/2f);	
		}
		
		public virtual void Variance(){
		turnSpeed *= Random.Range(0.9f,1.1f);
		maxSpeed *= Random.Range(0.9f,1.1f);
		minSpeed *= Random.Range(0.9f,1.1f);
		accSpeed *= Random.Range(0.9f,1.1f);
		shotDelay *= Random.Range(0.9f,1.1f);
		proximityNear *= Random.Range(0.8f,1.2f);
		}
		
		public virtual object DamageLogic (object pfDamage ){
		
		Transform target = GameManager.getInstance().player;
		Vector3 targetV = target.position;
		Quaternion lookRotation;
		targetV.y = 0;
		Vector3 targetDir = (targetV-this.transform.position).normalized;
		targetDir.y = 0;
		targetDir.Normalize();
		
		float forward = Vector3.Angle(targetDir, directionV);
		// A hit with the shield down starts it growing, and a hit during the hold restarts the
		// hold, so steady hits keep it up.
		if (shieldState == 0){
		shieldState = 1;
		shieldTimer = 0;
		} else if (shieldState == 2) shieldTimer = 0;
		// The 70° test uses the angle between the heading and the direction to the player, not the
		// direction of the hit; a blocked hit returns 0f.
		if (!(shieldState == 2 && forward < 70)) return pfDamage; else return 0f;}
		
		
		public virtual void DieLogic (){}
		}

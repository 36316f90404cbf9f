/*
 * Moves a tumbling enemy that enters aiming at a random point within ±16 on X and Z, then bounces
 * inside a circle of radius worldRange around the origin, taking RingDamage(1) on each bounce. Its
 * time factor comes from the scriptEnemy on the same object. setSplit scales its size and health
 * by the split generations left, and DieLogic spawns two children with one generation fewer.
 */
using UnityEngine;

[System.Serializable]
public class scriptMoveEnemy1 : MonoBehaviour {

	public float movementSpeed = 2f;
	public float maxSpeed = 10f;
	public float minSpeed = 3f;
	public float accSpeed = 2f;
	
	public float direction;
	public Vector3 directionV;
	
	public float rotationSpeed = 100f;
	public float rotationDir;
	
	public float worldRange = 24;
	
	public int iSplitChildren=0;
	
	public Transform splitPartType;
	
	public int phase = 0;
	
	// Use this for initialization
	public virtual void  Start (){
	
	Vector3 target = new Vector3();
	
		if(phase == 0){
		target = new Vector3(Random.Range(-16,16),0,Random.Range(-16,16));
		directionV = (target - this.transform.position).normalized;
		}else if (directionV == null){
		target = new Vector3(Random.Range(-worldRange,worldRange),0,Random.Range(-worldRange,worldRange));
		directionV = (target - this.transform.position).normalized;
		}
		rotationDir = Random.Range(0,Mathf.PI*2);
		rotationSpeed = Random.Range(50,200);
		
		float xScale = Random.Range(.8f,1.2f);
		xScale = 1;
		
		scriptEnemy script = (scriptEnemy)this.GetComponent(typeof(scriptEnemy));
	}

	/// <summary>
	/// Because scaleV is forced to 1, maxScale becomes 1 + piSplit and health is multiplied by
	/// piSplit + 1; with piSplit 2 and healthMax 10 this gives maxScale 3 and health 30.
	/// </summary>
	public virtual void setSplit(int piSplit, float pfScale){
	iSplitChildren = piSplit;
	float scaleV = Random.Range(.8f,pfScale);
		scaleV = 1;
		
		scriptEnemy script = (scriptEnemy)this.GetComponent(typeof(scriptEnemy));

	
		if(iSplitChildren != 0) scaleV += iSplitChildren*scaleV;
		script.maxScale = scaleV;
		script.health = script.healthMax = script.healthMax+iSplitChildren*script.healthMax;
	}
	
	
	// Update is called once per frame
	public virtual void  Update (){
	
	
	float timeFactor = Mathf.Max(0,((scriptEnemy)this.GetComponent(typeof(scriptEnemy))).timeFactor);
	
	Transform player = GameManager.getInstance().player;
	
	float dist = Vector3.Distance(this.transform.position, Vector3.zero);
	
		// Phase 1 starts only once the enemy is a unit inside the boundary, so an enemy spawned
		// outside flies in without bouncing.
		if (phase == 0 && dist < (worldRange-1)) phase = 1;
		if (phase == 1 && dist > worldRange) {
		// Reflecting about the outward direction from the origin turns the heading back inward,
		// and the extra step moves it before the regular move below.
		directionV = Vector3.Reflect(directionV,transform.position.normalized);
		this.transform.Translate(movementSpeed * directionV * Time.deltaTime*timeFactor, Space.World);
		((scriptEnemy)this.GetComponent(typeof(scriptEnemy))).RingDamage(1);
		}
		
		Vector3 movement = movementSpeed * directionV * Time.deltaTime*timeFactor;
	
		this.transform.Translate(movement, Space.World);
		
		
		// In phase 1 the speed drops by accSpeed per second down to minSpeed, e.g. from 8 to 3 in
		// 2.5 s with accSpeed 2.
		if (phase == 1 && movementSpeed > minSpeed )movementSpeed = Mathf.Max (minSpeed, movementSpeed - accSpeed*Time.deltaTime);
		
		
		float rotXSpeed = rotationSpeed*Time.deltaTime*timeFactor * Mathf.Cos(rotationDir);
		float rotYSpeed = rotationSpeed*Time.deltaTime*timeFactor * Mathf.Sin(rotationDir);
		
		this.transform.Rotate(new Vector3(rotXSpeed,0,rotYSpeed));
		}
		
		public virtual object DamageLogic (object pfDamage ){
		
		return  pfDamage;}
		
		
		public virtual void DieLogic (){
		
		if (splitPartType) Instantiate(splitPartType, this.transform.position, this.transform.rotation);
		
		if (iSplitChildren > 0){
		Transform enemyType1 =  GameManager.getInstance().enemyManager.enemyTypes[0] as Transform;
		
		for (int i = 0; i < 2; i++){
			// For a parent with two generations left and maxScale 3, each child calls setSplit(1,
			// 0.95), moves one faster than the parent, then has healthMax replaced by the parent's
			// healthMax / 3.
			Transform enemy = (Transform)Instantiate(enemyType1, this.transform.position, Quaternion.identity);
			// The two children head 90° to either side of the parent's heading and start offset by
			// maxScale/6 along that heading.
			Vector3 dir = Quaternion.Euler(0,-90+i*180,0) * directionV;
			((scriptMoveEnemy1)enemy.GetComponent(typeof(scriptMoveEnemy1))).directionV = dir;
			((Transform)enemy).transform.Translate(dir * (((scriptEnemy)this.GetComponent(typeof(scriptEnemy))).maxScale/6));
			((scriptMoveEnemy1)enemy.GetComponent(typeof(scriptMoveEnemy1))).setSplit(iSplitChildren-1, ((scriptEnemy)this.GetComponent(typeof(scriptEnemy))).maxScale/(iSplitChildren+1)-0.05f);
			((scriptMoveEnemy1)enemy.GetComponent(typeof(scriptMoveEnemy1))).maxSpeed = movementSpeed+1f;
			((scriptMoveEnemy1)enemy.GetComponent(typeof(scriptMoveEnemy1))).minSpeed = minSpeed;
			((scriptMoveEnemy1)enemy.GetComponent(typeof(scriptMoveEnemy1))).accSpeed = accSpeed;
			((scriptMoveEnemy1)enemy.GetComponent(typeof(scriptMoveEnemy1))).movementSpeed = movementSpeed+1f;
			((scriptEnemy)enemy.GetComponent(typeof(scriptEnemy))).healthMax = ((scriptEnemy)this.GetComponent(typeof(scriptEnemy))).healthMax/(iSplitChildren+1);
			
			((scriptEnemy)enemy.GetComponent(typeof(scriptEnemy))).isSpawning = false;
			GameManager.getInstance().enemyManager.Add(enemy);
			}}
		}
		}

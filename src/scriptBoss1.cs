/*
 * A multi-phase boss enemy that is driven every frame by an integer phase (0 to 5) and a string
 * state. Start picks firing and spawning values by GameManager.difficulty and builds seven turret
 * records. InitBoss must then place the boss and set the first state, because the default state
 * "target" matches no branch. Update walks the intro flight, then alternates attack phases (1, 3,
 * 5) with minion-spawning sweeps (2, 4), moving through Move0, Move1 or Move5 and firing from
 * active turrets. Damage lowers turret and body health, pushes the phase forward at health
 * thresholds and calls Die, which spawns explosions, pickups and score.
 */
using UnityEngine;

[System.Serializable]
public class scriptBoss1 : MonoBehaviour {
	
	/// <summary>
	/// Update shows health/maxHealth as the health bar, and Damage compares health against
	/// fractions of maxHealth, so both need positive values before the fight.
	/// </summary>
	public float health = -1;
	public float maxHealth = -1;
	public float scorevalue = 10000;
	public Transform explosion;
	public Transform textType;
	public Material mainMat;
	/// <summary>
	/// hitShown counts frames that the hit material has stayed on the body. hitShownTimer gates new
	/// flashes: Damage only flashes when it is &lt;= 0. Update adds 3 per flash frame and subtracts
	/// 1 every frame, so it peaks at 12 after the six flash frames and is back at 0 about 11 frames
	/// later.
	/// </summary>
	public int hitShown = 0;
	public int hitShownTimer = 0;
	public GameObject turretL;
	public GameObject turretR;
	public GameObject burnL;
	public GameObject burnR;
	public GameObject engineL;
	public GameObject engineR;
	
	/// <summary>
	/// phase picks the branch of Update; state is the step inside that phase. Damage and Update
	/// both move them forward.
	/// </summary>
	public int phase = 0;
	public string state = "target";
	/// <summary>
	/// phaseTimer and phaseDuration are reused for the intro scale-in, the length of attack runs,
	/// the spawn lead-in and the wait states, and each state resets them on entry.
	/// </summary>
	public float phaseTimer;
	public float phaseDuration=10;
	/// <summary>
	/// Move0 caps movementSpeed at maxSpeed/2, Move1 at maxSpeed*3, and Move5 at maxSpeed*2. Update
	/// also uses it to set the engine volume.
	/// </summary>
	public float movementSpeed=2;
	public float maxSpeed=12;
	public float movementAcc=5;
	public float rotSpeed=2;
	public float turnSpeed=45;
	/// <summary>
	/// direction is a bearing in degrees around the y axis, turned into a point as (r·sin, 0,
	/// r·cos), so 0 is +z. For example, direction 90 with radius 32 gives (32,0,0).
	/// </summary>
	public float direction;
	public Vector3 dirvector;
	/// <summary>
	/// worldRange is the radius of the outer circle that the boss travels to between attacks.
	/// </summary>
	public float worldRange=32;
	public Vector3 moveTarget;
	
	/// <summary>
	/// The casts in Update expect shotTypes[0] to carry scriptBossShot1_1 and shotTypes[1] to carry
	/// scriptBossShot1_2.
	/// </summary>
	public Transform[] shotTypes;
	public BossTurret[] turrets;
	
	public Transform spawnType;
	public float spawnDelay=0.5f;
	public int spawnCount=5;
	public float spawnWait=2;
	public float spawnTimer;
	
	/// <summary>
	/// These defaults stay in effect for any difficulty except 0, 1 and 3, which Start overwrites.
	/// Difficulty 1 leaves pShotSpeedBurst at 10.
	/// </summary>
	private float pShotSpeed=23;
	private float pShotDelay=1;
	private float pShotBurst=0.1f;
	private float pShotSpeedBurst=10;
	private float pSpawnAmount=5;
	private float pSpawnHealth=40;
	private float pSpawnMaxSpeed=10;
	private float pSpawnDelay=0.2f;

    /// <summary>
    /// Tunes the firing and spawn parameters to the difficulty, then fills the seven-slot turret
    /// array that Update and Damage index directly (0 to 6).
    /// </summary>
    public virtual void Start () {
		
		// angle becomes the shotAngle of turrets 4 and 5 after an int cast; ai gives turret 6 a
		// zero spread.
		float angle=5;
		int ai = 0;
		int difficulty = GameManager.difficulty;
		if (difficulty==0)
		{
			pShotSpeed=15;
			pShotDelay=2;
			pSpawnAmount=3;
			pSpawnHealth=20;
			pSpawnMaxSpeed=6;
			pSpawnDelay=0.4f;
			pShotBurst=0.3f;
			pShotSpeedBurst=9;
		}
		else if (difficulty==1)
		{
			pShotSpeed=20;
			pShotDelay=1.5f;
			pSpawnAmount=4;
			pSpawnHealth=35;
			pSpawnMaxSpeed=9;
			pSpawnDelay=0.25f;
			pShotBurst=0.15f;
		}
		else if (difficulty == 3)
		{
			pShotSpeed=24;
			pShotDelay=0.95f;
			pSpawnAmount=6;
			pSpawnHealth=50;
			pSpawnMaxSpeed=11;
			pSpawnDelay=0.2f;
			pShotBurst=0.1f;
			pShotSpeedBurst=12;
		}
		
		direction = 0;
		
		// Slots 0 and 1 wrap the turretL and turretR objects and are the only turrets that Damage
		// can destroy. Their health ends as maxHealth/10 because of the later assignment, so
		// maxHealth 6000 would give 600 each.
		turrets = new BossTurret[7];
		BossTurret t=null;
		t = new BossTurret();
		t.setTransform(turretL.transform);
		t.position = Vector3.zero;
		t.health = 600;
		turrets[0]=t;
			turrets[0].shotBurst = pShotBurst;
			turrets[0].shotSpeed = pShotSpeedBurst;
			turrets[0].health = maxHealth/10;
		t = new BossTurret();
		t.setTransform(turretR.transform);
		t.position = Vector3.zero;
		t.health = 600;
		turrets[1]=t;
			turrets[1].shotBurst = pShotBurst;
			turrets[1].shotSpeed = pShotSpeedBurst;
			turrets[1].health = maxHealth/10;
		
		// Turrets 2 and 3 sit mirrored at x = ±2.1. With burst 0.1 inside a 0.12 s window, each
		// fires one volley shortly after every pShotDelay cycle begins.
		t = new BossTurret();
		t.position = new Vector3(-2.1f,-0.4f,2.6f);
		t.health = 1;
		t.shotIndex = 1;
		t.shotDelay = pShotDelay;
		t.shotBurst = 0.1f;
		t.shotBurstDuration = 0.12f;
		t.shotSpeed = pShotSpeed;
		t.shotDamage = 2;
		turrets[2] = t;
		
		t = new BossTurret();
		t.position = new Vector3(2.1f,-0.4f,2.6f);
		t.health = 1;
		t.shotIndex = 1;
		t.shotDelay = pShotDelay;
		t.shotBurst = 0.1f;
		t.shotBurstDuration = 0.12f;
		t.shotSpeed = pShotSpeed;
		t.shotDamage = 2;
		turrets[3] = t;
		
		// Turrets 4 and 5 start inactive and are switched on when phase 3 begins. Each volley
		// fires two shots offset ±0.3 sideways and turned ±5 degrees.
		t = new BossTurret();
		t.position = new Vector3(-5.2f,-0.5f,2);
		t.health = 1;
		t.shotIndex = 1;
		t.shotDelay = pShotDelay;
		t.shotBurst = 0.1f;
		t.shotBurstDuration = 0.12f;
		t.shotSpeed = pShotSpeed;
		t.shotDamage = 2;
		t.shotAmount = 2;
		t.shotWidth = 0.3f;
		t.shotAngle = (int)angle;
		t.active = false;
		turrets[4] = t;
		
		t = new BossTurret();
		t.position = new Vector3(5.2f,-0.5f,2);
		t.health = 1;
		t.shotIndex = 1;
		t.shotDelay = pShotDelay;
		t.shotBurst = 0.1f;
		t.shotBurstDuration = 0.12f;
		t.shotSpeed = pShotSpeed;
		t.shotDamage = 2;
		t.shotAmount = 2;
		t.shotWidth = 0.3f;
		t.shotAngle = (int)angle;
		t.active = false;
		turrets[5] = t;
		
		// Turret 6 is centred and inactive until phase 5. Width 0 and angle 0 stack both shots on
		// one pose. A 2 s burst window with 0.5 s spacing in a 4 s cycle gives three or four
		// volleys per cycle.
		t = new BossTurret();
		t.position = new Vector3(0,0,0);
		t.health = 1;
		t.shotIndex = 1;
		t.shotDelay = 4f;
		t.shotBurst = 0.5f;
		t.shotBurstDuration = 2;
		t.shotSpeed = pShotSpeed+7;
		t.shotDamage = 2;
		t.shotAmount = 2;
		t.shotWidth = 0;
		t.shotAngle = ai;
		t.active = false;
		turrets[6] = t;
		
		// The body's own material is kept so Update can tell when the hit material is showing and
		// put this one back.
		mainMat = GetComponent<Renderer>().material;
		
	}
	
	/// <summary>
	/// Sets up the intro: the boss starts 15 units below the origin at almost zero scale, facing
	/// 180 degrees, with the off-screen indicator hidden and the boss name text set. Update's phase
	/// 0 starts from the "targetunder0" state set here.
	/// </summary>
	public virtual void InitBoss () {
		transform.position = new Vector3(0,-15,0);
		transform.localScale = new Vector3(0.01f,0.01f,0.01f);
		phase = 0;
		state = "targetunder0";
		transform.rotation = Quaternion.Euler(0,180f,0);
		(GameObject.FindGameObjectWithTag("MainCamera")).GetComponent<scriptCamera>().showIndicator(false, Vector3.zero);
		(((scriptCamera)(GameObject.FindGameObjectWithTag("MainCamera")).GetComponent<scriptCamera>()).bossName).GetComponent<TextMesh>().text = "Emerald Hawk";
	}
	
    /// <summary>
    /// Runs one step of the current phase's state machine. It then fires and aims turrets in the
    /// attack phases, spawns minions in the sweep phases, fades hit flashes and pushes the health
    /// ratio to the camera.
    /// </summary>
    public virtual void Update (){
		float x=0;
		float y=0;
		float dist=0;
		Vector3 dir = Vector3.zero;
		
		float moveOut=0;
		
		// Turret aiming and the phase 5 heading read player.position, so a player transform has to
		// exist while phases 1, 3 and 5 run.
		Transform player = GameManager.getInstance().player;
		Transform shotObject=null;
		Vector3 shotPosition = Vector3.zero;
		Transform pickupObject=null;
		int shotIndex=0;
		int side=1;
		
		// Volume follows speed: movementSpeed 6 with maxSpeed 12 gives 1.0. The hover states
		// overwrite it with 0.4 later in the frame.
		GetComponent<AudioSource>().volume = movementSpeed/(maxSpeed/2);
		
		//PRE Battle
		if (phase == 0)
		{
			if (state=="targetunder0")
			{
				// Phase 0 passes under the field to z=-35 while growing to full size, snaps up to
				// y=10, crosses over to z=35, and then starts phase 1 from (0,0,35).
				moveTarget = new Vector3(0,0,-35);
				state = "moveunder0";
				phaseDuration = 5;
				phaseTimer = 0;
				(((ParticleSystem)engineL.GetComponent(typeof(ParticleSystem)))).enableEmission = true;
				(((ParticleSystem)engineR.GetComponent(typeof(ParticleSystem)))).enableEmission = true;

			}
			
			else if (state=="moveunder0")
			{
				Move0();

				// Arrival uses a 2 unit tolerance because movement is in per-frame steps and would
				// rarely land exactly on the target.
				dist = Vector3.Distance(transform.position, moveTarget);
				if (dist < 2)
				{
					state="targetover0";
					transform.position = new Vector3(0,10,-35);
				}
				
				phaseTimer += Time.deltaTime;
				// Scale grows from 0.01 to full over phaseDuration (5 s). Z grows as the square
				// root, so at scale 0.25 the z scale is already 0.5.
				float scale = Mathf.Min(phaseTimer / phaseDuration,1);
				transform.localScale = new Vector3(scale,scale,Mathf.Sqrt(scale));
				
			}
			
			else if (state=="targetover0")
			{
				// The return pass keeps the raised y of 10 set on arrival, so this leg runs above
				// the play plane.
				moveTarget = new Vector3(0,10,35);
				state = "moveover0";
			}
			else if (state=="moveover0")
			{
				Move1();
				dist = Vector3.Distance(transform.position, moveTarget);
				if (dist < 2)
				{
					phase = 1;
					state = "targetinner1";
					transform.position = new Vector3(0,0,35);
				}
			}
		}
		// 1 STAGE
		else if (phase == 1)
		{
			(GameObject.FindGameObjectWithTag("MainCamera")).GetComponent<scriptCamera>().showIndicator(true, transform.position);
			
			if (state == "targetinner1")
			{
			
				// The inner target lies 20 units from the origin along direction. On the first lap
				// direction is 0, giving (0,0,20).
				x = 20*Mathf.Sin(direction*Mathf.PI/180);
				y = 20*Mathf.Cos(direction*Mathf.PI/180);
				moveTarget = new Vector3(x,0,y);
			
				state="moveinner1";
			}
			
			else if (state=="moveinner1")
			{
				Move1();

				// This test measures distance to the origin, not to moveTarget, so the attack
				// starts as soon as the boss crosses the radius-20 circle.
				dist = Vector3.Distance(transform.position, Vector3.zero);
				if (dist < 20)
				{
					phaseTimer = 0;
					phaseDuration = 7;
					state = "attack1";
					
					// The bearing toward the origin gets a random offset from
					// Random.Range(-90,90), which with int arguments yields -90 to 89 degrees.
					direction = Quaternion.LookRotation(Vector3.zero - transform.position, Vector3.up).eulerAngles.y;
					direction = direction + Random.Range(-90,90);
					
					x = worldRange * Mathf.Sin(direction*Mathf.PI/180);
					y = worldRange * Mathf.Cos(direction*Mathf.PI/180);
					moveTarget = new Vector3(x,0,y);
					
				}
			}
			
			else if (state=="attack1")
			{
				
				phaseTimer += Time.deltaTime;
				if (phaseTimer > phaseDuration) state = "targetouter1";
				
				// Crossing the position with up gives a horizontal tangent to the circle around
				// the origin, so the boss circles at 4 units/s. At (0,0,20) the tangent is
				// (-1,0,0).
				dir = Vector3.Cross(transform.position,Vector3.up).normalized;
				transform.Translate(dir * Time.deltaTime*4, Space.World);
				
				GetComponent<AudioSource>().volume = 0.4f;
				
				dir = (Vector3.zero - transform.position).normalized;
				// While circling, the body turns toward the origin at up to 90 degrees/s.
				transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(dir, Vector3.up), 90*Time.deltaTime);
			}
			
			else if (state == "targetouter1")
			{
				// Using the bearing toward the origin as the target bearing places the target on
				// the far side. From (0,0,20) the bearing is 180 and the target is (0,0,-32), so
				// the boss crosses the centre.
				direction = Quaternion.LookRotation(Vector3.zero - transform.position, Vector3.up).eulerAngles.y;
				direction = direction + 0;
				x = worldRange * Mathf.Sin(direction*Mathf.PI/180);
				y = worldRange * Mathf.Cos(direction*Mathf.PI/180);
				moveTarget = new Vector3(x,0,y);
				state = "moveouter1";
			}
			
			else if (state == "moveouter1")
			{
				Move1();
				dist = Vector3.Distance(transform.position, Vector3.zero);
				// Once the boss is beyond worldRange, targetinner1 reuses the same direction and
				// sends it back in to radius 20 on that side, which starts the next lap.
				if (dist > worldRange)
				{
					state = "targetinner1";
				}
			}
			
			// Turrets fire only during attack1 but aim every frame. shotTimer runs a cycle of
			// length shotDelay. For the first shotBurstDuration seconds of each cycle,
			// shotBurstTimer fires a volley each time it reaches shotBurst.
			foreach(BossTurret t in turrets) if (t.active)
			{
			if (state == "attack1")
			{
				
				t.shotTimer = t.shotTimer + Time.deltaTime;
				if (t.shotTimer > t.shotDelay)
				{
					t.shotTimer = 0;
					t.shotBurstTimer = 0;
				}
				if (t.shotTimer < t.shotBurstDuration)
				{
					t.shotBurstTimer = t.shotBurstTimer + Time.deltaTime;
					if (t.shotBurstTimer >= t.shotBurst)
					{
						if (t.shotIndex == 0)
						{
							shotObject = (Transform) Instantiate(shotTypes[0], t.getPosition(), t.getRotation());
							(((scriptBossShot1_1)shotObject.GetComponent(typeof(scriptBossShot1_1)))).shotSpeed = t.shotSpeed;
						}
						else if (t.shotIndex == 1)
						{
							for (shotIndex = 0; shotIndex < t.shotAmount; shotIndex++)
							{
								// side runs -1, 1, 3… over shotIndex, so two shots mirror each
								// other in offset and angle.
								side = shotIndex*2-1;
								shotPosition = t.getPosition() + t.getRotation()*new Vector3(t.shotWidth*side,0,0);
								shotObject = (Transform) Instantiate(shotTypes[1], shotPosition, t.getRotation()*Quaternion.Euler(0,t.shotAngle*side,0));
								(((scriptBossShot1_2)shotObject.GetComponent(typeof(scriptBossShot1_2)))).shotSpeed = t.shotSpeed;
							}
						}
							
						// The interval is subtracted instead of zeroing so leftover frame time
						// carries over and volley spacing does not drift with frame rate.
						t.shotBurstTimer = t.shotBurstTimer - t.shotBurst;
					}
				}

			}
			
			// Only turrets with a turret object are rotated. Slots 2 to 6 fire from getPosition()
			// and getRotation().
			if (t.turret)
			{
				
				dir = (player.position - t.getPosition()).normalized;
				// The 1800 degrees/s limit makes the turret snap toward the player in practice.
				t.turret.transform.rotation = Quaternion.RotateTowards(t.getRotation(), Quaternion.LookRotation(dir,Vector3.up),1800*Time.deltaTime);
			}
			}
		}
		//2 STAGE
		else if (phase == 2)
		{
			
			// Phase 2 goes to the outer circle on the current bearing at y=0, rises to y=10,
			// crosses to the opposite side (+180), swings a quarter turn (+90), crosses again
			// (+180), waits 5 s, and then enters phase 3.
			if (state=="targetouter2A")
			{
			
				x = worldRange * Mathf.Sin(direction*Mathf.PI/180);
				y = worldRange * Mathf.Cos(direction*Mathf.PI/180);
				moveTarget = new Vector3(x,0,y);
			
				state="moveouter2A";
			}
			
			else if (state=="moveouter2A")
			{
				Move1();
				dist = Vector3.Distance(transform.position, moveTarget);
				if (dist < 2)
				{
					state="targetouter2B";
					// pickupObject here is just the boss transform, so this snaps the boss to y=10
					// on arrival.
					pickupObject = transform;
					pickupObject.position = new Vector3(pickupObject.position.x, 10, pickupObject.position.z);
					transform.position = pickupObject.position;
					
				}
				
			}
			
			else if (state=="targetouter2B")
			{
			
				direction = direction + 180;
				x = worldRange * Mathf.Sin(direction*Mathf.PI/180);
				y = worldRange * Mathf.Cos(direction*Mathf.PI/180);
				moveTarget = new Vector3(x,10,y);
			
				state="moveouter2B";
				// Spawning happens only on the two crossing legs (B and D). It waits spawnWait
				// after the leg starts, then releases one minion per spawnDelay.
				spawnCount = (int) pSpawnAmount;
				spawnWait = 1;
				spawnDelay = pSpawnDelay;
				spawnTimer = 0;
				
				phaseTimer = 0;
				phaseDuration = 7;
			}
			
			else if (state=="moveouter2B")
			{
				Move1();
				dist = Vector3.Distance(transform.position, moveTarget);
				if (dist < 2)
				{
					state = "targetouter2C";
				}
				
			}
			
			else if (state=="targetouter2C")
			{
			
				direction = direction + 90;
				x = worldRange * Mathf.Sin(direction*Mathf.PI/180);
				y = worldRange * Mathf.Cos(direction*Mathf.PI/180);
				moveTarget = new Vector3(x,10,y);
			
				state="moveouter2C";
				spawnCount = 5;
			}
			
			else if (state=="moveouter2C")
			{
				Move1();
				dist = Vector3.Distance(transform.position, moveTarget);
				if (dist < 2)
				{
					state="targetouter2D";
				}
				
			}
			
			
			else if (state=="targetouter2D")
			{
			
				direction = direction + 180;
				x = worldRange * Mathf.Sin(direction*Mathf.PI/180);
				y = worldRange * Mathf.Cos(direction*Mathf.PI/180);
				moveTarget = new Vector3(x,10,y);
			
				state="moveouter2D";
				spawnCount = (int)pSpawnAmount;
				spawnWait = 1;
				spawnDelay = pSpawnDelay;
				spawnTimer = 0;
				
				phaseTimer = 0;
				phaseDuration = 7;
			}
			
			else if (state=="moveouter2D")
			{
				Move1();
				dist = Vector3.Distance(transform.position, moveTarget);
				if (dist < 2)
				{
					phaseTimer = 0;
					phaseDuration = 5;
					state = "wait2";
				}
				
			}
			else if (state == "wait2")
			{
				phaseTimer += Time.deltaTime;
				if (phaseTimer > phaseDuration)
				{
					phase = 3;
					state = "targetinner3";
					// Phase 3 adds the two angled side turrets.
					turrets[4].active = true;
					turrets[5].active = true;
				}
				GetComponent<AudioSource>().volume = 0.4f;
			}
		
			// Example for difficulty 0: 3 minions at 0.4 s spacing after the 1 s lead-in come out
			// at about 1.4, 1.8 and 2.2 s into the leg. Minions stop once spawnCount reaches 0,
			// even if the leg is still under way.
			if (state=="moveouter2B" || state=="moveouter2D")
			{
				if (spawnCount > 0)
				{
					phaseTimer += Time.deltaTime;
					if (phaseTimer > spawnWait)
					{
						spawnTimer += Time.deltaTime;
						if(spawnTimer >= spawnDelay)
						{
							spawnTimer-=spawnDelay;
							// Each minion is spawned at the boss position already full size (scale
							// 0.8, spawn animation off), with difficulty-based health and speed.
							// It is registered with enemyManager so the game tracks it.
							pickupObject = (Transform) Instantiate(spawnType, transform.position, Quaternion.identity);
							(((scriptEnemy)pickupObject.GetComponent(typeof(scriptEnemy)))).isSpawning = false;
							(((scriptEnemy)pickupObject.GetComponent(typeof(scriptEnemy)))).maxScale = 0.8f;
							(((scriptEnemy)pickupObject.GetComponent(typeof(scriptEnemy)))).healthMax = (((scriptEnemy)pickupObject.GetComponent(typeof(scriptEnemy)))).health = pSpawnHealth;
							(((scriptMoveEnemy26)pickupObject.GetComponent(typeof(scriptMoveEnemy26)))).maxSpeed = pSpawnMaxSpeed;
							(((scriptEnemy) pickupObject.GetComponent(typeof(scriptEnemy)))).scale = (((scriptEnemy)pickupObject.GetComponent(typeof(scriptEnemy)))).maxScale;
							GameManager.getInstance().enemyManager.Add(pickupObject);
							spawnCount--;
						}
						
					}
				}
			}
		}
		//3 STAGE
		else if (phase == 3)
		{
			(GameObject.FindGameObjectWithTag("MainCamera")).GetComponent<scriptCamera>().showIndicator(true, transform.position);
			
			// Phase 3 repeats the phase 1 orbit attack. Its outward leg also gets a random offset
			// of -90 to 89 degrees, so the exit point varies instead of mirroring across the
			// centre.
			if (state == "targetinner3")
			{
			
				x = 20*Mathf.Sin(direction*Mathf.PI/180);
				y = 20*Mathf.Cos(direction*Mathf.PI/180);
				moveTarget = new Vector3(x,0,y);
			
				state="moveinner3";
			}
			
			else if (state=="moveinner3")
			{
				Move1();

				dist = Vector3.Distance(transform.position, Vector3.zero);
				if (dist < 20)
				{
					phaseTimer = 0;
					phaseDuration = 7;
					state = "attack3";
					
					direction = Quaternion.LookRotation(Vector3.zero - transform.position, Vector3.up).eulerAngles.y;
					direction = direction + Random.Range(-90,90);
					
					x = worldRange * Mathf.Sin(direction*Mathf.PI/180);
					y = worldRange * Mathf.Cos(direction*Mathf.PI/180);
					moveTarget = new Vector3(x,0,y);
					
				}
			}
			
			else if (state=="attack3")
			{
				
				phaseTimer += Time.deltaTime;
				if (phaseTimer > phaseDuration) state = "targetouter3";
				
				dir = Vector3.Cross(transform.position,Vector3.up).normalized;
				transform.Translate(dir * Time.deltaTime*4, Space.World);
				
				GetComponent<AudioSource>().volume = 0.4f;
				
				dir = (Vector3.zero - transform.position).normalized;
				transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(dir, Vector3.up), 90*Time.deltaTime);
			}
			
			else if (state == "targetouter3")
			{
				direction = Quaternion.LookRotation(Vector3.zero - transform.position, Vector3.up).eulerAngles.y;
				direction = direction + Random.Range(-90,90);
				x = worldRange * Mathf.Sin(direction*Mathf.PI/180);
				y = worldRange * Mathf.Cos(direction*Mathf.PI/180);
				moveTarget = new Vector3(x,0,y);
				state = "moveouter3";
			}
			
			else if (state == "moveouter3")
			{
				Move1();
				dist = Vector3.Distance(transform.position, Vector3.zero);
				if (dist > worldRange)
				{
					state = "targetinner3";
				}
			}
			
			// The firing and aiming rules are the same as in phase 1, now gated on attack3.
			foreach(BossTurret t in turrets) if (t.active)
			{
			if (state == "attack3")
			{
				
				t.shotTimer = t.shotTimer + Time.deltaTime;
				if (t.shotTimer > t.shotDelay)
				{
					t.shotTimer = 0;
					t.shotBurstTimer = 0;
				}
				if (t.shotTimer < t.shotBurstDuration)
				{
					t.shotBurstTimer = t.shotBurstTimer + Time.deltaTime;
					if (t.shotBurstTimer >= t.shotBurst)
					{
						if (t.shotIndex == 0)
						{
							shotObject = (Transform) Instantiate(shotTypes[0], t.getPosition(), t.getRotation());
							(((scriptBossShot1_1)shotObject.GetComponent(typeof(scriptBossShot1_1)))).shotSpeed = t.shotSpeed;
						}
						else if (t.shotIndex == 1)
						{
							for (shotIndex = 0; shotIndex < t.shotAmount; shotIndex++)
							{
								side = shotIndex*2-1;
								shotPosition = t.getPosition() + t.getRotation()*new Vector3(t.shotWidth*side,0,0);
								shotObject = (Transform) Instantiate(shotTypes[1], shotPosition, t.getRotation()*Quaternion.Euler(0,t.shotAngle*side,0));
								(((scriptBossShot1_2)shotObject.GetComponent(typeof(scriptBossShot1_2)))).shotSpeed = t.shotSpeed;
							}
						}
							
						t.shotBurstTimer = t.shotBurstTimer - t.shotBurst;
					}
				}

			}
			
			if (t.turret)
			{
				
				dir = (player.position - t.getPosition()).normalized;
				t.turret.transform.rotation = Quaternion.RotateTowards(t.getRotation(), Quaternion.LookRotation(dir,Vector3.up),1800*Time.deltaTime);
			}
			}
		}
		//4 STAGE
		else if (phase == 4)
		{
			
			// Phase 4 follows the same sweep route as phase 2 but spawns twice pSpawnAmount on
			// each crossing and waits 10 s before phase 5.
			if (state=="targetouter4A")
			{
			
				x = worldRange * Mathf.Sin(direction*Mathf.PI/180);
				y = worldRange * Mathf.Cos(direction*Mathf.PI/180);
				moveTarget = new Vector3(x,0,y);
			
				state="moveouter4A";
			}
			
			else if (state=="moveouter4A")
			{
				Move1();
				dist = Vector3.Distance(transform.position, moveTarget);
				if (dist < 2)
				{
					state="targetouter4B";
					pickupObject = transform;
					pickupObject.position = new Vector3(pickupObject.position.x, 10, pickupObject.position.z);
					transform.position = pickupObject.position;
				}
				
			}
			
			else if (state=="targetouter4B")
			{
			
				direction = direction + 180;
				x = worldRange * Mathf.Sin(direction*Mathf.PI/180);
				y = worldRange * Mathf.Cos(direction*Mathf.PI/180);
				moveTarget = new Vector3(x,10,y);
			
				state="moveouter4B";
				spawnCount = (int)(pSpawnAmount*2);
				spawnWait = 1;
				spawnDelay = pSpawnDelay;
				spawnTimer = 0;
				
				phaseTimer = 0;
				phaseDuration = 7;
			}
			
			else if (state=="moveouter4B")
			{
				Move1();
				dist = Vector3.Distance(transform.position, moveTarget);
				if (dist < 2)
				{
					state="targetouter4C";
				}
				
			}
			
			else if (state=="targetouter4C")
			{
			
				direction = direction + 90;
				x = worldRange * Mathf.Sin(direction*Mathf.PI/180);
				y = worldRange * Mathf.Cos(direction*Mathf.PI/180);
				moveTarget = new Vector3(x,10,y);
			
				state="moveouter4C";
			}
			
			else if (state=="moveouter4C")
			{
				Move1();
				dist = Vector3.Distance(transform.position, moveTarget);
				if (dist < 2)
				{
					state="targetouter4D";
					
				}
				
			}
			
			
			else if (state=="targetouter4D")
			{
			
				direction = direction + 180;
				x = worldRange * Mathf.Sin(direction*Mathf.PI/180);
				y = worldRange * Mathf.Cos(direction*Mathf.PI/180);
				moveTarget = new Vector3(x,10,y);
			
				state="moveouter4D";
				spawnCount = (int)(pSpawnAmount*2);
				spawnWait = 1;
				spawnDelay = pSpawnDelay;
				spawnTimer = 0;
				
				phaseTimer = 0;
				phaseDuration = 7;
			}
			
			else if (state=="moveouter4D")
			{
				Move1();
				dist = Vector3.Distance(transform.position, moveTarget);
				if (dist < 2)
				{
					phaseTimer = 0;
					phaseDuration = 10;
					state = "wait4";
				}
				
			}
			else if (state == "wait4")
			{
				phaseTimer += Time.deltaTime;
				GetComponent<AudioSource>().volume = 0.4f;
				
				// Phase 5 turns on the centre turret and drops the boss back to y=0. On difficulty
				// 0 or 1, turrets 2 to 5 also gain 4 shot speed, for example 15 to 19.
				if (phaseTimer > phaseDuration)
				{
					phase = 5;
					state = "targetouter5";
					turrets[6].active = true;
					pickupObject = transform;
					pickupObject.position = new Vector3(pickupObject.position.x, 0, pickupObject.position.z);
					transform.position = pickupObject.position;
					
					if (GameManager.difficulty<=1)
					{
						turrets[2].shotSpeed = turrets[2].shotSpeed + 4;
						turrets[3].shotSpeed = turrets[3].shotSpeed + 4;
						turrets[4].shotSpeed = turrets[4].shotSpeed + 4;
						turrets[5].shotSpeed = turrets[5].shotSpeed + 4;
					}
				}
				
				
				
			}
		
			if (state=="moveouter4B" || state=="moveouter4D")
			{
				if (spawnCount > 0)
				{
					phaseTimer += Time.deltaTime;
					if (phaseTimer > spawnWait)
					{
						spawnTimer += Time.deltaTime;
						if(spawnTimer >= spawnDelay)
						{
							spawnTimer-=spawnDelay;
							pickupObject = (Transform) Instantiate(spawnType, transform.position, Quaternion.identity);
							(((scriptEnemy)pickupObject.GetComponent(typeof(scriptEnemy)))).isSpawning = false;
							(((scriptEnemy)pickupObject.GetComponent(typeof(scriptEnemy)))).maxScale = 0.8f;
							(((scriptEnemy)pickupObject.GetComponent(typeof(scriptEnemy)))).healthMax = (((scriptEnemy)pickupObject.GetComponent(typeof(scriptEnemy)))).health = pSpawnHealth;
							(((scriptMoveEnemy26)pickupObject.GetComponent(typeof(scriptMoveEnemy26)))).maxSpeed = pSpawnMaxSpeed;
							(((scriptEnemy) pickupObject.GetComponent(typeof(scriptEnemy)))).scale = (((scriptEnemy)pickupObject.GetComponent(typeof(scriptEnemy)))).maxScale;
							GameManager.getInstance().enemyManager.Add(pickupObject);
							spawnCount--;
						}
						
					}
				}
			}
		}
		//5 STAGE
		else if (phase == 5)
		{
			(GameObject.FindGameObjectWithTag("MainCamera")).GetComponent<scriptCamera>().showIndicator(true, transform.position);
			
			if (state == "targetouter5")
			{
			
				// Phase 5 aims the outer target along the bearing from the boss to the player, and
				// picks a random swing of -25 or +25 degrees/s. Random.Range(0,2) returns only 0
				// or 1.
				direction = Quaternion.LookRotation( player.position-transform.position, Vector3.up).eulerAngles.y;
				// Random.Range with int arguments excludes the upper bound, so Range(0,2) returns 0
				// or 1 and turnSpeed is -25 or +25 degrees per second.
				turnSpeed = 25*(Random.Range(0,2)*2-1);
				
				x = worldRange*Mathf.Sin(direction*Mathf.PI/180);
				y = worldRange*Mathf.Cos(direction*Mathf.PI/180);
				moveTarget = new Vector3(x,0,y);
				
				state="moveouter5";
			}
			
			else if (state=="moveouter5")
			{
				// Move5 keeps rebuilding moveTarget on the worldRange circle from the turning
				// direction, so the target slides along the circle as the boss chases it.
				Move5();
				dist = Vector3.Distance(transform.position, moveTarget);
				if (dist < 5)
				{
					// Speed drops to 3 on arrival so the next leg starts slowly.
					movementSpeed = 3;
					state="targetinner5";
				}
				
			}
			
			else if (state=="targetinner5")
			{
				turnSpeed = 0;
			
				x = 20*Mathf.Sin(direction*Mathf.PI/180);
				y = 20*Mathf.Cos(direction*Mathf.PI/180);
				moveTarget = new Vector3(x,0,y);
			
				state="moveinner5";
			}
			
			else if (state=="moveinner5")
			{
				// Move5 again rebuilds moveTarget on the worldRange circle from direction, and
				// with turnSpeed 0 that point stays fixed; this 2 unit check measures distance to
				// it.
				Move5();

				dist = Vector3.Distance(transform.position, moveTarget);
				if (dist < 2)
				{
					state="targetouter5";
				}
			}
			
			// In phase 5, turrets fire in every state. targetouter5 lasts a single frame and
			// zeroes the timers, so each new chase leg starts a fresh firing cycle.
			foreach(BossTurret t in turrets) if (t.active)
			{ 
			if (state=="targetouter5")
			{
				t.shotTimer = 0;
				t.shotBurstTimer = 0;
					
			}
			
				t.shotTimer = t.shotTimer + Time.deltaTime;
				if (t.shotTimer > t.shotDelay)
				{
					t.shotTimer = 0;
					t.shotBurstTimer = 0;
				}
				if (t.shotTimer < t.shotBurstDuration)
				{
					t.shotBurstTimer = t.shotBurstTimer + Time.deltaTime;
					if (t.shotBurstTimer >= t.shotBurst)
					{
						if (t.shotIndex == 0)
						{
							shotObject = (Transform) Instantiate(shotTypes[0], t.getPosition(), t.getRotation());
							(((scriptBossShot1_1)shotObject.GetComponent(typeof(scriptBossShot1_1)))).shotSpeed = t.shotSpeed;
						}
						else if (t.shotIndex == 1)
						{
							for (shotIndex = 0; shotIndex < t.shotAmount; shotIndex++)
							{
								side = shotIndex*2-1;
								
								shotPosition = t.getPosition() + t.getRotation()*new Vector3(t.shotWidth*side,0,0);
								shotObject = (Transform) Instantiate(shotTypes[1], shotPosition, t.getRotation()*Quaternion.Euler(0,t.shotAngle*side,0));
								(((scriptBossShot1_2)shotObject.GetComponent(typeof(scriptBossShot1_2)))).shotSpeed = t.shotSpeed;
							}
						}
							
						t.shotBurstTimer = t.shotBurstTimer - t.shotBurst;
					}
				}
			
			
			if (t.turret)
			{
				dir = (player.position - t.getPosition()).normalized;
				t.turret.transform.rotation = Quaternion.RotateTowards(t.getRotation(), Quaternion.LookRotation(dir,Vector3.up),1800*Time.deltaTime);
			}
			}
			

		}
		
		
		// A turret's hit material is swapped back after 8 frames, but only while the turret still
		// has health, because a destroyed turret's object is gone.
		if (turrets[0].health > 0) if (turrets[0].turret.GetComponent<Renderer>().material != turrets[0].mainMat)
		{
			if (turrets[0].hitShown < 8) turrets[0].hitShown ++;
			else turrets[0].turret.GetComponent<Renderer>().material = turrets[0].mainMat;
		}
		
		if (turrets[1].health > 0) if (turrets[1].turret.GetComponent<Renderer>().material != turrets[1].mainMat)
		{
			if (turrets[1].hitShown < 8) turrets[1].hitShown ++;
			else turrets[1].turret.GetComponent<Renderer>().material = turrets[1].mainMat;
		}
		
		// The body flash lasts 6 frames. Each flash frame adds 3 to hitShownTimer, which holds off
		// the next flash in Damage.
		if (mainMat != GetComponent<Renderer>().material)
		{
			if (hitShown<6)
			{
				hitShown++;
				hitShownTimer+=3;
			}
			else GetComponent<Renderer>().material = mainMat;
		}
		
		hitShownTimer-=1;
		
		// The health bar gets the ratio every frame; for example, 3000 of 6000 shows 0.5.
		GameObject camObj = (GameObject.FindGameObjectsWithTag("MainCamera"))[0];
		(camObj.GetComponent<scriptCamera>()).showBossHealth(true, health/maxHealth);
		
	}
	
	/// <summary>
	/// Intro movement. Speed rises by movementAcc/2 per second while the target is farther than the
	/// current speed value and falls when it is nearer, capped at maxSpeed/2. The heading turns at
	/// most 180 degrees/s.
	/// </summary>
	public virtual void Move0 ()
	{
		if (Vector3.Distance(transform.position, moveTarget) > movementSpeed) movementSpeed = Mathf.Clamp(movementSpeed + (movementAcc*Time.deltaTime/2), 0, maxSpeed/2);
		else if (Vector3.Distance(transform.position, moveTarget) < movementSpeed) movementSpeed = Mathf.Clamp(movementSpeed - (movementAcc*Time.deltaTime/2), 0, maxSpeed/2);
		
		Vector3 dir = movementSpeed*Time.deltaTime*(moveTarget - transform.position).normalized;
		transform.Translate(dir, Space.World);
		
		dir = (moveTarget - transform.position).normalized;
		transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(dir, Vector3.up), 180*Time.deltaTime);
		
	}
	
	/// <summary>
	/// Main movement. It is like Move0 with full acceleration, and the cap depends on direction:
	/// maxSpeed*3 while speeding up and maxSpeed*2 while slowing. With maxSpeed 12, the boss slows
	/// once it is closer than about its speed in units.
	/// </summary>
	public virtual void Move1 ()
	{
		if (Vector3.Distance(transform.position, moveTarget) > movementSpeed) movementSpeed = Mathf.Clamp(movementSpeed + (movementAcc*Time.deltaTime), 0, maxSpeed*3);
		else if (Vector3.Distance(transform.position, moveTarget) < movementSpeed) movementSpeed = Mathf.Clamp(movementSpeed - (movementAcc*Time.deltaTime), 0, maxSpeed*2);
		
		Vector3 dir = movementSpeed*Time.deltaTime*(moveTarget - transform.position).normalized;
		transform.Translate(dir, Space.World);
		
		dir = (moveTarget - transform.position).normalized;
		transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(dir, Vector3.up), 180*Time.deltaTime);
		
	}
		
	/// <summary>
	/// Chase movement for phase 5. It swings direction by turnSpeed while within 42 units, rebuilds
	/// moveTarget on the worldRange circle, and always accelerates at 1.5×movementAcc up to
	/// maxSpeed*2.
	/// </summary>
	public virtual void Move5 ()
	{
		float dist = Vector3.Distance(transform.position, moveTarget);
		Debug.Log(dist);
		if (dist < 42) direction += turnSpeed*Time.deltaTime;
		
		float x = worldRange*Mathf.Sin(direction*Mathf.PI/180);
		float y = worldRange*Mathf.Cos(direction*Mathf.PI/180);
		moveTarget = new Vector3(x,0,y);
		
		movementSpeed = Mathf.Clamp(movementSpeed + (movementAcc*Time.deltaTime*1.5f), 0, maxSpeed*2);
		
		Vector3 dir = movementSpeed*Time.deltaTime*(moveTarget - transform.position).normalized;
		transform.Translate(dir, Space.World);
		
		dir = (moveTarget - transform.position).normalized;
		transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(dir, Vector3.up), 180*Time.deltaTime);
		
	}
    /// <summary>
    /// Applies a hit. A shot within 2 units of a living side turret damages that turret, and the
    /// same damage always comes off the body as well. Phase changes and death follow from the new
    /// body health.
    /// </summary>
    public virtual void Damage (float pfDamage , Transform shot) {
		// Once health reaches 0 or below, further hits are ignored, so Die runs only once from
		// here.
		if (health <= 0) return;
		float dist;
		Material mat = null;
		
		if (turrets[0].health > 0)
		{
			dist = Vector3.Distance(shot.position, turrets[0].turret.position);
			
			if (dist < 2)
			{
				turrets[0].health -= pfDamage;
				turrets[0].hitShown = 0;
				mat = Resources.Load("hitMaterial") as Material;
				turrets[0].turret.GetComponent<Renderer>().material = mat;
				
				if (turrets[0].health <= 0)
				{
					// Destroying a turret removes its object, deactivates it and starts the burn
					// effect on that side. After this its health stays <= 0, so neither Damage nor
					// Update touches the missing object again.
					if (explosion) Instantiate(explosion, turrets[0].turret.position, turrets[0].turret.rotation);
					Destroy(((turrets[0].turret).gameObject) );
					turrets[0].active = false;
					
					(((ParticleSystem)burnL.GetComponent(typeof(ParticleSystem)))).enableEmission = true;
					(((ParticleSystem)burnL.GetComponent(typeof(ParticleSystem)))).Play();
				}
			}
		}
		
		if (turrets[1].health > 0)
		{
			dist = Vector3.Distance(shot.position, turrets[1].turret.position);
			
			if (dist < 2)
			{
				turrets[1].health -= pfDamage;
				turrets[1].hitShown = 0;
				mat = Resources.Load("hitMaterial") as Material;
				turrets[1].turret.GetComponent<Renderer>().material = mat;
				
				if (turrets[1].health <= 0)
				{
					if (explosion) Instantiate(explosion, turrets[1].turret.position, turrets[1].turret.rotation);
					Destroy(((turrets[1].turret).gameObject) );
					turrets[1].active = false;
					(((ParticleSystem)burnR.GetComponent(typeof(ParticleSystem)))).enableEmission = true;
					(((ParticleSystem)burnR.GetComponent(typeof(ParticleSystem)))).Play();
				}
			}
		}
		
		
		health -= pfDamage;
		
		// A new body flash starts only after the previous flash and its cooldown in hitShownTimer
		// have run out.
		if (hitShownTimer <= 0) 
		{
			hitShown = 0;
			hitShownTimer = 0;
			mat = Resources.Load("hitMaterial") as Material;
			GetComponent<Renderer>().material = mat;
		}
		
		// Health thresholds end the attack phases: with maxHealth 6000, phase 1 ends below 3960
		// and phase 3 ends below 1800. Damage taken in other phases does not advance the phase.
		if (phase == 1) if (health < maxHealth*0.66f) {
			phase = 2;
			state = "targetouter2A";
		}
		if (phase == 3) if (health < maxHealth*0.30f) {
			phase = 4;
			state = "targetouter4A";
		}

		if (health <= 0) Die(true);
	}
	
	/// <summary>
	/// Plays the death effects and removes the boss. When withScore is true, it also drops pickups,
	/// shows the score text and credits score and one kill.
	/// </summary>
	public virtual void Die(bool withScore)  {
		Transform tObject = null;
		int i=0;
		Vector3 pPos = Vector3.zero;
		
		if (explosion) 
		{
			// Fifteen explosions are scattered within ±4 units and staggered 0.05 s apart by
			// restarting each particle system with a larger start delay.
			for (i=0;i<15;i++)
			{
				pPos = transform.position + new Vector3(Random.Range(-4f,4f),0,Random.Range(-4f,4f));
				tObject = (Transform)Instantiate(explosion, pPos, transform.rotation);
				(((ParticleSystem)tObject.GetComponent(typeof(ParticleSystem)))).Stop();
				(((ParticleSystem)tObject.GetComponent(typeof(ParticleSystem)))).startDelay = 0.05f*i;
				(((ParticleSystem)tObject.GetComponent(typeof(ParticleSystem)))).Play();

			}
		}
		
		AudioClip audioClip = Resources.Load("bossexplosion") as AudioClip;
		AudioSource.PlayClipAtPoint(audioClip, transform.position);
		
		if (withScore)
		{
			Transform powObject = null;
			float itemSelect = 0;
			
				// Fifty pickups are dropped within ±5 units. A roll above 40 of 0 to 100 picks
				// pickupType[0] (about 60%), otherwise pickupType[1].
				for (i=0;i<50;i++)
				{
					itemSelect = Random.Range(0f,100f);
					if (itemSelect > 40) powObject = (((GameManager)GameManager.getInstance()).pickupType[0]);
					else powObject = (((GameManager)GameManager.getInstance()).pickupType[1]);
					
					if (powObject)
					{
						pPos = transform.position+new Vector3(Random.Range(-5f,5f),0,Random.Range(-5f,5f));
						Instantiate(powObject, pPos, transform.rotation);
					}
				}
				
				if (textType)
				{
					Transform tObjecttext = null;
					scriptTextScore scorescript;
					
					tObjecttext = (Transform)Instantiate(textType, transform.position, Quaternion.Euler(90,0,0));
					scorescript = (scriptTextScore) tObjecttext.GetComponent(typeof(scriptTextScore));
					scorescript.setValue(scorevalue*GameManager.multiplier);
				}
			
			

			// Score is scorevalue times the current multiplier, cast to int; for example, 10000 ×
			// 2 adds 20000.
			GameManager.getInstance().addScore((int)(scorevalue*GameManager.multiplier), false);
			GameManager.getInstance().addKill(1);
		}
		
		{
		// The health bar is hidden and the camera rumbles for 2. The boss is then removed from
		// enemyManager before its GameObject is destroyed.
		GameObject camObj = (GameObject.FindGameObjectsWithTag("MainCamera"))[0];
		(((scriptCamera) camObj.GetComponent(typeof(scriptCamera)))).showBossHealth(false, 0);
		
		(((scriptCamera) camObj.GetComponent(typeof(scriptCamera)))).rumbleTimer = 2;
		}
		((GameManager)GameManager.getInstance()).enemyManager.Destroy(gameObject);
		Destroy(gameObject);
	}
}

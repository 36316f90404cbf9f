/*
 * Drives a multi-phase boss. InitBoss picks difficulty-tuned parameters, fills a 16-slot ring of
 * child ice rocks through a repeating invoke, and starts phase 0. Update then runs a string-keyed
 * state machine per phase and calls the Move and Rotate helpers, which steer the boss toward
 * moveTarget and reposition the rocks. The phases run in order: 0 is a spiral intro, 1 strafing
 * volleys and a spinning center barrage, 2 a steerable beam, 3 faster strafes and spin, 4 a second
 * beam, and 5 dashes with volleys until death. CheckPhase moves 1 to 2 below 80% health and 3 to 4
 * below 35%, and the beam phases end on timers. Damage lowers health and flashes a hit material
 * that Update later restores; at zero health it calls Die, which scatters effects, awards score
 * and destroys the boss.
 */
using UnityEngine;

[System.Serializable]
public class scriptBoss3 : MonoBehaviour {
	/// <summary>
	/// Starts at -1 from the constructor, and Damage ignores hits while health is at or below zero.
	/// </summary>
	public float health;
	/// <summary>
	/// Also sets the CheckPhase thresholds (80% and 35% of it) and each spawned rock's health,
	/// maxHealth/25.
	/// </summary>
	public float maxHealth;
	/// <summary>
	/// Die multiplies this by GameManager.multiplier and casts to int, truncating, so 10000 at 1.5
	/// gives 15000.
	/// </summary>
	public float scorevalue;
	public Transform explosion;
	public Transform textType;
	/// <summary>
	/// Captured in Start from the body renderer; Update compares the renderer's current material
	/// against it to detect a hit flash, then puts it back on body and arms.
	/// </summary>
	public Material mainMat;
	/// <summary>
	/// Counts frames the hit material has been shown since the last flash; Update restores mainMat
	/// once it reaches 6.
	/// </summary>
	public int hitShown;
	/// <summary>
	/// Frame countdown gating new flashes: Damage swaps in the hit material only when this is at or
	/// below zero.
	/// </summary>
	public int hitShownTimer;

	/// <summary>
	/// Selects the branch of Update; state is the step within it, compared as exact strings, so a
	/// state the current phase does not handle leaves the boss idle.
	/// </summary>
	public int phase;
	public string state;
	/// <summary>
	/// Counts up to phaseDuration. Several steps reuse the pair for different timers (spiral,
	/// center spin, beam windup and length, rock blend), so steps that time themselves reset both
	/// on entry.
	/// </summary>
	public float phaseTimer;
	public float phaseDuration;

	public float movementSpeed;
	public float maxSpeed;
	public float movementAcc;
	public float rotSpeed;
	public float turnSpeed;
	public float direction;
	public Vector3 dirvector;
	public float worldRange;
	/// <summary>
	/// Point the Move helpers steer toward; Update treats a distance under 1 unit as arrival.
	/// </summary>
	public Vector3 moveTarget;
	/// <summary>
	/// The boss's outer position mirrored through the origin (x and z negated), used as the far end
	/// of the strafing passes.
	/// </summary>
	public Vector3 helpTarget;

	public Transform[] shotTypes;
	/// <summary>
	/// Each firing branch recomputes shotDelay from pShotDelay and subtracts it per shot, so
	/// leftover time carries into the next interval.
	/// </summary>
	public float shotTimer;
	public float shotDelay;

	public Transform spawnType;
	public float spawnDelay;
	public int spawnCount;
	public float spawnWait;
	public float spawnTimer;

	public Transform beampoint;
	public Transform beamparts;
	float animationSpeed;
	float animationTimer;
	/// <summary>
	/// World position of the beam's end, which drifts toward the player instead of snapping to
	/// them.
	/// </summary>
	public Vector3 targetV;
	public float laserSpeed;
	public float laserSpeedMax;
	/// <summary>
	/// Radians per second laserDir may turn; reset on each beam frame to 6, or to the distance to
	/// the player when that is under 6.
	/// </summary>
	public float laserTurnSpeed;
	/// <summary>
	/// Unit direction the beam end travels, turned toward the player by a limited angle each frame.
	/// </summary>
	public Vector3 laserDir;

	public Transform icerockType;
	/// <summary>
	/// Sixteen slots allocated in InitBoss; the rock-positioning methods skip empty or destroyed
	/// slots.
	/// </summary>
	public Transform[] icerocks;
	/// <summary>
	/// Orbit angles in radians, advanced by IceRockMove1 at 1 and 0.5 per second and, in phase 4,
	/// by IceRockMove2.
	/// </summary>
	public float t1;
	public float t2;

	public Transform body;
	public Transform arms;

	/// <summary>
	/// Index 0 loops during beams, 1 plays per strafing or dash volley, and 2 plays once per
	/// center-barrage shot.
	/// </summary>
	public AudioClip[] clips;

	/// <summary>
	/// Difficulty-tuned values. InitBoss replaces them for difficulty 0, 1 and 3; any other
	/// difficulty keeps these numbers.
	/// </summary>
	private float pShotDelay = 1f;
	private int pShotCount = 12;
	private float pLaserSpeedMax = 10f;
	private int pSpawnCount = 6;
	private float pSpawnMargin = 15;
	private float pSpawnSpeed = 7;
	private float pRockRegen = 4f;
	private float pShotSpeed = 15f;

	/// <summary>
	/// Sets defaults. Unity's serialized values for the public fields replace them when the
	/// component loads, while private ones such as animationSpeed keep them.
	/// </summary>
	public scriptBoss3() {
		health = -1;
		maxHealth = -1;
		scorevalue = 10000;
		state = "target";
		phaseDuration = 10;
		movementSpeed = 2;
		maxSpeed = 12;
		movementAcc = 5.0f;
		rotSpeed = 2;
		turnSpeed = 45.0f;
		worldRange = 32;
		shotDelay = 0.3f;
		spawnDelay = 0.5f;
		spawnCount = 5;
		spawnWait = 2.0f;
		animationSpeed = 3;
		laserSpeed = 1;
		laserSpeedMax = 10;
		laserTurnSpeed = 1;
	}

	public virtual void Start () {
		direction = 0;
		mainMat = body.GetComponent<Renderer>().material;
	}

	/// <summary>
	/// Update's phase 0 calls Move0, which reads icerocks.Length, so this must run before the boss
	/// updates.
	/// </summary>
	public virtual void InitBoss () {
		phase = 0;
		state = "moveouter0";
		// The intro spiral in Move0 lasts 20 seconds.
		phaseDuration = 20.0f;
		phaseTimer = 0;

		int difficulty = GameManager.difficulty;

		if (difficulty == 0) {
			pShotDelay = 1.5f;
			pShotCount = 8;
			pLaserSpeedMax = 8;
			pSpawnCount = 4;
			pSpawnMargin = 12;
			pSpawnSpeed = 6;
			pRockRegen = 2;
			pShotSpeed = 10;
		} else if (difficulty == 1) {
			pShotDelay = 1.1f;
			pShotCount = 12;
			pLaserSpeedMax = 9;
			pSpawnCount = 5;
			pSpawnMargin = 14;
			pSpawnSpeed = 7;
			pRockRegen = 3.5f;
			pShotSpeed = 13;
		} else if (difficulty == 3) {
			pShotDelay = 0.9f;
			pShotCount = 14;
			pLaserSpeedMax = 11;
			pSpawnCount = 8;
			pSpawnMargin = 18;
			pSpawnSpeed = 8;
			pRockRegen = 5;
			pShotSpeed = 17;
		}

		icerocks = new Transform[16];
		
		// Calls SpawnRock every 0.005 s. Each call fills one slot, and the call that finds none
		// empty cancels the repeat, so 16 rocks take 17 calls.
		InvokeRepeating("SpawnRock", 0.005f, 0.005f);
		((scriptCamera)GameObject.FindGameObjectWithTag("MainCamera")
			.GetComponent(typeof(scriptCamera))).bossName
			.GetComponent<TextMesh>().text = "Frost Fist";
	}

	/// <summary>
	/// Fills only the first empty slot per call, with a rock parented to the boss at its position.
	/// The rock gets the difficulty's split settings and health maxHealth/25, so 1000 gives 40. A
	/// slot counts as empty when it is null or its rock has been destroyed, because destroyed Unity
	/// objects test false.
	/// </summary>
	public virtual void SpawnRock () {
		Transform icerock = null;

		for (int i = 0; i < icerocks.Length; i++) {
			if (!icerocks[i]) {
				icerock = (Transform)Instantiate(icerockType,transform.position,transform.rotation);
				icerocks[i] = icerock;
				icerock.parent = transform;
				icerock.localScale = new Vector3(1,1,1);
				((scriptBoss3Rock)icerock.GetComponent(typeof(scriptBoss3Rock))).boss = gameObject;
				((scriptBoss3Rock)icerock.GetComponent(typeof(scriptBoss3Rock))).childMargin = pSpawnMargin;
				((scriptBoss3Rock)icerock.GetComponent(typeof(scriptBoss3Rock))).childSpeed = pSpawnSpeed;
				((scriptBoss3Rock)icerock.GetComponent(typeof(scriptBoss3Rock))).iSplitChildren = pSpawnCount;
				((scriptBoss3Rock)icerock.GetComponent(typeof(scriptBoss3Rock))).regen = pRockRegen;
				((scriptEnemy)icerock.GetComponent(typeof(scriptEnemy))).health = (float)(maxHealth/25);
				((scriptEnemy)icerock.GetComponent(typeof(scriptEnemy))).healthMax = (float)(maxHealth/25);

				return;
			}
		}

		// Reached only when all 16 slots hold rocks.
		CancelInvoke("SpawnRock");
	}

	/// <summary>
	/// Each frame first runs the movement step for the current phase, then that phase's firing
	/// block, then the hit-flash and health-bar updates. The firing block therefore sees states
	/// entered this same frame, such as shotTimer reset to 0 on starting a strafe.
	/// </summary>
	public virtual void Update () {
		float d = 0;
		Vector3 v = Vector3.zero;
		float amount;
		Transform player = GameManager.getInstance().player;
		Transform shot = null;
		Vector3 playerPosition = player.position;
		// Flattened to y=0 so the beam steering and hit distance work on the ground plane.
		playerPosition.y = 0;
		int i;
		int j;
		float fl;
		int shotCount = pShotCount;

		// The direction indicator appears only after the intro. The animator speed set next is
		// pShotDelay/0.9 (about 1.11 at 1.0); phases 3 and 5 override it later in the frame with
		// 1/0.7 and 1/0.5.
		if (phase > 0) ((scriptCamera)GameObject.FindGameObjectWithTag("MainCamera")
			.GetComponent(typeof(scriptCamera))).showIndicator(true, transform.position);

		((Animator)GetComponentInChildren(typeof(Animator))).speed = 1.0f/(0.9f/pShotDelay);

		if (phase == 0) {
			if (state == "moveouter0") Move0();
		} else if (phase == 1) {
			// Phase 1 dives to (0,-10,15), rises to (0,0,33), makes two straight strafing passes,
			// slides aside, spins at the center, then picks a new outer point and repeats.
			if (state == "targetcenter1") {
				moveTarget = new Vector3(0,-10,15);
				state = "movecenter1";
			} else if (state == "movecenter1") {
				Move1();

				d = Vector3.Distance(transform.position, moveTarget);
				if (d < 1.0f) state = "targetouter1";
			} else if (state == "targetouter1") {
				moveTarget = new Vector3(0,0,33);
				state = "moveouter1";
			} else if (state == "moveouter1") {
				Move1();
				
				d = Vector3.Distance(transform.position, moveTarget);
				if (d < 1.0f) {
					// With the boss at about (0,0,33), helpTarget becomes (0,0,-33) and
					// Cross(position, up) normalizes to (-1,0,0), so the next target is (-8,0,33).
					helpTarget = new Vector3(-moveTarget.x,0,-moveTarget.z);
					state = "moveleft1";
					v = Vector3.Cross(transform.position, Vector3.up).normalized;
					moveTarget = transform.position + (v*8);
					// Called after state is set so that, past the health threshold, CheckPhase's
					// phase-2 state replaces it.
					CheckPhase();
				}
			} else if (state == "moveleft1") {
				Move1();
				
				d = Vector3.Distance(transform.position, moveTarget);
				if (d < 1.0f) {
					state = "moveleftacross1";
					shotTimer = 0;
					v = Vector3.Cross(helpTarget, Vector3.up).normalized;
					// Continuing the example, v is (1,0,0) and this pass ends at (-8,0,-33): a
					// straight firing run along x=-8 across the arena.
					moveTarget = helpTarget - (v*8);
					((Animator)GetComponentInChildren(typeof(Animator))).SetBool("Attack", true);
					((Animator)GetComponentInChildren(typeof(Animator))).Play ("Attack", -1, 0);
				}
			} else if (state == "moveleftacross1") {
				Move1();
				
				d = Vector3.Distance(transform.position, moveTarget);
				if (d < 1.0f) {
					state = "moveright1";
					v = Vector3.Cross(helpTarget, Vector3.up).normalized;
					// The return target is (8,0,-33), and helpTarget flips back to (0,0,33) for
					// the next pass.
					moveTarget = helpTarget + (v*8);
					helpTarget = new Vector3(-helpTarget.x,0,-helpTarget.z);
					((Animator)GetComponentInChildren(typeof(Animator))).SetBool("Attack", false);
					CheckPhase();
				}
			} else if (state == "moveright1") {
				Move1();
				
				d = Vector3.Distance(transform.position, moveTarget);
				if (d < 1.0f) {
					state = "moverightacross1";
					shotTimer = 0;
					v = Vector3.Cross(helpTarget, Vector3.up).normalized;
					// v is now (-1,0,0), so this pass fires along x=+8 toward (8,0,33).
					moveTarget = helpTarget - (v*8);
					((Animator)GetComponentInChildren(typeof(Animator))).SetBool("Attack", true);
					((Animator)GetComponentInChildren(typeof(Animator))).Play ("Attack", -1, 0);
				}
			} else if (state == "moverightacross1") {
				Move1();

				d = Vector3.Distance(transform.position, moveTarget);
				if (d < 1.0f) {
					v = Vector3.Cross(helpTarget, Vector3.up).normalized;
					// Afterwards the boss slides over to (-8,0,33) with the attack animation off.
					moveTarget = helpTarget + (v*8);
					((Animator)GetComponentInChildren(typeof(Animator))).SetBool("Attack", false);
					state = "moverightacross1b";
					CheckPhase();
				}
			} else if (state == "moverightacross1b") {
				Move1();

				d = Vector3.Distance(transform.position, moveTarget);
				if (d < 1.0f) {
					state = "targetcenter1b";
					CheckPhase();
				}
			} else if (state == "targetcenter1b") {
				moveTarget = new Vector3(0,0,0);
				state = "movecenter1b";
				// Rotate1b turns the boss to face the center in a single frame before it moves
				// there.
				Rotate1b();
			} else if (state == "movecenter1b") {
				Move1b();
				
				d = Vector3.Distance(transform.position, moveTarget);
				if (d < 1.0f) {
					state = "attackcenter1";
					// The spin lasts 5 seconds, and the barrage timer starts from 0.
					phaseTimer = 0;
					phaseDuration = 5;
					shotTimer = 0;
				}
			} else if (state == "attackcenter1") {
				Rotate1();
				
				if (phaseTimer < phaseDuration) phaseTimer += Time.deltaTime;
				else state = "targetouter1b";
			} else if (state == "targetouter1b") {
				// An angle in [0, π] places the point on the z ≥ 0 half of the radius-33 circle;
				// the cycle then resumes from moveouter1.
				fl = Random.Range(0.0f,Mathf.PI);
				moveTarget = new Vector3(Mathf.Cos(fl)*33, 0, Mathf.Sin(fl)*33);
				state = "moveouter1";
			}

			if (state == "moveleftacross1" || state == "moverightacross1") {
				shotDelay = 0.9f*pShotDelay;
				shotTimer += Time.deltaTime;
				
				if (shotTimer > shotDelay) {
					shotTimer -= shotDelay;
					
					((scriptCamera)GameObject.FindGameObjectWithTag("MainCamera")
						.GetComponent(typeof(scriptCamera))).rumbleTimer = 0.4f;
					shotCount = pShotCount;
					// j is an integer in [0, 360/shotCount) from Random.Range's int form. With 12
					// shots it is 0..29, and shot i leaves at j+30*i degrees from the direction to
					// the player, so each ring is randomly rotated. The division is integer, so 14
					// shots step 25 degrees.
					j = Random.Range(0,360/shotCount);
					
					i = 0;
					while (i < shotCount) {
						v = (player.transform.position-transform.position).normalized;
						v = Quaternion.Euler(0,j+(360/shotCount*i),0)*v;
						// Spawned 5 units ahead along the boss's travel direction plus 1.5 along
						// the shot's own direction, at 0.7x to 1.4x pShotSpeed.
						shot = (Transform)Instantiate(shotTypes[0],transform.position+((moveTarget-transform.position).normalized*5)+v.normalized*1.5f, Quaternion.LookRotation(v, Vector3.forward));
						((scriptBossShot3_1)shot.GetComponent(typeof(scriptBossShot3_1))).damage = 1.0f;
						((scriptBossShot3_1)shot.GetComponent(typeof(scriptBossShot3_1))).shotSpeed = Random.Range(pShotSpeed*0.7f,pShotSpeed*1.4f);

						i ++;
					}

					((Animator)GetComponentInChildren(typeof(Animator))).Play ("Attack", -1, 0);
					GetComponent<AudioSource>().clip = clips[1];
					GetComponent<AudioSource>().Play();
				}
			} else if (state == "attackcenter1") {
				// The barrage fires every 0.1*pShotDelay, but the timer runs only from 1 s to 4 s
				// of the 5 s spin. At pShotDelay 1.0 that gives about 30 shots.
				shotDelay = 0.1f*pShotDelay;
				
				if (phaseTimer > 1 && phaseTimer < phaseDuration - 1) shotTimer += Time.deltaTime;
				if (shotTimer > shotDelay) {
					shotTimer -= shotDelay;
					// Integer spread of -20 to 19 degrees around the player direction.
					j = Random.Range(-20,20);
					v = (player.transform.position-transform.position).normalized;
					v = Quaternion.Euler(0,j,0)*v;
					shot = (Transform)Instantiate(shotTypes[0],transform.position+(v.normalized*3.0f), Quaternion.LookRotation(v, Vector3.forward));
					((scriptBossShot3_1)shot.GetComponent(typeof(scriptBossShot3_1))).damage = 1.0f;
					((scriptBossShot3_1)shot.GetComponent(typeof(scriptBossShot3_1))).shotSpeed = Random.Range(pShotSpeed, pShotSpeed*2);

					GetComponent<AudioSource>().PlayOneShot(clips[2]);
				}
			}
		} else if (phase == 2) {
			// CheckPhase set a 5 s duration; this replaces it with a 4 s windup, during which the
			// rocks fold into a flat ring.
			if (state == "targettop2") {
				phaseDuration = 4.0f;
				phaseTimer = 0;
				state = "movetop2a";
				moveTarget = new Vector3(0,0,15);
				((Animator)GetComponentInChildren(typeof(Animator))).SetBool("Attack", false);
			} else if (state == "movetop2a") {
				Move2();

				if (phaseTimer < phaseDuration) phaseTimer += Time.deltaTime;
				else state = "movetop2b";

				// The beam animation starts in the last second of the windup.
				if (phaseDuration - phaseTimer < 1.0f)
					((Animator)GetComponentInChildren(typeof(Animator))).SetBool("BeamAttack", true);
			} else if (state == "movetop2b") {
				Move2();
				d = Vector3.Distance(transform.position, moveTarget);
				if (d < 1.0f) {
					// The beam end starts at the player's position, laserSpeed restarts at 1, and
					// the attack lasts 10 s.
					targetV = player.position;
					laserDir = targetV;
					laserSpeed = 1;
					state = "attacktop2";
					phaseDuration = 10.0f;
					phaseTimer = 0;
				}
			} else if (state == "attacktop2") {
				Move2();
				
				if (phaseTimer < phaseDuration) phaseTimer += Time.deltaTime;
				else {
					((ParticleSystem)beamparts.GetComponent(typeof(ParticleSystem))).enableEmission = false;

					// When the beam ends, the boss enters phase 3 with a 3 s timer that Move3 uses
					// to ease the rocks back out of the ring.
					phase = 3;
					state = "targetouter3";
					phaseTimer = 0;
					phaseDuration = 3.0f;

					((Animator)GetComponentInChildren(typeof(Animator))).SetBool("BeamAttack", false);
					GetComponent<AudioSource>().Stop();
				}
			}

			if (state == "attacktop2") {
				// Turns laserDir toward the player by at most deltaTime*laserTurnSpeed radians,
				// then advances the end point. The turn rate used here is the one set at the end
				// of the previous frame.
				fl = Time.deltaTime*laserTurnSpeed;
				laserDir = Vector3.RotateTowards(laserDir,playerPosition-targetV,fl,0).normalized;
				targetV += laserDir*Time.deltaTime*laserSpeed;
				
				LineRenderer lr = this.GetComponent(typeof(LineRenderer)) as LineRenderer;
				lr.enabled = true;
				lr.SetPosition(0, beampoint.position);
				lr.SetPosition(1, targetV);
				
				((ParticleSystem)beamparts.GetComponent(typeof(ParticleSystem))).enableEmission = true;
				beamparts.position = targetV;
				
				lr.SetColors(new Color(1, 1, 1, 1.0f), new Color(0.2f, 0.5f, 1.0f, 0.8f));
				lr.SetWidth(2f, 1.4f);
				
				// Scrolls the beam texture 3 units per second to animate it.
				animationTimer -= animationSpeed * Time.deltaTime;
				Vector2 textureOffset = new Vector2(animationTimer, 0);
				lr.material.SetTextureOffset("_MainTex", textureOffset);

				// The beam end speeds up by 2 units/s each second. Starting at 1 with the
				// difficulty's cap of 10 (8 to 11), it reaches full speed after 4.5 s.
				laserSpeed = Mathf.Clamp(laserSpeed + Time.deltaTime*2, 0, pLaserSpeedMax);
				
				// Within 6 units the turn limit equals the distance, so 2 units away allows 2
				// radians per second.
				laserTurnSpeed = 6.0f;
				d = Vector3.Distance(playerPosition, targetV);
				if (d < 6.0f) laserTurnSpeed = d;
				
				// Within 1 unit the player takes 3 damage and 2 freeze per second, scaled by frame
				// time.
				if (d < 1.0f) {
					amount = 3*Time.deltaTime;
					((scriptPlayer)player.GetComponent(typeof(scriptPlayer))).TakeDamage(amount);
					amount = 2*Time.deltaTime;
					((scriptPlayer)player.GetComponent(typeof(scriptPlayer))).Freeze(amount);
				}

				// Meanwhile the body turns toward the arena center at 180 degrees per second.
				v = (Vector3.zero-transform.position).normalized;
				transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.LookRotation(v,Vector3.up), 180*Time.deltaTime);

				// Restarts the beam loop clip whenever it finishes.
				if (!GetComponent<AudioSource>().isPlaying) {
					GetComponent<AudioSource>().clip = clips[0];
					GetComponent<AudioSource>().Play();
				}
			} else {
				// Outside the beam attack, the line renderer is hidden every frame.
				LineRenderer lr = this.GetComponent(typeof(LineRenderer)) as LineRenderer;
				lr.enabled = false;
			}
		} else if (phase == 3) {
			((Animator)GetComponentInChildren(typeof(Animator))).speed = 1.0f/0.7f;
			// Phase 3 repeats phase 1's passes and center spin without the dive. Volleys come
			// every 0.7*pShotDelay with faster shots, and the spin lasts 7 s at up to 600 degrees
			// per second.
			if (state == "targetouter3") {
				moveTarget = new Vector3(0,0,33);
				state = "moveouter3";
			} else if (state == "moveouter3") {
				Move3();
				
				d = Vector3.Distance(transform.position, moveTarget);
				if (d < 1.0f) {
					helpTarget = new Vector3(-moveTarget.x,0,-moveTarget.z);
					state = "moveleft3";
					v = Vector3.Cross(transform.position, Vector3.up).normalized;
					moveTarget = transform.position + (v*8);
					CheckPhase();
				}
			} else if (state == "moveleft3") {
				Move3();
				
				d = Vector3.Distance(transform.position, moveTarget);
				if (d < 1.0f) {
					state = "moveleftacross3";
					shotTimer = 0;
					v = Vector3.Cross(helpTarget, Vector3.up).normalized;
					moveTarget = helpTarget - (v*8);
					((Animator)GetComponentInChildren(typeof(Animator))).SetBool("Attack", true);
					((Animator)GetComponentInChildren(typeof(Animator))).Play ("Attack", -1, 0);
				}
			} else if (state == "moveleftacross3") {
				Move3();
				
				d = Vector3.Distance(transform.position, moveTarget);
				if (d < 1.0f) {
					state = "moveright3";
					v = Vector3.Cross(helpTarget, Vector3.up).normalized;
					moveTarget = helpTarget + (v*8);
					helpTarget = new Vector3(-helpTarget.x,0,-helpTarget.z);
					((Animator)GetComponentInChildren(typeof(Animator))).SetBool("Attack", false);
					CheckPhase();
				}
			} else if (state == "moveright3") {
				Move3();
				
				d = Vector3.Distance(transform.position, moveTarget);
				if (d < 1.0f) {
					state = "moverightacross3";
					v = Vector3.Cross(helpTarget, Vector3.up).normalized;
					moveTarget = helpTarget - (v*8);
					((Animator)GetComponentInChildren(typeof(Animator))).SetBool("Attack", true);
					((Animator)GetComponentInChildren(typeof(Animator))).Play ("Attack", -1, 0);
				}
			} else if (state == "moverightacross3") {
				Move3();
				
				d = Vector3.Distance(transform.position, moveTarget);
				if (d < 1.0f) {
					v = Vector3.Cross(helpTarget, Vector3.up).normalized;
					moveTarget = helpTarget + (v*8);
					((Animator)GetComponentInChildren(typeof(Animator))).SetBool("Attack", false);
					state = "moverightacross3b";
					CheckPhase();
				}
			} else if (state == "moverightacross3b") {
				Move3();
				
				d = Vector3.Distance(transform.position, moveTarget);
				if (d < 1.0f) {
					state = "targetcenter3b";
					CheckPhase();
				}
			} else if (state == "targetcenter3b") {
				moveTarget = new Vector3(0,0,0);
				state = "movecenter3b";
				Rotate1b();
			} else if (state == "movecenter3b") {
				Move1b();
				
				d = Vector3.Distance(transform.position, moveTarget);
				if (d < 1.0f) {
					// The barrage window is 1 s to 6 s of the 7 s spin.
					state = "attackcenter3";
					phaseTimer = 0;
					phaseDuration = 7;
					shotTimer = 0;
				}
			} else if (state == "attackcenter3") {
				Rotate3();
				
				if (phaseTimer < phaseDuration) phaseTimer += Time.deltaTime;
				else state = "targetouter3b";
			} else if (state == "targetouter3b") {
				fl = Random.Range(0.0f,Mathf.PI);
				moveTarget = new Vector3(Mathf.Cos(fl)*33, 0, Mathf.Sin(fl)*33);
				state = "moveouter3";
			}

			if (state == "moveleftacross3" || state == "moverightacross3") {
				shotDelay = 0.7f*pShotDelay;
				shotTimer += Time.deltaTime;
				
				if (shotTimer > shotDelay) {
					shotTimer -= shotDelay;
					
					((scriptCamera)GameObject.FindGameObjectWithTag("MainCamera")
						.GetComponent(typeof(scriptCamera))).rumbleTimer = 0.4f;
					shotCount = pShotCount;
					j = Random.Range(0,360/shotCount);
					
					i = 0;
					while (i < shotCount) {
						v = (player.transform.position-transform.position).normalized;
						v = Quaternion.Euler(0,j+(360/shotCount*i),0)*v;
						shot = (Transform)Instantiate(shotTypes[0],transform.position+((moveTarget-transform.position).normalized*5)+v.normalized*1.5f, Quaternion.LookRotation(v, Vector3.forward));
						((scriptBossShot3_1)shot.GetComponent(typeof(scriptBossShot3_1))).damage = 1.0f;
						((scriptBossShot3_1)shot.GetComponent(typeof(scriptBossShot3_1))).shotSpeed = Random.Range(pShotSpeed,pShotSpeed*2);

						i ++;
					}

					((Animator)GetComponentInChildren(typeof(Animator))).Play ("Attack", -1, 0);
					GetComponent<AudioSource>().clip = clips[1];
					GetComponent<AudioSource>().Play();
				}
			} else if (state == "attackcenter3") {
				// Shots come every 0.08*pShotDelay, spread -30 to 29 degrees, at 1.3x to 2.6x
				// pShotSpeed.
				shotDelay = 0.08f*pShotDelay;
				
				if (phaseTimer > 1 && phaseTimer < phaseDuration - 1) shotTimer += Time.deltaTime;
				if (shotTimer > shotDelay) {
					shotTimer -= shotDelay;
					j = Random.Range(-30,30);
					v = (player.transform.position-transform.position).normalized;
					v = Quaternion.Euler(0,j,0)*v;
					shot = (Transform)Instantiate(shotTypes[0],transform.position+(v.normalized*3.0f), Quaternion.LookRotation(v, Vector3.forward));
					((scriptBossShot3_1)shot.GetComponent(typeof(scriptBossShot3_1))).damage = 1.0f;
					((scriptBossShot3_1)shot.GetComponent(typeof(scriptBossShot3_1))).shotSpeed = Random.Range(pShotSpeed*1.3f, pShotSpeed*2.6f);

					GetComponent<AudioSource>().PlayOneShot(clips[2]);
				}
			}
		} else if (phase == 4) {
			// Phase 4 repeats phase 2's windup and beam, and IceRockMove2 also spins the rock ring
			// faster.
			if (state == "targettop4") {
				phaseDuration = 4.0f;
				phaseTimer = 0;
				state = "movetop4a";
				moveTarget = new Vector3(0,0,15);
			} else if (state == "movetop4a") {
				Move2();
				
				if (phaseTimer < phaseDuration) phaseTimer += Time.deltaTime;
				else state = "movetop4b";

				if (phaseDuration - phaseTimer < 1.0f)
					((Animator)GetComponentInChildren(typeof(Animator))).SetBool("BeamAttack", true);
			} else if (state == "movetop4b") {
				Move2();

				d = Vector3.Distance(transform.position, moveTarget);
				if (d < 1.0f) {
					targetV = player.position;
					laserDir = targetV;
					laserSpeed = 1;
					state = "attacktop4";
					phaseDuration = 10.0f;
					phaseTimer = 0;
					((Animator)GetComponentInChildren(typeof(Animator))).SetBool("BeamAttack", true);
				}
			} else if (state == "attacktop4") {
				Move2();
				
				if (phaseTimer < phaseDuration) phaseTimer += Time.deltaTime;
				else {
					((ParticleSystem)beamparts.GetComponent(typeof(ParticleSystem))).enableEmission = false;
					// After the 10 s beam, phase 5 starts with a 2 s timer that Move5 uses to ease
					// the rocks back.
					phaseTimer = 0;
					phaseDuration = 2.0f;
					phase = 5;
					state = "targetouter5a";
					((Animator)GetComponentInChildren(typeof(Animator))).SetBool("BeamAttack", false);
					GetComponent<AudioSource>().Stop();
				}
			}

			if (state == "attacktop4") {
				fl = Time.deltaTime*laserTurnSpeed;
				laserDir = Vector3.RotateTowards(laserDir,playerPosition-targetV,fl,0).normalized;
				targetV += laserDir*Time.deltaTime*laserSpeed;
				
				LineRenderer lr = this.GetComponent(typeof(LineRenderer)) as LineRenderer;
				lr.enabled = true;
				lr.SetPosition(0, beampoint.position);
				lr.SetPosition(1, targetV);
				
				((ParticleSystem)beamparts.GetComponent(typeof(ParticleSystem))).enableEmission = true;
				beamparts.position = targetV;
				
				lr.SetColors(new Color(1, 1, 1, 1.0f), new Color(0.2f, 0.5f, 1.0f, 0.8f));
				lr.SetWidth(2f, 1.4f);
				
				animationTimer -= animationSpeed * Time.deltaTime;
				Vector2 textureOffset = new Vector2(animationTimer, 0);
				lr.material.SetTextureOffset("_MainTex", textureOffset);

				laserSpeed = Mathf.Clamp(laserSpeed + Time.deltaTime*2, 0, pLaserSpeedMax);
				
				laserTurnSpeed = 6.0f;
				d = Vector3.Distance(playerPosition, targetV);
				if (d < 6.0f) laserTurnSpeed = d;
				
				if (d < 1.0f) {
					amount = 3*Time.deltaTime;
					((scriptPlayer)player.GetComponent(typeof(scriptPlayer))).TakeDamage(amount);
					amount = 2*Time.deltaTime;
					((scriptPlayer)player.GetComponent(typeof(scriptPlayer))).Freeze(amount);
				}
				
				v = (Vector3.zero-transform.position).normalized;
				transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.LookRotation(v,Vector3.up), 180*Time.deltaTime);
				
				if (!GetComponent<AudioSource>().isPlaying) {
					GetComponent<AudioSource>().clip = clips[0];
					GetComponent<AudioSource>().Play();
				}
			} else {
				LineRenderer lr = this.GetComponent(typeof(LineRenderer)) as LineRenderer;
				lr.enabled = false;
			}
		} else if (phase == 5) {
			((Animator)GetComponentInChildren(typeof(Animator))).speed = 1.0f/0.5f;
			// Nothing in this class leaves phase 5. The boss dashes between points on the
			// radius-33 circle, firing, until Die.
			if (state == "targetouter5a") {
				moveTarget = new Vector3(0,0,33);
				state = "moveouter5a";
			} else if (state == "moveouter5a") {
				Move5();
				
				d = Vector3.Distance(transform.position, moveTarget);
				if (d < 1.0f) state = "targetouter5";
			} else if (state == "targetouter5") {
				// Redraws until the point is at least 40 units away. The boss stands within 1 unit
				// of the circle, so far points always exist and the loop ends.
				while (Vector3.Distance(transform.position, moveTarget) < 40) {
					fl = Random.Range(0.0f,Mathf.PI*2);
					moveTarget = new Vector3(Mathf.Cos(fl)*33, 0, Mathf.Sin(fl)*33);
				}
				state = "moveouter5";
			} else if (state == "moveouter5") {
				Move5();
				
				d = Vector3.Distance(transform.position, moveTarget);
				if (d < 1.0f) state = "targetouter5";
			}

			// The attack animation stays on while dashing, with a ring every 0.5*pShotDelay
			// seconds.
			if (state == "moveouter5") {
				((Animator)GetComponentInChildren(typeof(Animator))).SetBool("Attack", true);
				
				shotTimer += Time.deltaTime;
				shotDelay = 0.5f*pShotDelay;
				if (shotTimer > shotDelay) {
					shotTimer -= shotDelay;
					
					((scriptCamera)GameObject.FindGameObjectWithTag("MainCamera")
						.GetComponent(typeof(scriptCamera))).rumbleTimer = 0.4f;
					shotCount = pShotCount;
					j = Random.Range(0,360/shotCount);
					
					i = 0;
					while (i < shotCount) {
						v = (player.transform.position-transform.position).normalized;
						v = Quaternion.Euler(0,j+(360/shotCount*i),0)*v;
						shot = (Transform)Instantiate(shotTypes[0],transform.position+((moveTarget-transform.position).normalized*5)+v.normalized*1.5f, Quaternion.LookRotation(v, Vector3.forward));
						((scriptBossShot3_1)shot.GetComponent(typeof(scriptBossShot3_1))).damage = 1.0f;
						((scriptBossShot3_1)shot.GetComponent(typeof(scriptBossShot3_1))).shotSpeed = Random.Range(pShotSpeed*1.3f,pShotSpeed*2.6f);

						i ++;
					}

					((Animator)GetComponentInChildren(typeof(Animator))).Play ("Attack", -1, 0);
					GetComponent<AudioSource>().clip = clips[1];
					GetComponent<AudioSource>().Play();
				}
			}
		}

		// After Damage swaps in the hit material, each of the next 6 frames adds 3 to
		// hitShownTimer while the line below takes 1, reaching 12. The 7th frame restores mainMat,
		// and the countdown lets a new flash start from about the 18th frame.
		if (mainMat != body.GetComponent<Renderer>().material) {
			if (hitShown < 6) {
				hitShown ++;
				hitShownTimer += 3;
			} else {
				(body.GetComponent<Renderer>()).material = mainMat;
				(arms.GetComponent<Renderer>()).material = mainMat;
			}
		}
		// Decrements every frame and goes negative while idle; Damage only tests for at or below
		// zero.
		hitShownTimer --;

		// The boss bar shows health/maxHealth, so 300 of 1000 shows 0.3.
		GameObject mainCamera = GameObject.FindGameObjectsWithTag("MainCamera")[0];
		((scriptCamera)mainCamera.GetComponent(typeof(scriptCamera))).showBossHealth(true,(float)(health/maxHealth));
	}

	/// <summary>
	/// t runs from 0 to 1 over phaseDuration. The target makes 1.5 turns from -90 degrees at depth
	/// -10 while the radius shrinks from 35 to 15 and speed falls from 17 to 5; at t=0.5 the radius
	/// is 25 and speed 11. The boss chases this moving target, turning at 90 degrees per second,
	/// rather than tracing the curve exactly.
	/// </summary>
	public virtual void Move0 () {
		Vector3 n;
		float t = phaseTimer/phaseDuration;
		float r = 15 + (1.0f-t)*20.0f;

		moveTarget = new Vector3(Mathf.Cos(t*Mathf.PI*3-(Mathf.PI*0.5f))*r, -10,Mathf.Sin(t*Mathf.PI*3-(Mathf.PI*0.5f))*r);
		movementSpeed = 17.0f - (t*12f);

		Vector3 translate = movementSpeed*Time.deltaTime*((moveTarget-transform.position).normalized);
		transform.Translate(translate,Space.World);

		n = (moveTarget-transform.position).normalized;
		transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.LookRotation(n,Vector3.up), 90*Time.deltaTime);

		IceRockMove1();

		Debug.DrawLine(transform.position, moveTarget, Color.red);

		// When the 20 s timer runs out, phase 1 starts at its targetcenter1 step.
		if (phaseTimer < phaseDuration) phaseTimer += Time.deltaTime;
		else {
			phase = 1;
			state = "targetcenter1";
		}
	}

	/// <summary>
	/// Speeds up by movementAcc per second while the target is farther than the current speed (over
	/// a second away) and slows at half that rate when closer, clamped to 0..maxSpeed. At defaults,
	/// going from 2 to 12 takes 2 s.
	/// </summary>
	public virtual void Move1 () {
		Vector3 n;

		if (Vector3.Distance(transform.position, moveTarget) > movementSpeed) movementSpeed = Mathf.Clamp(movementSpeed + movementAcc*Time.deltaTime,0,maxSpeed);
		else if (Vector3.Distance(transform.position, moveTarget) < movementSpeed) movementSpeed = Mathf.Clamp(movementSpeed - movementAcc*0.5f*Time.deltaTime,0,maxSpeed);
		
		Vector3 translate = movementSpeed*Time.deltaTime*((moveTarget-transform.position).normalized);
		transform.Translate(translate,Space.World);

		n = (moveTarget-transform.position).normalized;
		// Facing is left unchanged while heading to exactly (0,0,33).
		if (moveTarget != new Vector3(0,0,33)) transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.LookRotation(n,Vector3.up), 180*Time.deltaTime);

		IceRockMove1();
	}

	/// <summary>
	/// Same speed control as Move1, capped at maxSpeed/1.2 (10 at the default 12).
	/// </summary>
	public virtual void Move1b () {
		Vector3 n;
		
		if (Vector3.Distance(transform.position, moveTarget) > movementSpeed) movementSpeed = Mathf.Clamp(movementSpeed + movementAcc*Time.deltaTime,0,maxSpeed/1.2f);
		else if (Vector3.Distance(transform.position, moveTarget) < movementSpeed) movementSpeed = Mathf.Clamp(movementSpeed - movementAcc*0.5f*Time.deltaTime,0,maxSpeed/1.2f);
		
		Vector3 translate = movementSpeed*Time.deltaTime*((moveTarget-transform.position).normalized);
		transform.Translate(translate,Space.World);
		
		n = (moveTarget-transform.position).normalized;
		transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.LookRotation(n,Vector3.up), 180*Time.deltaTime);
		
		IceRockMove1();
	}

	/// <summary>
	/// Places each rock on a radius-1 sphere in the boss's local space. With a = t1 + i*2π/16 and b
	/// = t2 + 3.5*i*2π/16, the point is (cos a sin b, sin a, cos a cos b), so rocks spread by index
	/// and drift as t1 and t2 advance. It writes absolute positions, which later helpers in the
	/// same frame blend from.
	/// </summary>
	public virtual void IceRockMove1 () {
		float r = (Mathf.PI*2)/icerocks.Length;
		float r2 = 1.0f;
		
		for (int i = 0; i < icerocks.Length; i ++) {
			if (!icerocks[i]) continue;
			icerocks[i].localPosition = new Vector3(Mathf.Cos(t1+i*r)*Mathf.Sin(t2+(i*r*3.5f))*r2,Mathf.Sin(t1+i*r)*r2,Mathf.Cos(t1+i*r)*Mathf.Cos(t2+(i*r*3.5f))*r2);
		}
		t1 += Time.deltaTime;
		t2 += Time.deltaTime*0.5f;
	}

	/// <summary>
	/// The spin rate ramps linearly to 400 degrees per second over the first 30% of phaseDuration,
	/// holds, then ramps to 0 over the last 30%. With 5 s, both 0.75 s and 4.25 s give 200.
	/// </summary>
	public virtual void Rotate1 () {
		float d;
		if (phaseTimer < phaseDuration*0.3f) d = (phaseTimer/(phaseDuration*0.3f))*400;
		else if (phaseTimer > phaseDuration*0.7f) d = (1-((phaseTimer-(phaseDuration*0.7f))/(phaseDuration*0.3f)))*400;
		else d = 400;
		transform.Rotate(new Vector3(0,d*Time.deltaTime,0));

		IceRockMove1();
	}

	/// <summary>
	/// A 360-degree step covers any angle, so this snaps the facing to the target at once.
	/// </summary>
	public virtual void Rotate1b () {
		Vector3 n;
		
		n = (moveTarget-transform.position).normalized;
		transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.LookRotation(n,Vector3.up), 360.0f);
	}

	/// <summary>
	/// Brakes at the full movementAcc and always turns to face -z at 45 degrees per second, which
	/// faces the center from (0,0,15). It then blends the rocks toward the flat ring.
	/// </summary>
	public virtual void Move2 () {
		Vector3 n;

		if (Vector3.Distance(transform.position, moveTarget) > movementSpeed) movementSpeed = Mathf.Clamp(movementSpeed + movementAcc*Time.deltaTime,0,maxSpeed);
		else if (Vector3.Distance(transform.position, moveTarget) < movementSpeed) movementSpeed = Mathf.Clamp(movementSpeed - movementAcc*Time.deltaTime,0,maxSpeed);
	
		Vector3 translate = movementSpeed*Time.deltaTime*((moveTarget-transform.position).normalized);
		transform.Translate(translate,Space.World);
		
		n = (moveTarget-transform.position).normalized;
		transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.LookRotation(new Vector3(0,0,-1),Vector3.up), 45*Time.deltaTime);

		IceRockMove1();
		IceRockMove2();
	}

	/// <summary>
	/// Moves each rock the fraction fl of the way from where IceRockMove1 just put it toward a flat
	/// radius-1.5 ring. fl is phaseTimer/phaseDuration during the windup (0.25 at 1 s of 4) and 1
	/// while approaching and firing. Because IceRockMove1 rewrites the positions first, the blend
	/// does not compound across frames.
	/// </summary>
	public virtual void IceRockMove2 () {
		float fl = phaseTimer/phaseDuration;
		if (state == "movetop2b" || state == "attacktop2") fl = 1;
		if (state == "movetop4b" || state == "attacktop4") fl = 1;

		float r = (Mathf.PI*2)/icerocks.Length;
		float r2 = 1.5f;
		Vector3 v = Vector3.zero;

		for (int i = 0; i < icerocks.Length; i ++) {
			if (!icerocks[i]) continue;
			v = new Vector3(Mathf.Cos(t1+i*r)*r2,0,Mathf.Sin(t1+i*r)*r2);
			icerocks[i].localPosition = icerocks[i].localPosition + ((v-icerocks[i].localPosition)*fl);
		}

		// Adding 3 to IceRockMove1's 1 turns the ring at 4 radians per second in phase 4.
		if (phase == 4) t1 += Time.deltaTime*3;
	}

	/// <summary>
	/// Like Move1, but faces -z at 45 degrees per second when headed for (0,0,33). It advances
	/// phaseTimer so IceRockMove3 can ease the rocks out of the ring after the beam.
	/// </summary>
	public virtual void Move3 () {
		Vector3 n;
		
		if (Vector3.Distance(transform.position, moveTarget) > movementSpeed) movementSpeed = Mathf.Clamp(movementSpeed + movementAcc*Time.deltaTime,0,maxSpeed);
		else if (Vector3.Distance(transform.position, moveTarget) < movementSpeed) movementSpeed = Mathf.Clamp(movementSpeed - movementAcc*Time.deltaTime*0.5f,0,maxSpeed);
		
		Vector3 translate = movementSpeed*Time.deltaTime*((moveTarget-transform.position).normalized);
		transform.Translate(translate,Space.World);
		
		n = (moveTarget-transform.position).normalized;
		if (moveTarget == new Vector3(0,0,33)) transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.LookRotation(new Vector3(0,0,-1),Vector3.up), 45*Time.deltaTime);
		else transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.LookRotation(n,Vector3.up), 180*Time.deltaTime);

		if (phaseTimer < phaseDuration) phaseTimer += Time.deltaTime;

		IceRockMove1();
		IceRockMove3();
	}

	/// <summary>
	/// Reverses IceRockMove2 with fl = 1 - phaseTimer/phaseDuration. Right after a beam the rocks
	/// sit on the ring, and over the 3 s (phase 3) or 2 s (phase 5) timer they return to the
	/// sphere.
	/// </summary>
	public virtual void IceRockMove3 () {
		float fl = 1-(phaseTimer/phaseDuration);

		float r = (Mathf.PI*2)/icerocks.Length;
		float r2 = 1.5f;
		Vector3 v = Vector3.zero;
		
		for (int i = 0; i < icerocks.Length; i ++) {
			if (!icerocks[i]) continue;
			v = new Vector3(Mathf.Cos(t1+i*r)*r2,0,Mathf.Sin(t1+i*r)*r2);
			icerocks[i].localPosition = icerocks[i].localPosition + ((v-icerocks[i].localPosition)*fl);
		}
	}

	/// <summary>
	/// Rotate1's profile with a 600-degree-per-second peak; over the 7 s spin each ramp takes 2.1
	/// s.
	/// </summary>
	public virtual void Rotate3 () {
		float d;
		if (phaseTimer < phaseDuration*0.3f) d = (phaseTimer/(phaseDuration*0.3f))*600;
		else if (phaseTimer > phaseDuration*0.7f) d = (1-((phaseTimer-(phaseDuration*0.7f))/(phaseDuration*0.3f)))*600;
		else d = 600;
		transform.Rotate(new Vector3(0,d*Time.deltaTime,0));
		
		IceRockMove1();
	}

	/// <summary>
	/// Move1's control with acceleration and cap raised 1.2x (6 per second and 14.4 at defaults).
	/// It turns at 360 degrees per second except toward (0,0,33) and advances phaseTimer for
	/// IceRockMove3.
	/// </summary>
	public virtual void Move5 () {
		Vector3 n;
		
		if (Vector3.Distance(transform.position, moveTarget) > movementSpeed) movementSpeed = Mathf.Clamp(movementSpeed + movementAcc*Time.deltaTime*1.2f,0,maxSpeed*1.2f);
		else if (Vector3.Distance(transform.position, moveTarget) < movementSpeed) movementSpeed = Mathf.Clamp(movementSpeed - movementAcc*Time.deltaTime*1.2f,0,maxSpeed*1.2f);
		
		Vector3 translate = movementSpeed*Time.deltaTime*((moveTarget-transform.position).normalized);
		transform.Translate(translate,Space.World);
		
		n = (moveTarget-transform.position).normalized;
		if (moveTarget != new Vector3(0,0,33)) transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.LookRotation(n,Vector3.up), 360*Time.deltaTime);

		if (phaseTimer < phaseDuration) phaseTimer += Time.deltaTime;

		IceRockMove1();
		IceRockMove3();
	}

	/// <summary>
	/// Ignores hits at or below zero health, which covers both the constructor's -1 and a boss
	/// already dying. Health drops on every hit, but the hit material goes onto body and arms only
	/// when no flash is pending.
	/// </summary>
	public virtual void Damage (float pfDamage, Transform shot) {
		if (health <= 0) return;

		Material hitMat = null;

		health -= pfDamage;
		if (hitShownTimer <= 0) {
			hitShown = 0;
			hitShownTimer = 0;

			hitMat = Resources.Load("hitMaterial") as Material;
			body.GetComponent<Renderer>().material = hitMat;
			arms.GetComponent<Renderer>().material = hitMat;
		}
		// Later hits return at the first check, so Die runs once.
		if (health <= 0) Die(true);
	}

	/// <summary>
	/// In this class it is called only at the ends of strafing legs, so a boss past a threshold
	/// still finishes its current leg. It overwrites the state Update just set.
	/// </summary>
	public virtual void CheckPhase () {
		if (phase == 1) {
			if (health < maxHealth*0.8f) {
				phase = 2;
				state = "targettop2";
				phaseDuration = 5.0f;
				phaseTimer = 0;
			}
		}
		if (phase == 3) {
			if (health < maxHealth*0.35f) {
				phase = 4;
				state = "targettop4";
				phaseDuration = 5.0f;
				phaseTimer = 0;
			}
		}
	}

	/// <summary>
	/// Spawns 15 explosions within 4 units, restarted with start delays from 0 to 0.7 s so they go
	/// off in sequence. With withScore it also drops 50 pickups, shows the score text, and adds
	/// score and a kill.
	/// </summary>
	public virtual void Die (bool withScore) {
		int i;
		Vector3 v;
		Transform trans;
		Transform type;
		float r;
		scriptTextScore psScoreText;

		if (explosion) {
			i = 0;
			while (i < 15) {
				v = transform.position + new Vector3(Random.Range(-4.0f,4.0f),0,Random.Range(-4.0f,4.0f));
				trans = (Transform)Instantiate(explosion,v,transform.rotation);
				((ParticleSystem)trans.GetComponent(typeof(ParticleSystem))).Stop();
				((ParticleSystem)trans.GetComponent(typeof(ParticleSystem))).startDelay = 0.05f*i;
				((ParticleSystem)trans.GetComponent(typeof(ParticleSystem))).Play();
				i ++;
			}
		}
		
		AudioClip explode = Resources.Load("bossexplosion") as AudioClip;
		AudioSource.PlayClipAtPoint(explode, transform.position);

		if (withScore) {
			type = null;
			i = 0;
			while (i < 50) {
				r = Random.Range(0.0f,100.0f);
				// r lies in [0,100], and r <= 40 picks index 1, so about 40% of draws; a missing
				// type at either index skips that pickup.
				if (r <= 40) type = GameManager.getInstance().pickupType[1];
				else type = GameManager.getInstance().pickupType[0];
				if (type) {
					v = transform.position + new Vector3(Random.Range(-5.0f,5.0f),0,Random.Range(-5.0f,5.0f));
					Instantiate(type,v,transform.rotation);
				}
				i ++;
			}

			if (textType) {
				// Rotated 90 degrees about x so the text lies flat on the ground plane.
				trans = (Transform)Instantiate(textType,transform.position,Quaternion.Euler(90,0,0));
				psScoreText = trans.GetComponent(typeof(scriptTextScore)) as scriptTextScore;
				psScoreText.setValue(scorevalue*GameManager.multiplier);
			}
			
			GameManager.getInstance().addScore((int)(scorevalue*GameManager.multiplier),false);
			GameManager.getInstance().addKill(1);
		}

		GameObject mainCamera = GameObject.FindGameObjectsWithTag("MainCamera")[0];
		((scriptCamera)mainCamera.GetComponent(typeof(scriptCamera))).showBossHealth(false,0);
		((scriptCamera)mainCamera.GetComponent(typeof(scriptCamera))).rumbleTimer = 2.0f;

		((scriptCamera)GameObject.FindGameObjectWithTag("MainCamera")
			.GetComponent(typeof(scriptCamera))).showIndicator(false,transform.position);

		// Unity's Destroy takes effect at the end of the frame, so the following call still runs
		// and clears the remaining enemies.
		GameManager.getInstance().enemyManager.Destroy(gameObject);
		Destroy(this.gameObject);
		GameManager.getInstance().enemyManager.killAllEnemies();
	}

	public virtual void Main () {
	}
}

/*
 * Runs a five-phase boss fight. InitBoss applies difficulty tuning and starts phase 1. Update then
 * acts each frame according to an integer phase and a string state, and Damage and Die end the
 * fight. Health falling below 66% and then 36% of maxHealth moves phases 1→2 and 3→4, while phases
 * 2 and 4 are timed invulnerable windows of 15 and 18 seconds that lead on to 3 and 5. Each phase
 * calls its own Move method for position and yaw, fires shots from per-stream timers, and spawns
 * enemies from arms whose child scripts still report positive health. InitBoss, the phase-entry
 * code in Update and Damage all reset these shared timer arrays, using negative offsets to stagger
 * the first shots and spawns.
 */
using System;
using UnityEngine;

/// <summary>
/// Loops index arms, bones and the spawn arrays by fixed counts up to 8, and the shot arrays up to
/// 5, so each array needs at least that many entries.
/// </summary>
public class scriptBoss2 : MonoBehaviour
{
    /// <summary>
    /// Starts at -1, and Damage returns at once while health is at or below zero, so health must be
    /// set positive before any hit counts. maxHealth scales the phase thresholds and the health bar
    /// fraction.
    /// </summary>
    public float health = -1;
    public float maxHealth = -1;
    /// <summary>
    /// Multiplied by GameManager.multiplier in Die, then truncated to int for the score; 10000 at a
    /// multiplier of 1.5 gives 15000.
    /// </summary>
    public float scorevalue = 10000;
    public Transform explosion;
    public Transform textType;
    public Material mainMat;
    /// <summary>
    /// hitShown counts the frames the hit material has been shown, and the material is restored
    /// after 6. hitShownTimer gains 3 on each flash frame and loses 1 every frame, and a new flash
    /// starts only once it has fallen to zero or below.
    /// </summary>
    public int hitShown = 0;
    public int hitShownTimer = 0;

    /// <summary>
    /// Phase 0 idles. InitBoss sets 1, Damage moves 1→2 and 3→4, and Update's phase timers move 2→3
    /// and 4→5. state is compared by string value, so a state that no branch names makes that
    /// branch do nothing.
    /// </summary>
    public int phase = 0;
    public string state = "target";
    /// <summary>
    /// Used only by the timed phases 2 and 4, where it is reset to 0 and given 15 or 18 seconds on
    /// entry.
    /// </summary>
    public float phaseTimer = 0;
    public float phaseDuration = 10;

    /// <summary>
    /// Current travel speed in units per second. The Move methods speed it up and brake it within
    /// 0..maxSpeed (half of maxSpeed in Move3 and Move4), and it carries over between phases.
    /// </summary>
    public float movementSpeed = 2;
    public float maxSpeed = 12.0f;
    public float movementAcc = 5.0f;
    public float rotSpeed = 2;
    /// <summary>
    /// Signed yaw rate in degrees per second. It is also added to the yaw of each fired shot, or a
    /// quarter of it in phases 2 and 3.
    /// </summary>
    public float turnSpeed = 0;
    public float turnMaxSpeed = 20.0f;
    public float turnAcc = 10.0f;
    public int turnDir = 1;
    public int turnTarget = 1;
    public float direction = 0;
    public Vector3 dirvector;
    public float worldRange = 32;
    public Vector3 moveTarget = new Vector3(0, 0, 0);
    public float moveTimer = 0;

    /// <summary>
    /// arms[i] holds the Animator and a child arm script whose health gates spawning, and bones[i]
    /// is the transform that an enemy spawned by arm i ends up parented to.
    /// </summary>
    public Transform[] arms;
    public Transform[] bones;

    public Transform[] shotTypes;
    public float[] shotDelay;
    public float[] shotWait;
    /// <summary>
    /// Per shot stream: a timer that counts up to its delay, a wait subtracted from the timer
    /// whenever it is reset, and a yaw offset from the boss's facing.
    /// </summary>
    public float[] shotTimer;
    public float[] shotAngle;

    public Transform spawnType;
    public float[] spawnDelay;
    public float[] spawnWait;
    /// <summary>
    /// Per arm, with the same roles as the shot arrays: timer, delay, wait and yaw offset for
    /// spawned enemies.
    /// </summary>
    public float[] spawnTimer;
    public float[] spawnAngle;

    /// <summary>
    /// Its particle emission is switched on for the invulnerable phases 2 and 4 and off when they
    /// end.
    /// </summary>
    public Transform fireRing;

    public AudioClip[] clips;

    /// <summary>
    /// Difficulty tuning. These initial values stay in use when difficulty is none of 0, 1 or 3.
    /// pRingDelay sets the shot interval in phases 2 and 4, and pShotDelay sets it in the others.
    /// </summary>
    private float pShotDelay = 4.0f;
    private float pSpawnDelay = 10.0f;
    private float pSpawnLifetime = 20.0f;
    private float pSpawnMaxSpeed = 8.0f;
    private float pSpawnHealth = 100.0f;
    private float pRingDelay = 1.0f;

    // Use this for initialization
    public void Start()
    {
        // The cached material is also the reference Update compares against to detect and end a
        // hit flash.
        direction = 0;
        // cache your material component for better performance        
        mainMat = GetComponent<Renderer>().material;
    }

    /// <summary>
    /// Must run before the fight starts, since phase stays 0 (idle) until it does. The timer
    /// offsets use += and -=, so a second call shifts every first spawn and shot again.
    /// </summary>
    public void InitBoss()
    {
        phase = 1;
        state = "targetcenter1";
        turnMaxSpeed = 50;
        turnAcc = 25;

        // Difficulty 2, or any value not listed, keeps the field defaults. Difficulty 3 also
        // raises turnMaxSpeed and turnAcc.
        int diff = GameManager.difficulty;
        if (diff == 0)
        {
            pShotDelay = 6.0f;
            pSpawnDelay = 12.0f;
            pSpawnLifetime = 10;
            pSpawnMaxSpeed = 6.0f;
            pSpawnHealth = 70;
            pRingDelay = 2.0f;
        }
        else if (diff == 1)
        {
            pShotDelay = 5.0f;
            pSpawnDelay = 11.0f;
            pSpawnLifetime = 16;
            pSpawnMaxSpeed = 7.0f;
            pSpawnHealth = 85;
            pRingDelay = 1.2f;
        }
        else if (diff == 3)
        {
            pShotDelay = 3.0f;
            pSpawnDelay = 9.0f;
            pSpawnLifetime = 22;
            pSpawnMaxSpeed = 9.0f;
            pSpawnHealth = 110;
            turnMaxSpeed = 60;
            turnAcc = 35;
            pRingDelay = 0.8f;
        }

        for (int i = 0; i < shotDelay.Length; i++)
            shotDelay[i] = pShotDelay;

        for (int i = 0; i < spawnDelay.Length; i++)
            spawnDelay[i] = pSpawnDelay;

        // Leaves each spawn timer at old value minus spawnWait plus delay minus 1. From a timer of
        // 0 with a wait of 2 and a delay of 10 it becomes 7, so that arm first spawns 3 counted
        // seconds later.
        for (int i = 0; i < 8; i++)
        {
            spawnTimer[i] -= spawnWait[i];
            spawnTimer[i] += (spawnDelay[i] - 1);
        }
        // Shot timers start at minus their wait (on top of any preset value), so from 0 stream i
        // first fires after shotWait[i] + shotDelay[i] seconds.
        for (int i = 0; i < 5; i++)
            shotTimer[i] -= shotWait[i];

        GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
        ((TextMesh)((scriptCamera)cam.GetComponent(typeof(scriptCamera))).bossName.GetComponent(typeof(TextMesh))).text = "Forgy McForgeface";
    }
    // Update is called once per frame
    public void Update()
    {
        float delta = 0.0f;

        Transform player = GameManager.getInstance().player;
        Transform shot = null;
        Vector3 pos = new Vector3();
        Transform newenemy = null;
        int i = 0;
        int j = 0;
        int maxShot = 1;
        float fAngle = 0;

        // Nothing happens in phase 0, so the boss stays idle until InitBoss.
        if (phase == 0) { }
        else if (phase == 1)
        {
            // This branch only switches the state. The check below runs afterwards in the same
            // frame, so spawning and shooting start on the very frame the state becomes
            // movecenter1.
            if (state == "targetcenter1")
            {
                moveTarget = new Vector3(0, 0, 0);
                state = "movecenter1";

                for (i = 0; i <= 1; i++)
                    arms[i].GetComponent<Animator>().SetTrigger("Born");
            }
            else if (state == "movecenter1")
                Move1();

            if (state == "movecenter1")
            {
                //Spawnfolgen
                for (i = 0; i < 2; i++)
                {
                    // An arm whose child script reports health of zero or less skips the whole
                    // step, so its spawn timer stops rather than accumulating.
                    if (!(((scriptBoss2Arm)((Transform)arms[i]).GetComponentInChildren(typeof(scriptBoss2Arm))).health > 0))
                        continue;

                    spawnTimer[i] += Time.deltaTime; //Timer
                    if (spawnTimer[i] >= spawnDelay[i])
                    {
                        // Subtracting the delay instead of zeroing keeps the leftover time, so
                        // intervals stay even when frame times vary. At a delay of 10 and a timer
                        // of 10.03, the next cycle starts from 0.03.
                        spawnTimer[i] -= spawnDelay[i];

                        // The enemy appears 1 unit above the boss center, facing spawnAngle[i]
                        // relative to the boss's current yaw.
                        newenemy = (Transform)Instantiate(spawnType, transform.position + new Vector3(0, 1, 0), Quaternion.AngleAxis(spawnAngle[i] + transform.eulerAngles.y, Vector3.up));
                        ((scriptEnemy)newenemy.GetComponent(typeof(scriptEnemy))).isSpawning = false;
                        ((scriptEnemy)newenemy.GetComponent(typeof(scriptEnemy))).maxScale = 1.2f;
                        ((scriptMoveEnemy27)newenemy.GetComponent(typeof(scriptMoveEnemy27))).lifeTime = pSpawnLifetime;
                        ((scriptMoveEnemy27)newenemy.GetComponent(typeof(scriptMoveEnemy27))).maxSpeed = pSpawnMaxSpeed;
                        ((scriptEnemy)newenemy.GetComponent(typeof(scriptEnemy))).healthMax = ((scriptEnemy)newenemy.GetComponent(typeof(scriptEnemy))).health = pSpawnHealth;
                        ((scriptEnemy)newenemy.GetComponent(typeof(scriptEnemy))).scale = ((scriptEnemy)newenemy.GetComponent(typeof(scriptEnemy))).maxScale;
                        newenemy.parent = transform; //Parent von Boss setzen

                        GameManager.getInstance().enemyManager.Add(newenemy);

                        arms[i].GetComponent<Animator>().SetTrigger("Attack");
                        // This replaces the parent set a few lines above, so the enemy ends up
                        // following the arm's bone; registration with the enemy manager happens
                        // between the two assignments.
                        newenemy.parent = bones[i]; //Parent von Boss setzen

                        //Sound
                        AudioSource.PlayClipAtPoint(clips[1], transform.position);
                    }
                }

                //Schußfolgen
                for (i = 0; i < 1; i++)
                {
                    // Only stream 0 fires in phase 1.
                    shotTimer[i] += Time.deltaTime;
                    if (shotTimer[i] >= shotDelay[i])
                    {
                        shotTimer[i] -= shotDelay[i];

                        fAngle = shotAngle[i] + transform.eulerAngles.y;
                        // The shot appears 6 units from the boss center along fAngle, with sin for
                        // x and cos for z, so 0 degrees points along +z and an fAngle of 90 gives
                        // an offset of (6, 0, 0). Its yaw adds turnSpeed, so a turning boss skews
                        // its shots by its current rate.
                        newenemy = (Transform)Instantiate(shotTypes[0], transform.position + new Vector3(Mathf.Sin(fAngle * Mathf.Deg2Rad) * 6, 0, Mathf.Cos(fAngle * Mathf.Deg2Rad) * 6), Quaternion.AngleAxis(fAngle + turnSpeed, Vector3.up));
                    }
                }
            }
        }
        else if (phase == 2)
        {
            if (state == "targetcenter2")
            {
                moveTarget = new Vector3(0, 0, 0);
                state = "movecenter2";

                phaseTimer = 0;
                phaseDuration = 15;

                // Ring timing: every stream fires every 1.5 × pRingDelay and starts i × pRingDelay
                // / 3 late. With pRingDelay 1, the three streams used in this phase first fire at
                // 1.5, 1.83 and 2.17 seconds.
                for (i = 0; i < 5; i++)
                {
                    shotDelay[i] = pRingDelay * 1.5f;
                    shotTimer[i] = 0 - ((float)i * (pRingDelay / 3));
                }

                // The fire ring is turned on and the boss's audio raised in volume and pitch for
                // the invulnerable window.
                var fireCenterSystem = (ParticleSystem)((Transform)fireRing).GetComponent(typeof(ParticleSystem));
                fireCenterSystem.enableEmission = true;
                GetComponent<AudioSource>().volume = 1; GetComponent<AudioSource>().pitch = 1.3f;
            }
            else if (state == "movecenter2")
            {
                // Damage ignores hits in this phase, so it ends on time alone, once phaseTimer
                // passes 15 seconds.
                Move2();
                phaseTimer += Time.deltaTime;
                if (phaseTimer > phaseDuration)
                {
                    phase = 3;
                    state = "targetcenter3";
                    // Normal shot timing is restored before phase 3 begins.
                    for (i = 0; i < 5; i++)
                    {
                        shotDelay[i] = pShotDelay;
                        shotTimer[i] = 0 - shotWait[i];
                    }
                    // Arms 2 and 3 are born here, and the phase 3 spawn loop covers arms 0 to 3.
                    for (i = 2; i <= 3; i++)
                        arms[i].GetComponent<Animator>().SetTrigger("Born");

                    var fireCenterSystem = (ParticleSystem)((Transform)fireRing).GetComponent(typeof(ParticleSystem));
                    fireCenterSystem.enableEmission = false;
                    GetComponent<AudioSource>().volume = 0.8f; GetComponent<AudioSource>().pitch = 0.8f;
                }
            }

            //Schußfolgen
            for (i = 0; i < 3; i++)
            {
                // Three streams fire in phases 2 and 3, each adding a quarter of turnSpeed to its
                // yaw.
                shotTimer[i] += Time.deltaTime;
                if (shotTimer[i] >= shotDelay[i])
                {
                    shotTimer[i] -= shotDelay[i];

                    fAngle = shotAngle[i] + transform.eulerAngles.y;
                    newenemy = (Transform)Instantiate(shotTypes[0], transform.position + new Vector3(Mathf.Sin(fAngle * Mathf.Deg2Rad) * 6, 0, Mathf.Cos(fAngle * Mathf.Deg2Rad) * 6), Quaternion.AngleAxis(fAngle + turnSpeed / 4, Vector3.up));
                }
            }
        }
        else if (phase == 3)
        {
            // Move3 replaces moveTarget with half the player's position every frame it runs, so
            // this origin target lasts only for the entry frame.
            if (state == "targetcenter3")
            {
                moveTarget = new Vector3(0, 0, 0);
                state = "movecenter3";
            }
            else if (state == "movecenter3")
                Move3();

            // The state in this phase is targetcenter3 or movecenter3, so this block runs every
            // frame of phase 3, the entry frame included.
            if (state != "movecenter1") //ArmPhase
            {
                //Spawnfolgen
                for (i = 0; i < 4; i++)
                {
                    if (!(((scriptBoss2Arm)((Transform)arms[i]).GetComponentInChildren(typeof(scriptBoss2Arm))).health > 0))
                        continue;

                    spawnTimer[i] += Time.deltaTime; //Timer
                    if (spawnTimer[i] >= spawnDelay[i])
                    {
                        spawnTimer[i] -= spawnDelay[i];

                        newenemy = (Transform)Instantiate(spawnType, transform.position + new Vector3(0, 1, 0), Quaternion.AngleAxis(spawnAngle[i] + transform.eulerAngles.y, Vector3.up));
                        ((scriptEnemy)newenemy.GetComponent(typeof(scriptEnemy))).isSpawning = false;
                        ((scriptEnemy)newenemy.GetComponent(typeof(scriptEnemy))).maxScale = 1.2f;
                        ((scriptMoveEnemy27)newenemy.GetComponent(typeof(scriptMoveEnemy27))).lifeTime = pSpawnLifetime;
                        ((scriptMoveEnemy27)newenemy.GetComponent(typeof(scriptMoveEnemy27))).maxSpeed = pSpawnMaxSpeed;
                        ((scriptEnemy)newenemy.GetComponent(typeof(scriptEnemy))).healthMax = ((scriptEnemy)newenemy.GetComponent(typeof(scriptEnemy))).health = pSpawnHealth;
                        ((scriptEnemy)newenemy.GetComponent(typeof(scriptEnemy))).scale = ((scriptEnemy)newenemy.GetComponent(typeof(scriptEnemy))).maxScale; ;
                        newenemy.parent = transform; //Parent von Boss setzen

                        GameManager.getInstance().enemyManager.Add(newenemy);

                        arms[i].GetComponent<Animator>().SetTrigger("Attack");
                        newenemy.parent = bones[i]; //Parent von Boss setzen

                        //Sound
                        AudioSource.PlayClipAtPoint(clips[1], transform.position, 1);
                    }
                }

                //Schußfolgen
                for (i = 0; i < 3; i++)
                {
                    shotTimer[i] += Time.deltaTime;
                    if (shotTimer[i] >= shotDelay[i])
                    {
                        shotTimer[i] -= shotDelay[i];

                        fAngle = shotAngle[i] + transform.eulerAngles.y;
                        newenemy = (Transform)Instantiate(shotTypes[0], transform.position + new Vector3(Mathf.Sin(fAngle * Mathf.Deg2Rad) * 6, 0, Mathf.Cos(fAngle * Mathf.Deg2Rad) * 6), Quaternion.AngleAxis(fAngle + turnSpeed / 4, Vector3.up));
                    }
                }
            }
        }
        else if (phase == 4)
        {
            if (state == "targetcenter4")
            {
                moveTarget = new Vector3(0, 0, 0);
                state = "movecenter4";

                phaseTimer = 0;
                phaseDuration = 18;

                // With pRingDelay 1, all five streams fire every 1.0 second, first at 1.0, 1.2,
                // 1.4, 1.6 and 1.8 seconds.
                for (i = 0; i < 5; i++)
                {
                    shotDelay[i] = pRingDelay;
                    shotTimer[i] = 0 - ((float)i * (pRingDelay / 5));
                }

                var fireCenterSystem = (ParticleSystem)((Transform)fireRing).GetComponent(typeof(ParticleSystem));
                fireCenterSystem.enableEmission = true;
                GetComponent<AudioSource>().volume = 1; GetComponent<AudioSource>().pitch = 1.3f;
            }
            else if (state == "movecenter4")
            {
                // This invulnerable window lasts 18 seconds before phase 5.
                Move4();
                phaseTimer += Time.deltaTime;
                if (phaseTimer > phaseDuration)
                {
                    phase = 5;
                    state = "targetcenter5";
                    for (i = 0; i < 5; i++)
                    {
                        shotDelay[i] = pShotDelay;
                        shotTimer[i] = 0 - shotWait[i];
                    }

                    // Arms 4 to 7 are born here, and phase 5 spawns from all eight arms.
                    for (i = 4; i <= 7; i++)
                        arms[i].GetComponent<Animator>().SetTrigger("Born");

                    var fireCenterSystem = (ParticleSystem)((Transform)fireRing).GetComponent(typeof(ParticleSystem));
                    fireCenterSystem.enableEmission = false;
                    GetComponent<AudioSource>().volume = 0.8f; GetComponent<AudioSource>().pitch = 0.8f;
                }
            }

            //Schußfolgen
            for (i = 0; i < 5; i++)
            {
                // All five streams fire in phases 4 and 5, each adding the full turnSpeed to its
                // yaw.
                shotTimer[i] += Time.deltaTime;
                if (shotTimer[i] >= shotDelay[i])
                {
                    shotTimer[i] -= shotDelay[i];

                    fAngle = shotAngle[i] + transform.eulerAngles.y;
                    newenemy = (Transform)Instantiate(shotTypes[0], transform.position + new Vector3(Mathf.Sin(fAngle * Mathf.Deg2Rad) * 6, 0, Mathf.Cos(fAngle * Mathf.Deg2Rad) * 6), Quaternion.AngleAxis(fAngle + turnSpeed, Vector3.up));
                }
            }
        }
        else if (phase == 5)
        {
            if (state == "targetcenter5")
            {
                moveTarget = new Vector3(0, 0, 0);
                state = "movecenter5";
            }
            else if (state == "movecenter5")
                Move5();

            if (state != "movecenter1") //ArmPhase
            {
                //Spawnfolgen
                for (i = 0; i < 8; i++)
                {
                    // Unlike phases 1 and 3, the timer advances before the health check, so a dead
                    // arm's timer keeps growing even though it never spawns.
                    spawnTimer[i] += Time.deltaTime; //Timer
                    if (!(((scriptBoss2Arm)((Transform)arms[i]).GetComponentInChildren(typeof(scriptBoss2Arm))).health > 0))
                        continue;

                    if (spawnTimer[i] >= spawnDelay[i])
                    {
                        spawnTimer[i] -= spawnDelay[i];

                        newenemy = (Transform)Instantiate(spawnType, transform.position + new Vector3(0, 1, 0), Quaternion.AngleAxis(spawnAngle[i] + transform.eulerAngles.y, Vector3.up));
                        ((scriptEnemy)newenemy.GetComponent(typeof(scriptEnemy))).isSpawning = false;
                        ((scriptEnemy)newenemy.GetComponent(typeof(scriptEnemy))).maxScale = 1.2f;
                        ((scriptMoveEnemy27)newenemy.GetComponent(typeof(scriptMoveEnemy27))).lifeTime = pSpawnLifetime;
                        ((scriptMoveEnemy27)newenemy.GetComponent(typeof(scriptMoveEnemy27))).maxSpeed = pSpawnMaxSpeed;
                        ((scriptEnemy)newenemy.GetComponent(typeof(scriptEnemy))).healthMax = ((scriptEnemy)newenemy.GetComponent(typeof(scriptEnemy))).health = pSpawnHealth;
                        ((scriptEnemy)newenemy.GetComponent(typeof(scriptEnemy))).scale = ((scriptEnemy)newenemy.GetComponent(typeof(scriptEnemy))).maxScale;
                        newenemy.parent = transform; //Parent von Boss setzen

                        GameManager.getInstance().enemyManager.Add(newenemy);

                        arms[i].GetComponent<Animator>().SetTrigger("Attack");
                        newenemy.parent = bones[i]; //Parent von Boss setzen

                        //Sound
                        ((AudioSource)transform.GetComponent(typeof(AudioSource))).PlayOneShot(clips[1]);
                    }
                }

                //Schußfolgen
                for (i = 0; i < 5; i++)
                {
                    shotTimer[i] += Time.deltaTime;
                    if (shotTimer[i] >= shotDelay[i])
                    {
                        shotTimer[i] -= shotDelay[i];

                        fAngle = shotAngle[i] + transform.eulerAngles.y;
                        newenemy = (Transform)Instantiate(shotTypes[0], transform.position + new Vector3(Mathf.Sin(fAngle * Mathf.Deg2Rad) * 6, 0, Mathf.Cos(fAngle * Mathf.Deg2Rad) * 6), Quaternion.AngleAxis(fAngle + turnSpeed, Vector3.up));
                    }
                }
            }
        }


        // The else pairs with the inner if. While the material differs from mainMat, the first 6
        // frames count up and the 7th restores mainMat. Traced from a hit: the timer reads 2, 4 …
        // 12 over six frames, 11 on the restore frame, and a new flash waits until it reaches 0
        // eleven frames later.
        if (mainMat != GetComponent<Renderer>().material)
            if (hitShown < 6)
            {
                hitShown++;
                hitShownTimer += 3;
            }
            else
                GetComponent<Renderer>().material = mainMat;
        hitShownTimer--;

        // The camera's boss health bar is refreshed every frame with health / maxHealth.
        GameObject cam = GameObject.FindGameObjectsWithTag("MainCamera")[0];
        ((scriptCamera)cam.GetComponent(typeof(scriptCamera))).showBossHealth(true, health / maxHealth);
    }

    /// <summary>
    /// Moves toward moveTarget until within 1 unit. Speed rises by movementAcc per second while the
    /// distance exceeds the current speed and falls once it is smaller, so the boss brakes on
    /// approach. With speed 2, acc 5 and a 0.02 s frame at distance 10, speed becomes 2.1.
    /// </summary>
    public void Move1()
    {
        Vector3 direction;
        Transform player = GameManager.getInstance().player;

        if (Vector3.Distance(transform.position, moveTarget) > 1.0f)
        {
            if (Vector3.Distance(transform.position, moveTarget) > movementSpeed) //AMove(el)
                movementSpeed = Mathf.Clamp(movementSpeed + movementAcc * Time.deltaTime, 0, maxSpeed);
            else if (Vector3.Distance(transform.position, moveTarget) < movementSpeed)
                movementSpeed = Mathf.Clamp(movementSpeed - movementAcc * Time.deltaTime, 0, maxSpeed);

            Vector3 targetVector = movementSpeed * Time.deltaTime * (moveTarget - transform.position).normalized;
            transform.Translate(targetVector, Space.World);
        }

        //(rot)
        direction = (transform.position - player.transform.position).normalized;
        float deltaAngle = Vector3.Angle(transform.rotation * Vector3.forward, direction);
        // The target yaw is that of the vector from player to boss. Its difference from the
        // current yaw is wrapped into -180..180 so the shorter way is taken: yaw 350 with target
        // 10 gives -340, wrapped to +20, a positive turn.
        Quaternion deltaRotation = Quaternion.LookRotation(direction, Vector3.up);
        deltaAngle = deltaRotation.eulerAngles.y - transform.eulerAngles.y;
        if (deltaAngle < -180) deltaAngle += 360;
        if (deltaAngle > 180) deltaAngle -= 360;
        if (deltaAngle < 0)
            turnTarget = -1;
        else
            turnTarget = 1;

        // Only the direction of acceleration follows the target, and nothing brakes at it, so the
        // boss swings past the target yaw and back rather than stopping on it.
        if (turnTarget < 0)
            turnSpeed = Mathf.Clamp(turnSpeed - turnAcc * Time.deltaTime, -turnMaxSpeed, turnMaxSpeed);
        else
            turnSpeed = Mathf.Clamp(turnSpeed + turnAcc * Time.deltaTime, -turnMaxSpeed, turnMaxSpeed);

        transform.Rotate(new Vector3(0, turnSpeed * Time.deltaTime, 0));
    }

    /// <summary>
    /// Approaches moveTarget like Move1, but turnSpeed only grows, up to three times turnMaxSpeed:
    /// 180 degrees per second with the phase 2 value of 60.
    /// </summary>
    public void Move2()
    {
        Vector3 direction;
        Transform player = GameManager.getInstance().player;

        if (Vector3.Distance(transform.position, moveTarget) > 1.0f)
        {
            if (Vector3.Distance(transform.position, moveTarget) > movementSpeed) //AMove(el)
                movementSpeed = Mathf.Clamp(movementSpeed + movementAcc * Time.deltaTime, 0, maxSpeed);
            else if (Vector3.Distance(transform.position, moveTarget) < movementSpeed)
                movementSpeed = Mathf.Clamp(movementSpeed - movementAcc * Time.deltaTime, 0, maxSpeed);

            Vector3 targetVector = movementSpeed * Time.deltaTime * (moveTarget - transform.position).normalized;
            transform.Translate(targetVector, Space.World);
        }

        //(rot)
        turnSpeed = Mathf.Clamp(turnSpeed + turnAcc * Time.deltaTime * 1, -turnMaxSpeed, turnMaxSpeed * 3);
        transform.Rotate(new Vector3(0, turnSpeed * Time.deltaTime, 0));
    }

    /// <summary>
    /// Follows the midpoint between the origin and the player at no more than half of maxSpeed. A
    /// speed of 12 carried into the phase is clamped to 6 on the first frame the speed is adjusted.
    /// Rotation works as in Move1.
    /// </summary>
    public void Move3()
    {
        Vector3 direction;
        Transform player = GameManager.getInstance().player;
        moveTarget = player.position / 2.0f;

        //(move(el))
        if (Vector3.Distance(transform.position, moveTarget) > 1.0f)
        {
            if (Vector3.Distance(transform.position, moveTarget) > movementSpeed) //AMove(el)
                movementSpeed = Mathf.Clamp(movementSpeed + movementAcc * Time.deltaTime, 0, maxSpeed * 0.5f);
            else if (Vector3.Distance(transform.position, moveTarget) < movementSpeed)
                movementSpeed = Mathf.Clamp(movementSpeed - movementAcc * Time.deltaTime, 0, maxSpeed * 0.5f);

            Vector3 targetVector = movementSpeed * Time.deltaTime * (moveTarget - transform.position).normalized;
            transform.Translate(targetVector, Space.World);
        }

        //(rot)
        direction = (transform.position - player.transform.position).normalized;
        float deltaAngle = Vector3.Angle(transform.rotation * Vector3.forward, direction);
        Quaternion deltaRotation = Quaternion.LookRotation(direction, Vector3.up);
        deltaAngle = deltaRotation.eulerAngles.y - transform.eulerAngles.y;
        if (deltaAngle < -180) deltaAngle += 360;
        if (deltaAngle > 180) deltaAngle -= 360;
        if (deltaAngle < 0)
            turnTarget = -1;
        else
            turnTarget = 1;

        if (turnTarget < 0)
            turnSpeed = Mathf.Clamp(turnSpeed - turnAcc * Time.deltaTime, -turnMaxSpeed, turnMaxSpeed);
        else
            turnSpeed = Mathf.Clamp(turnSpeed + turnAcc * Time.deltaTime, -turnMaxSpeed, turnMaxSpeed);

        transform.Rotate(new Vector3(0, turnSpeed * Time.deltaTime, 0));
    }

    /// <summary>
    /// Same chase as Move3, but it spins steadily the other way: turnSpeed only falls, down to -3 ×
    /// turnMaxSpeed, which is -210 degrees per second at the phase 4 value of 70.
    /// </summary>
    public void Move4()
    {
        Transform player = GameManager.getInstance().player;
        moveTarget = player.position / 2.0f;

        //(move(el))
        if (Vector3.Distance(transform.position, moveTarget) > 1.0f)
        {
            if (Vector3.Distance(transform.position, moveTarget) > movementSpeed) //AMove(el)
                movementSpeed = Mathf.Clamp(movementSpeed + movementAcc * Time.deltaTime, 0, maxSpeed * 0.5f);
            else if (Vector3.Distance(transform.position, moveTarget) < movementSpeed)
                movementSpeed = Mathf.Clamp(movementSpeed - movementAcc * Time.deltaTime, 0, maxSpeed * 0.5f);
            Vector3 targetVector = movementSpeed * Time.deltaTime * (moveTarget - transform.position).normalized;
            transform.Translate(targetVector, Space.World);
        }

        //(rot)
        turnSpeed = Mathf.Clamp(turnSpeed - turnAcc * Time.deltaTime * 1, -turnMaxSpeed * 3, turnMaxSpeed * 3);
        transform.Rotate(new Vector3(0, turnSpeed * Time.deltaTime, 0));
    }

    /// <summary>
    /// Chases the player's own position at up to full maxSpeed, with the same player-relative
    /// rotation as Move1.
    /// </summary>
    public void Move5()
    {
        Vector3 direction;
        Transform player = GameManager.getInstance().player;
        moveTarget = player.position;

        //(move(el))
        if (Vector3.Distance(transform.position, moveTarget) > 1.0f)
        {
            if (Vector3.Distance(transform.position, moveTarget) > movementSpeed) //AMove(el)
                movementSpeed = Mathf.Clamp(movementSpeed + movementAcc * Time.deltaTime, 0, maxSpeed);
            else if (Vector3.Distance(transform.position, moveTarget) < movementSpeed)
                movementSpeed = Mathf.Clamp(movementSpeed - movementAcc * Time.deltaTime, 0, maxSpeed);

            Vector3 targetVector = movementSpeed * Time.deltaTime * (moveTarget - transform.position).normalized;
            transform.Translate(targetVector, Space.World);
        }

        //(rot)
        direction = (transform.position - player.transform.position).normalized;
        float deltaAngle = Vector3.Angle(transform.rotation * Vector3.forward, direction);
        Quaternion deltaRotation = Quaternion.LookRotation(direction, Vector3.up);
        deltaAngle = deltaRotation.eulerAngles.y - transform.eulerAngles.y;
        if (deltaAngle < -180) deltaAngle += 360;
        if (deltaAngle > 180) deltaAngle -= 360;
        if (deltaAngle < 0)
            turnTarget = -1;
        else
            turnTarget = 1;

        if (turnTarget < 0)
            turnSpeed = Mathf.Clamp(turnSpeed - turnAcc * Time.deltaTime, -turnMaxSpeed, turnMaxSpeed);
        else
            turnSpeed = Mathf.Clamp(turnSpeed + turnAcc * Time.deltaTime, -turnMaxSpeed, turnMaxSpeed);

        transform.Rotate(new Vector3(0, turnSpeed * Time.deltaTime, 0));
    }

    //Funktion für Treffer
    public void Damage(float pfDamage, Transform shot)
    {
        if (health <= 0)
            return;
        if (phase == 2 || phase == 4) //Unverwundbarkeit
            return;

        float fTimer = 0.0f;

        Material mat = null;
        int i = 0;

        health = health - pfDamage; //Damage
        // A new flash starts only after the previous flash's counter has run out, as traced in
        // Update.
        if (hitShownTimer <= 0)
        {
            hitShown = 0;
            hitShownTimer = 0;
            mat = Resources.Load("hitMaterial") as Material;
            GetComponent<Renderer>().material = mat;
        }

        //Phase Change
        if (phase == 1 && health < maxHealth * 0.66f)
        {
            // In phase 1, the hit that takes health below 66% of maxHealth (660 of 1000) starts
            // phase 2. Shot and spawn timers restart at minus their waits.
            phase = 2;
            state = "targetcenter2";
            turnMaxSpeed = 60;
            turnAcc = 30;

            for (i = 0; i < 5; i++)
                shotTimer[i] = 0 - shotWait[i];
            for (i = 0; i < 8; i++)
                spawnTimer[i] = 0 - spawnWait[i];
        }
        if (phase == 3 && health < maxHealth * 0.36f)
        {
            // Below 36% in phase 3 (360 of 1000) phase 4 starts. Spawn timers restart at 8 minus
            // their waits, so spawning resumes sooner than after the phase 2 reset.
            phase = 4;
            state = "targetcenter4";
            turnMaxSpeed = 70;
            turnAcc = 35;

            for (i = 0; i < 5; i++)
                shotTimer[i] = 0 - shotWait[i];
            for (i = 0; i < 8; i++)
                spawnTimer[i] = 8 - spawnWait[i];
        }
        if (health <= 0)
        {
            Die(true);
        }
    }

    /// <summary>
    /// Plays the death effects, and only when withScore is true drops pickups and awards score. The
    /// camera updates and destruction run either way.
    /// </summary>
    public void Die(bool withScore)
    {
        //Explosion
        int i = 0;
        if (explosion)
        {
            // Fifteen explosions land within 4 units on x and z. Each is stopped, given a start
            // delay of 0.05 s times its index and replayed, so they go off over 0 to 0.7 seconds.
            for (i = 0; i < 15; ++i)
            {
                Vector3 pos = transform.position + new Vector3(UnityEngine.Random.Range(-4.0f, 4.0f), 0, UnityEngine.Random.Range(-4.0f, 4.0f));
                Transform newexp = (Transform)Instantiate(explosion, pos, transform.rotation);
                ((ParticleSystem)((Transform)newexp).GetComponent(typeof(ParticleSystem))).Stop();
                ((ParticleSystem)((Transform)newexp).GetComponent(typeof(ParticleSystem))).startDelay = 0.05f * i;
                ((ParticleSystem)((Transform)newexp).GetComponent(typeof(ParticleSystem))).Play();
            }
        }

        //Sound
        AudioClip dieClip = Resources.Load("bossexplosion") as AudioClip;
        AudioSource.PlayClipAtPoint(dieClip, transform.position);

        if (withScore)
        {
            Transform pickuptype = null;
            float fPickupChance;
            // Fifty rolls: a value up to 40 on 0..100 picks pickupType[1] (about 40% of rolls),
            // otherwise pickupType[0]. A null entry spawns nothing for that roll, and pickups
            // scatter within 5 units on x and z.
            for (i = 0; i < 50; ++i)
            {
                fPickupChance = UnityEngine.Random.Range(0.0f, 100.0f);
                if (fPickupChance <= 40)
                    pickuptype = GameManager.getInstance().pickupType[1];
                else
                    pickuptype = GameManager.getInstance().pickupType[0];

                if (pickuptype)
                {
                    Vector3 pos = transform.position + new Vector3(UnityEngine.Random.Range(-5, 5.0f), 0, UnityEngine.Random.Range(-5, 5.0f));
                    Instantiate(pickuptype, pos, transform.rotation);
                }
            }

            //Score holen
            if (textType)
            {
                // The floating text gets the unrounded product, while addScore below gets it
                // truncated to int.
                Transform newtext = (Transform)Instantiate(textType, transform.position, Quaternion.Euler(90, 0, 0));
                scriptTextScore newscript = (scriptTextScore)newtext.GetComponent(typeof(scriptTextScore));
                newscript.setValue(scorevalue * GameManager.multiplier);
            }
            //Punkte setzen
            GameManager.getInstance().addScore((int)(scorevalue * GameManager.multiplier), false);
            GameManager.getInstance().addKill(1);
        }
        // The camera's health bar is hidden and its rumble timer set to 2 seconds.
        GameObject cam = GameObject.FindGameObjectsWithTag("MainCamera")[0];
        ((scriptCamera)cam.GetComponent(typeof(scriptCamera))).showBossHealth(false, 0);
        ((scriptCamera)cam.GetComponent(typeof(scriptCamera))).rumbleTimer = 2.0f;

        // Object.Destroy takes effect at the end of the frame, so the call after it still runs
        // while this object exists.
        GameManager.getInstance().enemyManager.Destroy(gameObject);
        Destroy(gameObject);

        GameManager.getInstance().enemyManager.killAllEnemies();
    }

    public void Main()
    {

    }
}

/*
 * Drives a segmented boss through a string-keyed state machine in FixedUpdate. Phase 0 makes
 * passes below y = 0, phases 1 and 3 run zigzag routes that end in a portal attack, phases 2 and 4
 * are spiral dives, and phase 5 makes straight portal runs. Each step a movement helper steers the
 * root toward moveTarget and places the head. MoveWiggleStretch then turns a 200-step head history
 * into an interpolated track, and the segments are sampled from it. setVortex and updateVortexes
 * share per-portal mode, scale and position arrays, which MoveSegmentScale reads to shrink parts
 * near a portal. Damage lowers health, may shorten a zigzag and calls Die at zero.
 */
using System;
using System.Linq;
using UnityEngine;
[Serializable]
public class scriptBoss4 : MonoBehaviour
{
    /// <summary>
    /// FixedUpdate shows health / maxHealth on the boss bar each step. Damage does nothing while
    /// health is at or below 0, so with the -1 default no hit counts until a positive value is
    /// assigned.
    /// </summary>
    public float health = -1;
    /// <summary>
    /// Base for the phase thresholds: CheckPhase leaves phase 1 below 80% and phase 3 below 30% of
    /// this value.
    /// </summary>
    public float maxHealth = -1;
    /// <summary>
    /// Multiplied by GameManager.multiplier in Die for both the floating score text and the score
    /// added; the product is truncated to int for addScore.
    /// </summary>
    public float scorevalue = 10000;
    /// <summary>
    /// Prefab spawned 15 times around the boss in Die, each with its ParticleSystem start delayed a
    /// further 0.05 s.
    /// </summary>
    public Transform explosion;
    public Transform textType;
    /// <summary>
    /// Head material captured in Start; FixedUpdate compares the renderer's material against it to
    /// detect a hit flash and to end it.
    /// </summary>
    public Material mainMat;
    /// <summary>
    /// Steps the hit material has been shown so far; at 3 FixedUpdate restores mainMat, and Damage
    /// resets it to 0 when it starts a flash.
    /// </summary>
    public int hitShown;
    /// <summary>
    /// Raised by 2 on each of the three flash steps and lowered by 1 every step. Damage starts a
    /// new flash only when it is at or below 0, so a flash cannot restart until this has counted
    /// back down.
    /// </summary>
    public int hitShownTimer;
    /// <summary>
    /// Runs from 0 to 5, and FixedUpdate runs only the block for the current phase. Phases 1 and 3
    /// advance through CheckPhase on health; phases 0, 2 and 4 advance on position or time.
    /// </summary>
    public int phase;
    /// <summary>
    /// Sub-state inside the phase. With the default "target", no branch of phase 0 matches, so
    /// nothing moves until a known state such as InitBoss's "waitunder0" is set. A "target..."
    /// state picks a moveTarget and switches to its matching "move..." state.
    /// </summary>
    public string state = "target";
    /// <summary>
    /// Seconds spent in timed states, compared with phaseDuration; Move1c also reads their ratio as
    /// its animation progress from 0 to 1.
    /// </summary>
    public float phaseTimer;
    public float phaseDuration = 10;
    /// <summary>
    /// Distance per second the root travels along its own forward axis. It is set from pMoveSpeed
    /// times a phase factor, and to 0 while the portal attack holds still.
    /// </summary>
    public float movementSpeed = 2;
    /// <summary>
    /// Acceleration per second used by Move1c and Move1d when backing out of the portal, clamped to
    /// maxSpeed.
    /// </summary>
    public float movementAcc = 5;
    public float maxSpeed = 10;
    public float minSpeed = 3;
    public float accSpeed = 2;
    public float rotSpeed = 2;
    /// <summary>
    /// Passed as turnSpeed * deltaTime to Vector3.RotateTowards, which reads that step in radians.
    /// </summary>
    public float turnSpeed = 45f;
    public float direction;
    /// <summary>
    /// Heading the root is turned to face each step; the steering helpers rotate it toward
    /// moveTarget by a bounded step.
    /// </summary>
    public Vector3 directionV;
    public Vector3 dirvector;
    public float worldRange = 32;
    /// <summary>
    /// Point the current state steers toward; state changes test the root's distance to it.
    /// </summary>
    public Vector3 moveTarget;
    /// <summary>
    /// Yaw in degrees that rotates each route's fixed points around the world Y axis, so successive
    /// passes run in different directions. Randomised values are whole numbers from 0 to 359.
    /// </summary>
    public float phaseRotation;
    /// <summary>
    /// Two portal transforms, indexed 0 and 1 everywhere. Start detaches them so they keep their
    /// own world positions, and Die destroys them separately.
    /// </summary>
    public Transform[] vortexes;
    /// <summary>
    /// Per portal: 0 untouched, 1 opening, 2 fully open, 3 closing; only setVortex and
    /// updateVortexes change it.
    /// </summary>
    public int[] vortexModes = new int[2];
    /// <summary>
    /// Per-portal scale from 0 to 3, grown or shrunk by 3 per second in updateVortexes; it also
    /// sets the portal's audio volume as scale / 3.
    /// </summary>
    public float[] vortexScales = new float[2];
    /// <summary>
    /// World position that updateVortexes writes back to each portal every step.
    /// </summary>
    public Vector3[] vortexPositions = new Vector3[2];
    /// <summary>
    /// Scrolling texture offset per portal, raised by 0.5 per second.
    /// </summary>
    public float[] vortexOffset = new float[2];
    /// <summary>
    /// Element [0] is dropped from the head on slimeTimer. Element [1] is fired in bursts and
    /// configured through its scriptBossShot4_1.
    /// </summary>
    public Transform[] shotTypes;
    /// <summary>
    /// Accumulates seconds between bursts; the delay is subtracted rather than zeroed, so the
    /// remainder carries over.
    /// </summary>
    public float shotTimer;
    /// <summary>
    /// Seconds between bursts: set to pShotDelay1 when a portal attack starts and to pShotDelay2 on
    /// entering phase 5.
    /// </summary>
    public float shotDelay = 0.05f;
    /// <summary>
    /// Timer for the shotTypes[0] drops, which come every 0.35 s in phase 3 and every 0.3 s in
    /// phases 4 and 5.
    /// </summary>
    public float slimeTimer;
    /// <summary>
    /// Prefab spawned at segments[17]. It must carry scriptEnemy and scriptMoveEnemy31, since both
    /// are configured right after each spawn.
    /// </summary>
    public Transform spawnType;
    public float spawnDelay = 0.5f;
    public int spawnCount = 5;
    /// <summary>
    /// Seconds of counted spawnTimer per spawn, reassigned by phase: 0.8 in phase 2, 3 in phase 3,
    /// 0.5 in phase 4 and 2.5 in phase 5.
    /// </summary>
    public float spawnWait = 2f;
    /// <summary>
    /// Advances only while the registered enemy count is under the phase's cap, so spawning pauses
    /// while the field is full.
    /// </summary>
    public float spawnTimer;
    /// <summary>
    /// Head position history of 200 entries, newest first, shifted by one on each MoveWiggleStretch
    /// call.
    /// </summary>
    public Vector3[] positions;
    /// <summary>
    /// Track built from positions with ten slots per history step, the entry itself plus nine
    /// interpolated points; only slots 0 to 1979 are written.
    /// </summary>
    public Vector3[] stretched;
    /// <summary>
    /// Wiggles sideways around the root; the body segments follow the head's recorded path, not the
    /// root's.
    /// </summary>
    public Transform head;
    /// <summary>
    /// Body parts in order from the head to the tail. Index 17 is used as the spawn point, so at
    /// least 18 entries are needed.
    /// </summary>
    public Transform[] segments;
    /// <summary>
    /// wiggleTimer advances by this value times deltaTime; the head's sideways offset follows sin
    /// of the timer and its yaw offset follows cos of it.
    /// </summary>
    public float wiggleSpeed = 10;
    public float wiggleTimer;
    /// <summary>
    /// Peak yaw in degrees added to the head's heading by the wiggle.
    /// </summary>
    public float wiggleRotation = 60;
    /// <summary>
    /// Peak sideways head offset from the root, in world units.
    /// </summary>
    public float wiggleAmp = 1.5f;
    /// <summary>
    /// Both antlers need an Animation component holding the clips Boss4AntlerL1/L2 or R1/R2, which
    /// are played when a portal attack starts and ends.
    /// </summary>
    public Transform leftAntler;
    public Transform rightAntler;
    /// <summary>
    /// Zigzag routes per cycle before the portal attack; with the default of 1, every route ends in
    /// the attack.
    /// </summary>
    public int maxPasses = 1;
    /// <summary>
    /// Number of the current route, counted from 1; reset to 1 when an attack starts or ends.
    /// </summary>
    public int curPass = 1;
    /// <summary>
    /// Number of stretched slots between successive segments, recomputed from speed and scale in
    /// MoveWiggleStretch.
    /// </summary>
    private int liStep = 50;
    /// <summary>
    /// The p-prefixed values are tuned by difficulty in InitBoss; these initializers remain for any
    /// difficulty it does not match.
    /// </summary>
    private float pMoveSpeed = 10;
    private float pShotDelay1 = 0.05f;
    private float pShotDelay2 = 0.4f;
    /// <summary>
    /// Health given to each spawned enemy, multiplied by 1.2 in phase 5.
    /// </summary>
    private float pSpawnHealth = 200;
    private float pSpawnSpeed = 12f;
    /// <summary>
    /// Passed on to each spawn's scriptMoveEnemy31 together with pSpawnSpeed.
    /// </summary>
    private float pSpawnChildHealth = 250;
    // Use this for initialization
    public virtual void Start()
    {
        // Aims the first heading at the player. Only the player's y is set to 0, so the vector is
        // flat only while the boss itself is at y = 0.
        direction = 0;
        Transform playerCur;
        playerCur = GameManager.getInstance().player;
        Vector3 target;
        target = playerCur.position;
        target.y = 0;
        // This local hides the dirvector field, which keeps its own value.
        Vector3 dirvector;
        dirvector = (target - this.transform.position).normalized;
        directionV = dirvector;
        // Fills the whole history with the head's current position, so the first segment samples
        // land on the head rather than on the zero vectors of a fresh array.
        positions = new Vector3[200];
        int i;
        i = 0;
        for (i = 0; i < 200; i++)
        {
            positions[i] = new Vector3(head.position.x, head.position.y, head.position.z);
        }
        // MoveWiggleStretch fills indices 0 to 1979 of these 3000 slots, so segment sampling must
        // read below 1980.
        stretched = new Vector3[3000];
        // Stored so FixedUpdate can tell when Damage has swapped in the hit material, and can put
        // this one back.
        this.mainMat = head.GetComponent<Renderer>().material;
        // Unparented so the portals stay at their own world positions while the boss moves;
        // because of this they must be destroyed explicitly in Die.
        vortexes[0].parent = null;
        vortexes[1].parent = null;
        // Moving from mode 0 to mode 3 parks both portals at x = 50 with scale 0 and emission off;
        // later open requests move them from there.
        this.setVortex(0, (new Vector3(50, 0, 0)), 3);
        this.setVortex(1, (new Vector3(50, 0, 0)), 3);
        this.vortexOffset[0] = 0;
        this.vortexOffset[1] = 0;
    }

    public virtual void InitBoss()
    {
        // Puts the boss into the first phase-0 state; no movement branch runs until this state is
        // set.
        this.phase = 0;
        this.state = "waitunder0";
        int diff;
        // Difficulties 0, 1 and 3 overwrite the tuned values; any other value, 2 included, keeps
        // the field initializers.
        diff = GameManager.difficulty;
        if (diff == 0)
        {
            this.pMoveSpeed = 8f;
            this.pShotDelay1 = 0.1f;
            this.pShotDelay2 = 1f;
            this.pSpawnHealth = 140;
            this.pSpawnChildHealth = 150;
            this.pSpawnSpeed = 8f;
        }

        else if (diff == 1)
        {
            this.pMoveSpeed = 9f;
            this.pShotDelay1 = 0.03f;
            this.pShotDelay2 = 0.6f;
            this.pSpawnHealth = 180;
            this.pSpawnChildHealth = 200;
            this.pSpawnSpeed = 12f;
        }

        else if (diff == 3)
        {
            this.pMoveSpeed = 12f;
            this.pShotDelay1 = 0.018f;
            this.pShotDelay2 = 0.35f;
            this.pSpawnHealth = 300;
            this.pSpawnChildHealth = 300;
            this.pSpawnSpeed = 14f;
        }

        // Starts below y = 0 and heads for z = -120, away from the first portal, during phase 0's
        // 2 s wait.
        this.transform.position = new Vector3(0, -12, -100);
        this.moveTarget = new Vector3(0, -12, -120);
        this.movementSpeed = this.pMoveSpeed;
        // Smaller wiggle for the phase-0 passes; phase 1 raises it to 60 degrees and 3 units.
        this.wiggleRotation = 20f;
        this.wiggleAmp = 1f;
        this.phaseDuration = 2;
        this.phaseTimer = 0f;
        GameObject camera;
        // Looks the camera up by tag; it needs a scriptCamera whose bossName object has a
        // TextMesh.
        camera = GameObject.FindGameObjectWithTag("MainCamera");
        scriptCamera camScr;
        camScr = camera.GetComponent<scriptCamera>();
        TextMesh bossName;
        bossName = camScr.bossName.GetComponent<TextMesh>();
        bossName.text = "Portalpede";
    }

    public virtual void FixedUpdate()
    {
        float leg, legNext, target;
        Transform shotCur;
        Vector3 shotVec;
        Transform player;
        // Looked up every step, although only the burst code reads the player's position.
        player = GameManager.getInstance().player;
        float horz, vert;
        int yawOffset;
        Vector3 flatPos;
        #region phases
        // Each phase branch is a chain of string tests on state. A "target..." state set by one
        // test is often matched by the next test in the same step, so a target can be picked and
        // acted on in a single step.
        if (phase == 0)
        {
            // Phase 0 calls showIndicator with false. The later phases pass true with the root's
            // position, except during the spiral waits.
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<scriptCamera>().showIndicator(false, this.transform.position);
            if (this.state == "waitunder0")
            {
                // Moves toward z = -120 for phaseDuration, 2 s, while portal 0 opens at z = -21,
                // just behind (0, -12, -20), where the boss reappears.
                this.phaseTimer += Time.deltaTime;
                this.Move0a();
                this.setVortex(0, (new Vector3(0, -12, -21)), 1);
                if (phaseTimer > phaseDuration)
                {
                    // Teleports in front of the opened portal and steps once, so the head is
                    // placed from the new position before the pass starts.
                    this.transform.position = new Vector3(0, -12, -20);
                    this.Move0a();
                    this.state = "targetunder0a";
                }
            }

            if (this.state == "targetunder0a")
            {
                // First pass runs along z from -20 to +20 at y = -12; the heading is set straight
                // at the target instead of turning toward it.
                this.moveTarget = new Vector3(0, -12, 20);
                this.directionV = (this.moveTarget - this.transform.position).normalized;
                this.state = "moveunder0a";
            }

            if (this.state == "moveunder0a")
            {
                // Portal requests depend on the remaining distance. Under 20, both portals close
                // in place; under 10, portal 0 opens where the next pass starts and portal 1 at
                // this pass's end; under 1, the next pass begins. For example, at leg 15 only the
                // close requests run.
                this.Move0a();
                leg = Vector3.Distance(this.transform.position, this.moveTarget);
                if (leg < 1)
                {
                    state = "targetunder0b";
                }

                else
                {
                    if (leg < 10)
                    {
                        this.setVortex(0, (new Vector3(15.5f, -10f, 15.5f)), 1);
                        this.setVortex(1, (this.moveTarget), 1);
                    }

                    else
                    {
                        if (leg < 20)
                        {
                            // Passing a portal's own position with mode 3 closes it where it
                            // stands; later calls return early because the mode already matches.
                            this.setVortex(0, (this.vortexes[0].position), 3);
                            this.setVortex(1, (this.vortexes[1].position), 3);
                        }
                    }
                }
            }

            if (this.state == "targetunder0b")
            {
                // Second pass runs diagonally from (15, -10, 15) to (-15, -10, -15), starting next
                // to the portal opened at (15.5, -10, 15.5).
                this.transform.position = new Vector3(15, -10f, 15);
                this.Move0a();
                this.moveTarget = new Vector3(-15, -10, -15);
                this.directionV = (this.moveTarget - this.transform.position).normalized;
                this.state = "moveunder0b";
            }

            if (this.state == "moveunder0b")
            {
                this.Move0a();
                leg = Vector3.Distance(this.transform.position, this.moveTarget);
                if (leg < 1)
                {
                    state = "targetunder0c";
                }

                else
                {
                    if (leg < 10)
                    {
                        // Opens the third pass's entry next to (-15, -8, 15) and this pass's exit
                        // at its target.
                        this.setVortex(0, (new Vector3(-15.5f, -8f, 15.5f)), 1);
                        this.setVortex(1, (this.moveTarget), 1);
                    }

                    else
                    {
                        if (leg < 20)
                        {
                            this.setVortex(0, (this.vortexes[0].position), 3);
                            this.setVortex(1, (this.vortexes[1].position), 3);
                        }
                    }
                }
            }

            if (this.state == "targetunder0c")
            {
                // Third pass runs diagonally from (-15, -8, 15) to (15, -8, -15).
                this.transform.position = new Vector3(-15, -8f, 15);
                this.Move0a();
                this.moveTarget = new Vector3(15, -8, -15);
                this.directionV = (this.moveTarget - this.transform.position).normalized;
                this.state = "moveunder0c";
            }

            if (this.state == "moveunder0c")
            {
                this.Move0a();
                leg = Vector3.Distance(this.transform.position, this.moveTarget);
                if (leg < 1)
                {
                    // Ends phase 0: the boss reappears at (0, 0, 60) with the full phase-1 wiggle
                    // and its speed reset, and the zigzag route begins.
                    this.transform.position = new Vector3(0, 0, (60));
                    this.phase = 1;
                    this.state = "targetzigzag1a";
                    this.movementSpeed = this.pMoveSpeed;
                    this.wiggleRotation = 60f;
                    this.wiggleAmp = 3f;
                    this.Move1a();
                }

                else
                {
                    if (leg < 10)
                    {
                        // Only the exit portal opens here, because no further pass follows in
                        // phase 0.
                        this.setVortex(1, (this.moveTarget), 1);
                    }

                    else
                    {
                        if (leg < 20)
                        {
                            this.setVortex(0, (this.vortexes[0].position), 3);
                            this.setVortex(1, (this.vortexes[1].position), 3);
                        }
                    }
                }
            }
        }

        else
        {
            if (phase == 1)
            {
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<scriptCamera>().showIndicator(true, this.transform.position);
                if (this.state == "targetzigzag1a")
                {
                    // The four zigzag legs head for rotated (10, 0, -15), (-20, 0, 0), (30, 0, 10)
                    // and (-20, 0, -25), and each leg ends within 3 units of its point. With
                    // phaseRotation 90, the point (10, 0, -15) becomes (-15, 0, -10).
                    this.moveTarget = Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(10, 0, -15));
                    this.state = "movezigzag1a";
                }

                else
                {
                    if (this.state == "movezigzag1a")
                    {
                        this.Move1a();
                        leg = Vector3.Distance(this.transform.position, this.moveTarget);
                        if (leg < 3)
                        {
                            this.state = "targetzigzag1b";
                        }

                        if (leg < 40)
                        {
                            // Closes the portal left by the previous attack while the boss is
                            // within 40 units of the first leg's end.
                            this.setVortex(1, (this.vortexes[1].position), 3);
                        }
                    }
                }

                if (this.state == "targetzigzag1b")
                {
                    this.moveTarget = Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(-20, 0, 0));
                    this.state = "movezigzag1b";
                }

                else
                {
                    if (this.state == "movezigzag1b")
                    {
                        this.Move1a();
                        leg = Vector3.Distance(this.transform.position, this.moveTarget);
                        if (leg < 3)
                        {
                            this.state = "targetzigzag1c";
                        }
                    }
                }

                if (this.state == "targetzigzag1c")
                {
                    this.moveTarget = Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(30, 0, 10));
                    this.state = "movezigzag1c";
                }

                else
                {
                    if (this.state == "movezigzag1c")
                    {
                        this.Move1a();
                        leg = Vector3.Distance(this.transform.position, this.moveTarget);
                        if (leg < 3)
                        {
                            this.state = "targetzigzag1d";
                        }
                    }
                }

                if (this.state == "targetzigzag1d")
                {
                    this.moveTarget = Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(-20, 0, -25));
                    this.state = "movezigzag1d";
                }

                else
                {
                    if (this.state == "movezigzag1d")
                    {
                        this.Move1a();
                        leg = Vector3.Distance(this.transform.position, this.moveTarget);
                        if (leg < 3)
                        {
                            // With the default maxPasses of 1, this test fails and the route goes
                            // straight to the portal attack.
                            if (this.curPass < this.maxPasses)
                            {
                                this.state = "targetzigzag1a";
                                this.curPass++;
                                // Random.Range with int arguments excludes its upper bound, so the
                                // yaw is a whole number from 0 to 359.
                                this.phaseRotation = UnityEngine.Random.Range(0, 360);
                                this.transform.position = Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(-20, 0, -20));
                                this.Move1a();
                                // CheckPhase may switch to phase 2 here; phases 1 and 3 call it
                                // only at the end of a route.
                                this.CheckPhase();
                            }

                            else
                            {
                                this.curPass = 1;
                                // Sets up the portal attack: the boss starts 40 units out on the
                                // rotated -z axis and aims for 14 units out, with portal 1 opening
                                // at 23 units, between the two.
                                this.state = "attackportal1a";
                                this.phaseRotation = UnityEngine.Random.Range(0, 360);
                                this.transform.position = Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(0, 0, -40));

                                this.moveTarget = Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(0, 0, -14));

                                this.setVortex(1, (Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(0, 0, -23))), 1);
                                this.Move1a();
                                this.CheckPhase();
                            }
                        }
                    }

                    else
                    {
                        if (this.state == "attackportal1a")
                        {
                            // Beyond 10 units, Move1e drives straight at the target. Inside 10
                            // units, Move1b slows in proportion to distance and lines the segments
                            // up behind the head. At speed 10, for example, the boss moves 10 per
                            // second at 8 units and 2.5 per second at 2 units.
                            leg = Vector3.Distance(this.transform.position, this.moveTarget);
                            if (leg > 10)
                            {
                                this.Move1e();
                            }

                            else
                            {
                                this.Move1b();
                                if (leg < 2)
                                {
                                    // Stops in front of the portal and plays the second antler
                                    // clips; for the next 4 s Move1c sways the head while bursts
                                    // fire.
                                    this.state = "attackportal1b";
                                    this.phaseTimer = 0;
                                    this.phaseDuration = 4;
                                    this.movementSpeed = 0;
                                    this.leftAntler.GetComponent<Animation>().Play("Boss4AntlerL2");
                                    this.rightAntler.GetComponent<Animation>().Play("Boss4AntlerR2");
                                }
                            }
                        }

                        else
                        {
                            if (this.state == "attackportal1b")
                            {
                                this.Move1c();
                                this.phaseTimer = this.phaseTimer + Time.deltaTime;
                                if (this.phaseTimer > this.phaseDuration)
                                {
                                    // After 4 s the boss backs out to 40 units on the rotated -z
                                    // axis; Move1c has already started accelerating it backward
                                    // during the last 15%.
                                    this.state = "attackportal1c";
                                    this.phaseTimer = 0;
                                    this.phaseDuration = 2;
                                    this.moveTarget = Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(0, 0, -40));
                                }
                            }

                            else
                            {
                                if (this.state == "attackportal1c")
                                {
                                    // Move1d only backs the root away and rescales parts; the head
                                    // and segments stay where Move1c left them.
                                    this.Move1d();
                                    leg = Vector3.Distance(this.transform.position, this.moveTarget);
                                    if (leg < 3)
                                    {
                                        // Returns to the zigzag at a new random rotation with
                                        // speed restored, refills the history with the head's
                                        // position, replays the first antler clips and closes the
                                        // attack portal.
                                        this.state = "targetzigzag1a";
                                        this.movementSpeed = this.pMoveSpeed;
                                        this.curPass = 1;
                                        this.phaseRotation = UnityEngine.Random.Range(0, 360);
                                        this.transform.position = Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(-20, 0, -20));
                                        this.Move1Reset();
                                        this.Move1a();
                                        this.leftAntler.GetComponent<Animation>().Play("Boss4AntlerL1");
                                        this.rightAntler.GetComponent<Animation>().Play("Boss4AntlerR1");
                                        this.setVortex(1, (this.vortexes[1].position), 3);
                                    }
                                }
                            }
                        }
                    }
                }

                // Runs after the state chain. On the step where attackportal1a switches to
                // attackportal1b with phaseTimer set to 0, it resets the burst timer and loads
                // pShotDelay1; on later steps phaseTimer has already moved above 0.
                if (this.state == "attackportal1b")
                {
                    if (this.phaseTimer <= 0)
                    {
                        this.shotTimer = 0;
                        this.shotDelay=pShotDelay1;
                    }

                    // Bursts fire only between 1 s and 3 s into the 4 s hold.
                    if (this.phaseTimer >= 1 && this.phaseTimer < 3)
                    {
                        this.shotTimer += Time.deltaTime;
                        if (this.shotTimer >= this.shotDelay)
                        {
                            // Each burst fires 3 shots from the head. Each shot is turned by a
                            // random whole yaw from -12 to 11 degrees off the head's facing and
                            // given a random whole speed from 8 to 27.
                            for (var shotIndex = 0; shotIndex < 3; shotIndex++)
                            {
                                yawOffset = UnityEngine.Random.Range(-12, 12);
                                shotVec = (player.transform.position - this.transform.position).normalized;
                                horz = 0;
                                vert = 0;
                                shotVec = Quaternion.Euler(horz, 0, vert) * shotVec;
                                shotCur = (Transform)Instantiate(this.shotTypes[1], this.head.position, this.head.rotation * Quaternion.Euler(0, yawOffset, 0));
                                shotCur.GetComponent<scriptBossShot4_1>().damage = 2;
                                shotCur.GetComponent<scriptBossShot4_1>().shotSpeed = UnityEngine.Random.Range(8, 28);
                            }

                            // At most one burst fires per step. If shotDelay is shorter than a
                            // step, the remainder keeps growing and a burst fires on every step of
                            // the window.
                            this.shotTimer = this.shotTimer - this.shotDelay;
                        }
                    }
                }

                // Spawn time counts only while fewer than 10 enemies are registered, and it counts
                // in every phase-1 state.
                if (GameManager.getInstance().enemyManager.enemies.length < 10)
                {
                    this.spawnTimer = this.spawnTimer + Time.deltaTime;
                }

                // Subtracting spawnWait instead of zeroing keeps the overshoot, so spawns average
                // one per spawnWait of counted time, 2 s by default.
                if (this.spawnTimer > spawnWait)
                {
                    this.spawnTimer = this.spawnTimer - spawnWait;
                    Transform spawnCur;
                    // Spawns at segments[17] with the root's rotation, sets both health fields to
                    // pSpawnHealth, passes on child health and speed, and registers the spawn with
                    // the enemy manager.
                    spawnCur = (Transform)Instantiate(this.spawnType, this.segments[17].position, this.transform.rotation);
                    spawnCur.GetComponent<scriptEnemy>().healthMax = spawnCur.GetComponent<scriptEnemy>().health = this.pSpawnHealth;
                    spawnCur.GetComponent<scriptMoveEnemy31>().pSpawnHealth = this.pSpawnChildHealth;
                    spawnCur.GetComponent<scriptMoveEnemy31>().pSpawnSpeed = this.pSpawnSpeed;
                    GameManager.getInstance().enemyManager.Add(spawnCur);
                }
            }
            else
            {
                if (phase == 2)
                {
                    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<scriptCamera>().showIndicator(true, this.transform.position);
                    // Spiral setup: a random yaw, a start 30 units out, speed 1.4 times
                    // pMoveSpeed, an 8 s loop and a 0.8 s spawn wait. The heading is set to point
                    // from the previous moveTarget toward the new position.
                    if (this.state == "targetspiral2")
                    {
                        this.phaseRotation = UnityEngine.Random.Range(0, 360);
                        this.transform.position = Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(-30, 0, 0));
                        this.directionV = (this.transform.position - this.moveTarget).normalized;
                        this.movementSpeed = pMoveSpeed * 1.4f;
                        this.Move1a();
                        this.state = "movespiral2a";
                        this.phaseDuration = 8f;
                        this.phaseTimer = 0f;
                        this.spawnWait = 0.8f;
                    }

                    if (this.state == "movespiral2a")
                    {
                        this.phaseTimer = this.phaseTimer + Time.deltaTime;
                        // Target is the loop's progress from 0 to 1, and moveTarget circles the
                        // origin at radius 20 once per phaseDuration. With phaseRotation 0, the
                        // point is (-20, 0, 0) at 0, (0, 0, 20) at 0.25 and (20, 0, 0) at 0.5.
                        target = (this.phaseTimer / this.phaseDuration);
                        legNext = 20f;
                        moveTarget = Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(-Mathf.Cos(target * Mathf.PI * 2) * legNext, 0, Mathf.Sin(target * Mathf.PI * 2) * legNext));

                        // Move2a keeps the target's y, which the next state relies on as its
                        // target sinks.
                        this.Move2a();
                        if (this.phaseTimer > phaseDuration)
                        {
                            this.state = "movespiral2b";
                            this.phaseTimer = 0;
                            this.phaseDuration = 4;
                        }
                    }

                    // Over 4 s the target traces half a circle while its radius shrinks from 20 to
                    // 0 and its y drops from 0 to -20; the boss's scale falls from 1.2 to 0.4.
                    // Halfway, at target 0.5, the radius is 10, y is -10, the point is (0, -10,
                    // 10) and the scale is 0.8.
                    if (this.state == "movespiral2b")
                    {
                        this.phaseTimer = this.phaseTimer + Time.deltaTime;
                        target = (this.phaseTimer / this.phaseDuration);

                        //readius of circle is shrinking
                        legNext = 20f * (1 - target);
                        //Y displacement of the underground
                        leg = -20 * target;
                        moveTarget = Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(-Mathf.Cos(target * Mathf.PI) * legNext, leg, Mathf.Sin(target * Mathf.PI) * legNext));
                        this.transform.localScale = new Vector3(0.8f * (1 - target) + 0.4f, 0.8f * (1 - target) + 0.4f, 0.8f * (1 - target) + 0.4f);

                        this.Move2a();
                        if (this.phaseTimer > phaseDuration)
                        {
                            // After the dive, the boss waits 10 s parked at (50, 0, 0) with the
                            // indicator hidden. Its heading is -x, away from a target 1 unit to
                            // its +x.
                            this.state = "waitspiral2";
                            this.phaseTimer = 0;
                            this.phaseDuration = 10;
                            this.movementSpeed = 7;
                            this.transform.position = new Vector3(50, 0, 0);
                            this.moveTarget = new Vector3(51, 0, 0);
                            this.directionV = (this.transform.position - this.moveTarget).normalized;
                            this.Move1a();
                        }
                    }

                    if (this.state == "waitspiral2")
                    {
                        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<scriptCamera>().showIndicator(false, this.transform.position);
                        this.phaseTimer = this.phaseTimer + Time.deltaTime;

                        this.Move1a();
                        flatPos = this.transform.position;
                        flatPos.y = 0f;
                        this.transform.position = flatPos;
                        // From 3 s on, portal 0 is asked to close in place; calls while it is
                        // already closing return early.
                        if (this.phaseTimer > 3)
                        {
                            this.setVortex(0, (this.vortexes[0].position), 3);
                        }

                        if (this.phaseTimer > phaseDuration)
                        {
                            // Enters phase 3: spawns slow to one per 3 s, scale returns to 1.2,
                            // speed becomes 1.2 times pMoveSpeed, and the zigzag restarts from a
                            // random rotation.
                            this.phase = 3;
                            this.spawnWait = 3f;
                            this.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                            this.movementSpeed = pMoveSpeed * 1.2f;

                            this.phaseRotation = UnityEngine.Random.Range(0, 360);
                            this.transform.position = Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(-20, 0, -20));
                            this.Move1Reset();
                            this.Move1a();
                            this.state = "targetzigzag3a";
                        }
                    }

                    // Phase 2 spawns only during the 8 s loop, with a cap of 20 enemies, and moves
                    // each spawn to y = 0.
                    if (this.state == "movespiral2a")
                    {
                        if (GameManager.getInstance().enemyManager.enemies.length < 20)
                        {
                            this.spawnTimer = this.spawnTimer + Time.deltaTime;
                        }

                        if (this.spawnTimer > spawnWait)
                        {
                            this.spawnTimer = this.spawnTimer - spawnWait;
                            Transform spawnCur;
                            spawnCur = (Transform)Instantiate(this.spawnType, this.segments[17].position, this.transform.rotation);
                            flatPos = spawnCur.position;
                            flatPos.y = 0;
                            spawnCur.position = flatPos;
                            spawnCur.GetComponent<scriptEnemy>().healthMax = spawnCur.GetComponent<scriptEnemy>().health = this.pSpawnHealth;
                            spawnCur.GetComponent<scriptMoveEnemy31>().pSpawnHealth = this.pSpawnChildHealth;
                            spawnCur.GetComponent<scriptMoveEnemy31>().pSpawnSpeed = this.pSpawnSpeed;
                            GameManager.getInstance().enemyManager.Add(spawnCur);
                        }
                    }
                }

                //Phase 3
                else
                {
                    if (phase == 3)
                    {
                        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<scriptCamera>().showIndicator(true, this.transform.position);
                        if (state == "targetzigzag3a")
                        {
                            this.moveTarget = Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(10, 0, -15));
                            // Unlike phase 1, the heading is reset here to point away from the new
                            // target, so Move1a must turn the boss around toward it.
                            this.directionV = (this.transform.position - this.moveTarget).normalized;
                            this.state = "movezigzag3a";
                        }

                        else
                        {
                            if (this.state == "movezigzag3a")
                            {
                                // During the first leg the root is held at y = 0 before each step.
                                flatPos = this.transform.position;
                                flatPos.y = 0f;
                                this.transform.position = flatPos;
                                this.Move1a();
                                leg = Vector3.Distance(this.transform.position, this.moveTarget);
                                if (leg < 3)
                                {
                                    this.state = "targetzigzag3b";
                                }
                            }
                        }

                        if (this.state == "targetzigzag3b")
                        {
                            this.moveTarget = Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(-20, 0, 0));
                            this.state = "movezigzag3b";
                        }

                        else
                        {
                            if (this.state == "movezigzag3b")
                            {
                                this.Move1a();
                                leg = Vector3.Distance(this.transform.position, this.moveTarget);
                                if (leg < 3)
                                {
                                    this.state = "targetzigzag3c";
                                }
                            }
                        }

                        if (this.state == "targetzigzag3c")
                        {
                            this.moveTarget = Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(30, 0, 10));
                            this.state = "movezigzag3c";
                        }

                        else
                        {
                            if (this.state == "movezigzag3c")
                            {
                                this.Move1a();
                                leg = Vector3.Distance(this.transform.position, this.moveTarget);
                                if (leg < 3)
                                {
                                    this.state = "targetzigzag3d";
                                }
                            }
                        }
                        if (this.state == "targetzigzag3d")
                        {
                            this.moveTarget = Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(-20, 0, -25));
                            this.state = "movezigzag3d";
                        }

                        else
                        {
                            if (this.state == "movezigzag3d")
                            {
                                this.Move1a();
                                leg = Vector3.Distance(this.transform.position, this.moveTarget);
                                if (leg < 3)
                                {
                                    if (this.curPass < this.maxPasses)
                                    {
                                        this.state = "targetzigzag3a";
                                        this.curPass = this.curPass + 1;
                                        this.phaseRotation = UnityEngine.Random.Range(0, 360);
                                        this.transform.position = Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(-20, 0, -20));
                                        this.Move1a();
                                        // May switch to phase 4 once health is below 30% of
                                        // maxHealth.
                                        this.CheckPhase();
                                    }

                                    else
                                    {
                                        this.curPass = 1;
                                        this.state = "attackportal3a";
                                        this.phaseRotation = UnityEngine.Random.Range(0, 360);
                                        this.transform.position = Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(0, 0, -40));

                                        this.setVortex(1, (Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(0, 0, -23))), 1);

                                        this.moveTarget = Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(0, 0, -14));
                                        this.Move1a();
                                        this.CheckPhase();
                                    }
                                }
                            }

                            else
                            {
                                if (this.state == "attackportal3a")
                                {
                                    leg = Vector3.Distance(this.transform.position, this.moveTarget);
                                    if (leg > 10)
                                    {
                                        this.Move1e();
                                    }

                                    else
                                    {
                                        this.Move1b();
                                        if (leg < 2)
                                        {
                                            this.leftAntler.GetComponent<Animation>().Play("Boss4AntlerL2");
                                            this.rightAntler.GetComponent<Animation>().Play("Boss4AntlerR2");

                                            this.state = "attackportal3b";
                                            this.phaseTimer = 0;
                                            this.phaseDuration = 4;
                                            this.movementSpeed = 0;
                                        }
                                    }
                                }

                                else
                                {
                                    if (this.state == "attackportal3b")
                                    {
                                        this.Move1c();
                                        this.phaseTimer += Time.deltaTime;
                                        if (this.phaseTimer > this.phaseDuration)
                                        {
                                            this.state = "attackportal3c";
                                            this.phaseTimer = 0;
                                            this.phaseDuration = 2;
                                            this.moveTarget = Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(0, 0, -40));
                                        }
                                    }

                                    else
                                    {
                                        if (this.state == "attackportal3c")
                                        {
                                            this.Move1d();
                                            leg = Vector3.Distance(this.transform.position, this.moveTarget);
                                            if (leg < 3)
                                            {
                                                // Back to the zigzag at 1.2 times pMoveSpeed, the
                                                // phase-3 speed, where phase 1 restores the base
                                                // speed.
                                                this.state = "targetzigzag3a";
                                                this.movementSpeed = this.pMoveSpeed * 1.2f;
                                                this.curPass = 1;
                                                this.phaseRotation = UnityEngine.Random.Range(0, 360);
                                                this.transform.position = Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(-20, 0, -20));
                                                this.leftAntler.GetComponent<Animation>().Play("Boss4AntlerL1");
                                                this.rightAntler.GetComponent<Animation>().Play("Boss4AntlerR1");
                                                this.setVortex(1, (this.vortexes[1].position), 3);
                                                this.Move1Reset();
                                                this.Move1a();
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Same burst timing, shot count and speeds as phase 1's attack.
                        if (this.state == "attackportal3b")
                        {
                            if (this.phaseTimer <= 0)
                            {
                                this.shotTimer = 0;
                                this.shotDelay=pShotDelay1;
                            }

                            if (this.phaseTimer >= 1 && this.phaseTimer < 3)
                            {
                                this.shotTimer=this.shotTimer+Time.deltaTime;
                                if (this.shotTimer >= this.shotDelay)
                                {
                                    for (var shotIndex = 0; shotIndex < 3; shotIndex++)
                                    {
                                        yawOffset = UnityEngine.Random.Range(-12, 12);
                                        shotVec = (player.transform.position - this.transform.position).normalized;

                                        horz = 0f;
                                        vert = 0f;
                                        shotVec = Quaternion.Euler(horz, 0, vert) * shotVec;

                                        shotCur = (Transform)Instantiate(this.shotTypes[1], this.head.position, this.head.rotation * Quaternion.Euler(0, yawOffset, 0));

                                        shotCur.GetComponent<scriptBossShot4_1>().damage = 2;
                                        shotCur.GetComponent<scriptBossShot4_1>().shotSpeed = UnityEngine.Random.Range(8, 28);
                                    }

                                    this.shotTimer = this.shotTimer - this.shotDelay;
                                }
                            }
                        }
                        else
                        {
                            // Outside the portal attack, phase 3 drops a shotTypes[0] from the
                            // head every 0.35 s and spawns with a cap of 10; both pause for the
                            // attack's three states.
                            if (this.state != "attackportal3a" && this.state != "attackportal3c")
                            {
                                this.slimeTimer = this.slimeTimer + Time.deltaTime;
                                if (this.slimeTimer > 0.35f)
                                {
                                    // Subtracting the interval keeps the overshoot, so the drops
                                    // stay on a 0.35 s rhythm.
                                    this.slimeTimer = this.slimeTimer - 0.35f;
                                    shotCur = (Transform)Instantiate(this.shotTypes[0], this.head.position, this.transform.rotation);
                                }

                                if (GameManager.getInstance().enemyManager.enemies.length < 10)
                                {
                                    this.spawnTimer = this.spawnTimer + Time.deltaTime;
                                }

                                if (this.spawnTimer > spawnWait)
                                {
                                    this.spawnTimer = this.spawnTimer - spawnWait;
                                    Transform spawnCur;
                                    spawnCur = (Transform)Instantiate(this.spawnType, this.segments[17].position, this.transform.rotation);
                                    spawnCur.GetComponent<scriptEnemy>().healthMax = spawnCur.GetComponent<scriptEnemy>().health = this.pSpawnHealth;
                                    spawnCur.GetComponent<scriptMoveEnemy31>().pSpawnHealth = this.pSpawnChildHealth;
                                    spawnCur.GetComponent<scriptMoveEnemy31>().pSpawnSpeed = this.pSpawnSpeed;
                                    GameManager.getInstance().enemyManager.Add(spawnCur);
                                }
                            }
                        }
                    }

                    else {
                        if (phase == 4) {
                            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<scriptCamera>().showIndicator(true, this.transform.position);
                            // Same spiral as phase 2 but faster: 1.8 times pMoveSpeed, a 6 s loop
                            // and one spawn every 0.5 s.
                            if (this.state == "targetspiral4") {
                                this.phaseRotation = UnityEngine.Random.Range(0, 360);
                                this.transform.position = Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(-30, 0, 0));
                                this.directionV = (this.transform.position - this.moveTarget).normalized;

                                this.movementSpeed = pMoveSpeed * 1.8f;
                                this.Move1a();
                                this.state = "movespiral4a";
                                this.phaseDuration = 6f;
                                this.phaseTimer = 0f;
                                this.spawnWait = 0.5f;
                            }

                            if (this.state == "movespiral4a") {
                                this.phaseTimer = this.phaseTimer + Time.deltaTime;
                                target = (this.phaseTimer / this.phaseDuration);
                                legNext = 20f;
                                moveTarget = Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(-Mathf.Cos(target * Mathf.PI * 2) * legNext, 0, Mathf.Sin(target * Mathf.PI * 2) * legNext));

                                this.Move2a();
                                if (this.phaseTimer > phaseDuration) {
                                    this.state = "movespiral4b";
                                    this.phaseTimer = 0;
                                    this.phaseDuration = 4;
                                }
                            }

                            if (this.state == "movespiral4b") {
                                this.phaseTimer = this.phaseTimer + Time.deltaTime;
                                target = (this.phaseTimer / this.phaseDuration);

                                //readius of circle is shrinking
                                legNext = 20f * (1 - target);
                                //Y displacement of the underground
                                leg = -20 * target;
                                moveTarget = Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(-Mathf.Cos(target * Mathf.PI) * legNext, leg, Mathf.Sin(target * Mathf.PI) * legNext));
                                this.transform.localScale = new Vector3(0.8f * (1 - target) + 0.4f, 0.8f * (1 - target) + 0.4f, 0.8f * (1 - target) + 0.4f);

                                this.Move2a();
                                if (this.phaseTimer > phaseDuration) {
                                    this.state = "waitspiral4";
                                    this.phaseTimer = 0;
                                    this.phaseDuration = 10;
                                    this.movementSpeed = 7;
                                    this.transform.position = new Vector3(50, 0, 0);
                                    this.moveTarget = new Vector3(51, 0, 0);
                                    this.directionV = (this.transform.position - this.moveTarget).normalized;
                                    // Unlike phase 2, the wait steps with Move2a, which steers in
                                    // 3D; the root is flattened to y = 0 after each step.
                                    this.Move2a();
                                }
                            }

                            if (this.state == "waitspiral4") {
                                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<scriptCamera>().showIndicator(false, this.transform.position);
                                this.phaseTimer = this.phaseTimer + Time.deltaTime;

                                this.Move2a();
                                flatPos = this.transform.position;
                                flatPos.y = 0f;
                                this.transform.position = flatPos;

                                // Enters phase 5: spawns every 2.5 s, bursts every pShotDelay2,
                                // scale 1.2, speed 1.4 times pMoveSpeed, a narrower 40-degree
                                // wiggle, and the rotation reset to identity.
                                if (this.phaseTimer > phaseDuration) {
                                    this.phase = 5;
                                    this.spawnWait = 2.5f;
                                    this.shotDelay=pShotDelay2;
                                    this.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                                    this.movementSpeed = pMoveSpeed * 1.4f;

                                    this.phaseRotation = UnityEngine.Random.Range(0, 360);
                                    this.transform.position = Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(-20, 0, -20));
                                    this.Move1Reset();
                                    this.Move1a();
                                    this.state = "targetzigzag5a";
                                    this.wiggleRotation = 40f;
                                    this.transform.rotation = Quaternion.identity;
                                }
                            }

                            // Same spawning as phase 2's loop: a cap of 20, with each spawn moved
                            // to y = 0.
                            if (this.state == "movespiral4a") {
                                if (GameManager.getInstance().enemyManager.enemies.length < 20) {
                                    this.spawnTimer = this.spawnTimer + Time.deltaTime;
                                }

                                if (this.spawnTimer > spawnWait) {
                                    this.spawnTimer = this.spawnTimer - spawnWait;
                                    Transform spawnCur;
                                    spawnCur = (Transform)Instantiate(this.spawnType, this.segments[17].position, this.transform.rotation);
                                    flatPos = spawnCur.position;
                                    flatPos.y = 0;
                                    spawnCur.position = flatPos;
                                    spawnCur.GetComponent<scriptEnemy>().healthMax = spawnCur.GetComponent<scriptEnemy>().health = this.pSpawnHealth;
                                    spawnCur.GetComponent<scriptMoveEnemy31>().pSpawnHealth = this.pSpawnChildHealth;
                                    spawnCur.GetComponent<scriptMoveEnemy31>().pSpawnSpeed = this.pSpawnSpeed;
                                    GameManager.getInstance().enemyManager.Add(spawnCur);
                                }
                            }

                            // Drops come every 0.3 s throughout phase 4, whatever the state.
                            this.slimeTimer = this.slimeTimer + Time.deltaTime;
                            if (this.slimeTimer > 0.3f) {
                                this.slimeTimer = this.slimeTimer - 0.3f;
                                shotCur = (Transform)Instantiate(this.shotTypes[0], this.head.position, this.transform.rotation);
                            }
                        }

                        //Phase 5
                        else
                        {
                            if (phase == 5)
                            {
                                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<scriptCamera>().showIndicator(true, this.transform.position);
                                // Each run starts at rotated (30, 0, 0), opens portal 1 at (23, 0,
                                // 0) just ahead, and crosses the centre to (-30, 0, 0). The
                                // 180-radian limit lets RotateTowards put the heading straight
                                // onto the target.
                                if (state == "targetzigzag5a")
                                {
                                    this.phaseRotation = UnityEngine.Random.Range(0, 360);
                                    this.transform.position = Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(30, 0, 0));
                                    this.setVortex(1, (Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(23, 0, 0))), 1);

                                    this.moveTarget = Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(-30, 0, 0));

                                    Vector3 targetDir;
                                    targetDir = (moveTarget - this.transform.position).normalized;
                                    targetDir.Normalize();
                                    this.directionV = Vector3.RotateTowards(this.directionV, targetDir, 180f, 0f).normalized;
                                    this.state = "movezigzag5a";
                                }

                                if (this.state == "movezigzag5a")
                                {
                                    this.Move1a();
                                    leg = Vector3.Distance(this.transform.position, this.moveTarget);
                                    // Reaching the far end returns to the setup state, which picks
                                    // a new rotation on the next step.
                                    if (leg < 3)
                                    {
                                        this.state = "targetzigzag5a";
                                    }

                                    else
                                    {
                                        // Portal requests depend on the remaining distance out of
                                        // 60. From 40 down to 30, portal 0 from the last run
                                        // closes; from 30 down to 20, portal 1 behind the boss
                                        // closes; under 20, portal 0 opens at (-23, 0, 0) as the
                                        // exit. At leg 25, for example, only portal 1 is asked to
                                        // close.
                                        if (leg < 20)
                                        {
                                            // The position test skips the call once portal 0 is at
                                            // the exit; setVortex would also return early while
                                            // the portal is opening or open.
                                            if (this.vortexes[0].position != Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(-23, 0, 0)))
                                            {
                                                this.setVortex(0, (Quaternion.Euler(0, this.phaseRotation, 0) * (new Vector3(-23, 0, 0))), 1);
                                            }
                                        }

                                        else
                                        {
                                            if (leg < 30)
                                            {
                                                this.setVortex(1, (this.vortexes[1].position), 3);
                                            }

                                            else
                                            {
                                                if (leg < 40)
                                                {
                                                    this.setVortex(0, (this.vortexes[0].position), 3);
                                                }
                                            }
                                        }
                                    }
                                }

                                // Phase 5 fires 4 shots per burst at whole speeds from 18 to 23,
                                // every shotDelay, for the whole phase.
                                this.shotTimer = this.shotTimer + Time.deltaTime;
                                if (this.shotTimer >= this.shotDelay)
                                {
                                    for (var shotIndex = 0; shotIndex < 4; shotIndex++)
                                    {
                                        yawOffset = UnityEngine.Random.Range(-12, 12);
                                        shotVec = (player.transform.position - this.transform.position).normalized;

                                        horz = 0f;
                                        vert = 0f;
                                        shotVec = Quaternion.Euler(horz, 0, vert) * shotVec;

                                        shotCur = (Transform)Instantiate(this.shotTypes[1], this.head.position, this.head.rotation * Quaternion.Euler(0, yawOffset, 0));

                                        shotCur.GetComponent<scriptBossShot4_1>().damage = 2;
                                        shotCur.GetComponent<scriptBossShot4_1>().shotSpeed = UnityEngine.Random.Range(18, 24);
                                    }

                                    this.shotTimer = this.shotTimer - this.shotDelay;
                                }

                                this.slimeTimer = this.slimeTimer + Time.deltaTime;
                                if (this.slimeTimer > 0.3f)
                                {
                                    this.slimeTimer = this.slimeTimer - 0.3f;
                                    shotCur = (Transform)Instantiate(this.shotTypes[0], this.head.position, this.transform.rotation);
                                }

                                // Spawns use a cap of 10 and get 1.2 times pSpawnHealth, with
                                // healthMax and health set equal.
                                if (GameManager.getInstance().enemyManager.enemies.length < 10)
                                {
                                    this.spawnTimer = this.spawnTimer + Time.deltaTime;
                                }

                                if (this.spawnTimer > spawnWait)
                                {
                                    this.spawnTimer = this.spawnTimer - spawnWait;
                                    Transform spawnCur;
                                    spawnCur = (Transform)Instantiate(this.spawnType, this.segments[17].position, this.transform.rotation);
                                    spawnCur.GetComponent<scriptEnemy>().healthMax = spawnCur.GetComponent<scriptEnemy>().health = this.pSpawnHealth * 1.2f;
                                    spawnCur.GetComponent<scriptMoveEnemy31>().pSpawnHealth = this.pSpawnChildHealth;
                                    spawnCur.GetComponent<scriptMoveEnemy31>().pSpawnSpeed = this.pSpawnSpeed;
                                    GameManager.getInstance().enemyManager.Add(spawnCur);
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
        // Hit flash: after Damage swaps the head material, the next three steps count hitShown up
        // and add 2 to hitShownTimer, and the fourth restores mainMat. With the decrement below,
        // the timer reads 1, 2, 3, then 2, 1, 0, so a new flash can start about six steps after a
        // hit.
        if (this.mainMat != head.GetComponent<Renderer>().material)
        {
            if (this.hitShown < 3)
            {
                this.hitShown++;
                this.hitShownTimer = this.hitShownTimer + 2;
            }

            else
            {
                head.GetComponent<Renderer>().material = this.mainMat;
            }
        }

        this.hitShownTimer = this.hitShownTimer - 1;
        #region vortexes
        // Runs after the phase logic, so portal requests made above affect position, scale and
        // sound in the same step.
        updateVortexes();
        #endregion vortexes
        GameObject mainCamera;
        mainCamera = GameObject.FindGameObjectsWithTag("MainCamera")[0];
        // Health bar fraction: 600 / 1000 shows 0.6, and with both fields at -1 it shows 1.
        mainCamera.GetComponent<scriptCamera>().showBossHealth(true, health / maxHealth);
    }
    #region MovementModes
    /// <summary>
    /// Steers the root toward moveTarget on the XZ plane, moves it forward, offsets the head
    /// sideways by the wiggle, then hands off to MoveWiggleStretch; its steps match Move1a's.
    /// </summary>
    public virtual void Move0a()
    {
        Vector3 toTarget;
        // y is dropped after normalising and the vector is renormalised, so only the horizontal
        // direction counts; a target straight above or below gives a zero vector.
        toTarget = (moveTarget - this.transform.position).normalized;
        toTarget.y = 0;
        toTarget.Normalize();
        float turnStep;
        turnStep = turnSpeed * Time.deltaTime;
        // Turns the heading by at most turnStep radians and keeps its length at 1.
        directionV = Vector3.RotateTowards(directionV, toTarget, turnStep, 0f).normalized;
        float movement;
        movement = movementSpeed * Time.deltaTime;
        // Translate moves along the root's local forward axis, which is still the previous step's
        // heading; the new heading is applied just after.
        this.transform.Translate(0, 0, movement);
        float rSpeed;
        rSpeed = rotSpeed * Time.deltaTime * movementSpeed;
        this.transform.rotation = Quaternion.LookRotation(directionV, Vector3.up);
        wiggleTimer += Time.deltaTime * wiggleSpeed;
        float yRot;
        yRot = this.transform.rotation.eulerAngles.y;
        float yRotRad;
        yRotRad = yRot * Mathf.Deg2Rad;
        Vector3 headPos;
        headPos = head.position;
        // Offsets the head along (cos yaw, -sin yaw), the root's local right side, by
        // sin(wiggleTimer) * wiggleAmp, leaving its y unchanged. With yaw 0, wiggleAmp 3 and a
        // sine of 0.5, the head sits 1.5 units toward +x.
        headPos.x = this.transform.position.x + Mathf.Sin(wiggleTimer) * wiggleAmp * Mathf.Cos(yRotRad);
        headPos.z = this.transform.position.z + Mathf.Sin(wiggleTimer) * wiggleAmp * Mathf.Sin(yRotRad) * -1;
        head.position = headPos;
        // The head's yaw leads its sideways offset by a quarter cycle, so the yaw is largest as
        // the offset passes through zero.
        head.rotation = Quaternion.Euler(0, yRot + Mathf.Cos(wiggleTimer - 0) * wiggleRotation, 0);
        MoveWiggleStretch();
    }
    /// <summary>
    /// Steering and wiggle step used on the zigzags, the phase-5 runs and the phase-2 wait; its
    /// steps match Move0a's.
    /// </summary>
    public virtual void Move1a()
    {
        Vector3 toTarget;
        toTarget = (moveTarget - this.transform.position).normalized;
        toTarget.y = 0;
        toTarget.Normalize();
        float turnStep;
        turnStep = turnSpeed * Time.deltaTime;

        directionV = Vector3.RotateTowards(directionV, toTarget, turnStep, 0f).normalized;
        float movement;
        movement = movementSpeed * Time.deltaTime; 

        this.transform.Translate(0, 0, movement);
        float rSpeed;
        rSpeed = rotSpeed * Time.deltaTime * movementSpeed;
        this.transform.rotation = Quaternion.LookRotation(directionV, Vector3.up);

        // Each helper that advances wiggleTimer adds to the same field, so the wiggle continues
        // without a jump across state changes.
        wiggleTimer += Time.deltaTime * wiggleSpeed;
        float yRot;

        yRot = this.transform.rotation.eulerAngles.y;

        float yRotRad;
        yRotRad = yRot * Mathf.Deg2Rad;

        Vector3 headPos;
        headPos = head.position;
        headPos.x = this.transform.position.x + Mathf.Sin(wiggleTimer) * wiggleAmp * Mathf.Cos(yRotRad);
        headPos.z = this.transform.position.z + Mathf.Sin(wiggleTimer) * wiggleAmp * Mathf.Sin(yRotRad) * -1;
        head.position = headPos;

        head.rotation = Quaternion.Euler(0, yRot + Mathf.Cos(wiggleTimer - 0) * wiggleRotation, 0);
        MoveWiggleStretch();
    }
    /// <summary>
    /// Final approach of the portal attack: the root faces the target and moves at movementSpeed *
    /// distance / 8, the head sits on the root, and the segments form a straight line behind it.
    /// </summary>
    public virtual void Move1b()
    {
        Vector3 toTarget;
        toTarget = (moveTarget - this.transform.position).normalized;
        toTarget.y = 0;
        toTarget.Normalize();
        int i;
        i = default(int);
        float dist;
        dist = Vector3.Distance(this.transform.position, this.moveTarget);
        float movement;
        // Speed falls linearly to zero at the target; at 4 units with speed 9, for example, it is
        // 4.5 per second.
        movement = movementSpeed * (dist / 8) * Time.deltaTime;

        this.transform.Translate(0, 0, movement);
        this.transform.rotation = Quaternion.LookRotation(toTarget, Vector3.up);
        Vector3 headPos;
        headPos = this.head.position;
        headPos.x = this.transform.position.x;
        headPos.z = this.transform.position.z;
        this.head.position = headPos;
        this.head.rotation = Quaternion.LookRotation(toTarget, Vector3.up);
        segments[0].position = this.head.position - (toTarget * 1);
        // Each segment sits 1 unit further back along -toTarget than the one before, so segment 17
        // is 18 units behind the head.
        for (i = 1; i <= segments.Length - 1; i++)
        {
            segments[i].position = segments[i - 1].position - (toTarget * 1);
        }

        // LookRotation is skipped for a zero gap; the loop below stops at the first zero gap and
        // leaves the later rotations unchanged.
        if ((this.head.position - segments[0].position) != Vector3.zero)
        {
            segments[0].rotation = Quaternion.LookRotation(Quaternion.Euler(0, 0, 0) * (this.head.position - segments[0].position), Vector3.up);
        }

        for (i = 1; i <= segments.Length - 1; i++)
        {
            if ((segments[i].position - segments[i - 1].position) == Vector3.zero)
            {
                break;
            }

            segments[i].rotation = Quaternion.LookRotation(Quaternion.Euler(0, 0, 0) * (segments[i - 1].position - segments[i].position), Vector3.up);
        }

        // Rescales the head and segments by their distance to the portals, for example shrinking
        // the head as it nears portal 1.
        MoveSegmentScale();
    }
    /// <summary>
    /// Hold animation of the portal attack, driven by uCurrent = phaseTimer / phaseDuration. The
    /// root stays put while the head and the first segments sway sideways, and in the last 15% the
    /// root accelerates backward.
    /// </summary>
    public virtual void Move1c()
    {
        Vector3 toTarget;
        toTarget = (moveTarget - this.transform.position).normalized;
        toTarget.y = 0;
        toTarget.Normalize();
        float uCurrent;
        uCurrent = this.phaseTimer / this.phaseDuration;
        int i;
        i = 0;
        this.transform.rotation = Quaternion.LookRotation(toTarget, Vector3.up);
        Vector3 headPos;
        headPos = head.position;
        // With yaw r = phaseRotation, the first term moves the head 5 * sin(2πu) along the side
        // axis (cos r, -sin r), and the rest moves it by -sin²(2πu) along the forward axis (sin r,
        // cos r). At u = 0.25 the head is 5 units to the side and 1 unit back; at u = 0 and u =
        // 0.5 it is on the root.
        headPos.x = this.transform.position.x + Mathf.Sin(uCurrent * Mathf.PI * 2) * 5 * Mathf.Sin(this.phaseRotation * Mathf.Deg2Rad + Mathf.PI / 2) + Mathf.Cos(uCurrent * Mathf.PI * 2) * Mathf.Cos(uCurrent * Mathf.PI * 2) * 1 * Mathf.Sin(this.phaseRotation * Mathf.Deg2Rad) - 1 * Mathf.Sin(this.phaseRotation * Mathf.Deg2Rad);
        headPos.z = this.transform.position.z + Mathf.Sin(uCurrent * Mathf.PI * 2) * 5 * Mathf.Cos(this.phaseRotation * Mathf.Deg2Rad + Mathf.PI / 2) + Mathf.Cos(uCurrent * Mathf.PI * 2) * Mathf.Cos(uCurrent * Mathf.PI * 2) * 1 * Mathf.Cos(this.phaseRotation * Mathf.Deg2Rad) - 1 * Mathf.Cos(this.phaseRotation * Mathf.Deg2Rad);
        head.position = headPos;
        // The head's yaw swings up to 50 degrees either side of phaseRotation, in step with the
        // sway.
        head.rotation = Quaternion.Euler(0, this.phaseRotation + Mathf.Sin(uCurrent * Mathf.PI * 2) * 50, 0);
        // Segments first form a straight line spaced 1 unit apart behind the root; the loop below
        // bends only the first 11.
        segments[0].position = this.transform.position - (toTarget * 1);
        for (i = 1; i <= segments.Length - 1; i++)
        {
            segments[i].position = segments[i - 1].position - (toTarget * 1);
        }

        for (i = 0; i <= segments.Length - 1; i++)
        {
            if (i > 10)
            {
                break;
            }

            float scale;
            // Sway weight falls off as (1 - i/10)³: 1 at segment 0, 0.125 at segment 5 and 0 at
            // segment 10, which gives side amplitudes of 3.5, about 0.44 and 0.
            scale = Mathf.Pow(1 - i / 10f, 3f);
            float xAmp;
            xAmp = scale * 3.5f;
            float zAmp;
            zAmp = scale * 0.7f;
            Vector3 segPos;
            segPos = segments[i].position;
            segPos.x = segPos.x + (Mathf.Sin(uCurrent * Mathf.PI * 2) * xAmp * Mathf.Sin(this.phaseRotation * Mathf.Deg2Rad + Mathf.PI / 2) + Mathf.Cos(uCurrent * Mathf.PI * 2) * Mathf.Cos(uCurrent * Mathf.PI * 2) * zAmp * Mathf.Sin(this.phaseRotation * Mathf.Deg2Rad) - zAmp * Mathf.Sin(this.phaseRotation * Mathf.Deg2Rad));
            segPos.z = segPos.z + (Mathf.Sin(uCurrent * Mathf.PI * 2) * xAmp * Mathf.Cos(this.phaseRotation * Mathf.Deg2Rad + Mathf.PI / 2) + Mathf.Cos(uCurrent * Mathf.PI * 2) * Mathf.Cos(uCurrent * Mathf.PI * 2) * zAmp * Mathf.Cos(this.phaseRotation * Mathf.Deg2Rad) - zAmp * Mathf.Cos(this.phaseRotation * Mathf.Deg2Rad));
            segments[i].position = segPos;
            segments[i].rotation = Quaternion.Euler(0, this.phaseRotation + Mathf.Sin(uCurrent * Mathf.PI * 2) * 50 * scale, 0);
        }

        // From u = 0.85, 3.4 s into the 4 s hold, speed grows by movementAcc per second from 0 up
        // to maxSpeed, and the root moves backward along its local -z.
        if (uCurrent > 0.85f)
        {
            this.movementSpeed = Mathf.Clamp(movementSpeed + (movementAcc * Time.deltaTime), 0, maxSpeed);
            float movement;
            movement = movementSpeed * Time.deltaTime;
            this.transform.Translate(0, 0, -movement);
        }

        MoveSegmentScale();
    }
    /// <summary>
    /// Backs the root out along its local -z, accelerating by movementAcc per second up to
    /// maxSpeed, from 0 to 10 in 2 s with the defaults; the head and segments are only rescaled.
    /// </summary>
    public virtual void Move1d()
    {
        movementSpeed = Mathf.Clamp(movementSpeed + (movementAcc * Time.deltaTime), 0, maxSpeed);
        float movement;
        movement = movementSpeed * Time.deltaTime;
        this.transform.Translate(0, 0, -movement);

        MoveSegmentScale();
    }
    /// <summary>
    /// Long-range portal approach: the root faces the target directly, height included, and moves
    /// forward; the head stays on the root with no sideways offset, and MoveWiggleStretch trails
    /// the body behind it.
    /// </summary>
    public virtual void Move1e()
    {
        Vector3 toTarget;
        toTarget = (moveTarget - this.transform.position).normalized;
        toTarget.Normalize();
        float movement;
        movement = movementSpeed * Time.deltaTime;

        this.transform.Translate(0, 0, movement);
        this.transform.rotation = Quaternion.LookRotation(toTarget, Vector3.up);

        // The timer still advances here, so the wiggle keeps its phase when Move1a takes over.
        wiggleTimer += Time.deltaTime * wiggleSpeed;
        float yRot;

        yRot = this.transform.rotation.eulerAngles.y;

        Vector3 headPos;
        headPos = head.position;
        headPos.x = this.transform.position.x;
        headPos.z = this.transform.position.z;
        head.position = headPos;

        head.rotation = Quaternion.Euler(0, yRot, 0);
        MoveWiggleStretch();
    }
    /// <summary>
    /// Overwrites all 200 history entries with the head's current position. It is called after
    /// teleports, before the next movement step moves the head.
    /// </summary>
    public virtual void Move1Reset()
    {
        int i;
        i = 0;
        for (i = 0; i < 200; i++)
        {
            positions[i] = new Vector3(head.position.x, head.position.y, head.position.z);
        }
    }
    /// <summary>
    /// Move1a with the wiggle scaled to 40%. It also steers in 3D, because toTarget keeps y. The
    /// spiral's downward path is followed through this.
    /// </summary>
    public virtual void Move2a()
    {
        Vector3 toTarget;
        toTarget = (moveTarget - this.transform.position).normalized;
        toTarget.Normalize();
        float turnStep;
        turnStep = turnSpeed * Time.deltaTime;

        directionV = Vector3.RotateTowards(directionV, toTarget, turnStep, 0f).normalized;
        float movement;
        movement = movementSpeed * Time.deltaTime;

        this.transform.Translate(0, 0, movement);
        float rSpeed;
        rSpeed = rotSpeed * Time.deltaTime * movementSpeed;
        this.transform.rotation = Quaternion.LookRotation(directionV, Vector3.up);

        wiggleTimer += Time.deltaTime * wiggleSpeed;
        float yRot;

        yRot = this.transform.rotation.eulerAngles.y;

        float yRotRad;
        yRotRad = yRot * Mathf.Deg2Rad;

        Vector3 headPos;
        headPos = head.position;
        // The offset is 0.4 times wiggleAmp, so with phase 2's amplitude of 3 the head swings at
        // most 1.2 units.
        headPos.x = this.transform.position.x + Mathf.Sin(wiggleTimer) * wiggleAmp * 0.4f * Mathf.Cos(yRotRad);
        headPos.z = this.transform.position.z + Mathf.Sin(wiggleTimer) * wiggleAmp * 0.4f * Mathf.Sin(yRotRad) * -1;
        head.position = headPos;

        head.rotation = Quaternion.Euler(0, yRot + Mathf.Cos(wiggleTimer - 0) * wiggleRotation * 0.4f, 0);
        MoveWiggleStretch();
    }
    /// <summary>
    /// Records the head's position in the history, rebuilds the interpolated track, samples a
    /// position for each segment from it, and turns each segment toward the one ahead.
    /// </summary>
    public virtual void MoveWiggleStretch()
    {
        // Written before the shift, so entries 0 and 1 both hold the current head position and
        // entry k, for k of 1 or more, is k - 1 steps old.
        positions[0] = head.position;
        int i;

        // Runs from the tail down so each entry is copied before it is overwritten; the old entry
        // 199 is dropped.
        for (i = 198; i >= 0; i--)
        {
            positions[i + 1].x = positions[i].x;
            positions[i + 1].y = positions[i].y;
            positions[i + 1].z = positions[i].z;
        }

        i = 0;

        int j;
        float peak;
        // History entry i fills slots 10i to 10i + 9: first itself, then nine points each a
        // further tenth of the way toward entry i + 1. From (0, 0, 0) to (1, 0, 0), for example,
        // slot 10i + 3 is (0.3, 0, 0).
        for (i = 0; i < 198; i++)
        {
            stretched[i * 10] = positions[i];
            for (j = 1; j < 10; j++)
            {
                peak = j / 10f;
                // A jump of more than 10 units between two entries, as after a teleport, is not
                // bridged: all nine slots repeat entry i.
                if (Vector3.Distance(positions[i + 1], positions[i]) > 10)
                {
                    peak = 0f;
                }

                stretched[j + i * 10] = new Vector3(positions[i].x + (positions[i + 1].x - positions[i].x) * peak, positions[i].y + (positions[i + 1].y - positions[i].y) * peak, positions[i].z + (positions[i + 1].z - positions[i].z) * peak);
            }
        }
        // Spacing is 60 minus the speed, rounded, in slots of a tenth of a history step each. At
        // speed 12 the spacing is 48 and the offset is round(33.6) = 34, so segment i reads slot
        // 34 + 48i.
        liStep = (int)Mathf.Round(60f - movementSpeed);
        if (this.transform.localScale.x < 1.2f)
        {
            // Below scale 1.2 the spacing shrinks by 10 slots per unit of scale, so scale 0.4 uses
            // 8 fewer slots and draws the smaller body closer together.
            liStep = (int)(liStep - (1.2f - this.transform.localScale.x) * 10);
        }

        float offSet;
        offSet = Mathf.Round(liStep*0.7f);
        for (i = 0; i <= segments.Length - 1; i++)
        {
            // The slot index must stay below 1980 to read written data; with 18 segments at
            // spacing 48, the tail reads slot 34 + 17 × 48 = 850.
            segments[i].position = new Vector3(stretched[(int)(offSet + i * liStep)].x, stretched[(int)(offSet + i * liStep)].y, stretched[(int)(offSet + i * liStep)].z);
        }

        if ((this.head.position - segments[0].position) != Vector3.zero)
        {
            segments[0].rotation = Quaternion.LookRotation(Quaternion.Euler(0, 0, 0) * (this.head.position - segments[0].position), Vector3.up);
        }

        for (i = 1; i <= segments.Length - 1; i++)
        {
            if ((segments[i].position - segments[i - 1].position) == Vector3.zero)
            {
                break;
            }

            // Pairs more than 3 units apart keep their previous rotation, and a zero gap stops the
            // loop so every later segment keeps its rotation too.
            if (Vector3.Distance(segments[i - 1].position, segments[i].position) > 3)
            {
                continue;
            }

            segments[i].rotation = Quaternion.LookRotation(Quaternion.Euler(0, 0, 0) * (segments[i - 1].position - segments[i].position), Vector3.up);
        }

        MoveSegmentScale();
    }
    #endregion
    /// <summary>
    /// Scales the head and each segment by distance to a portal within 5 units, checking portal 0
    /// before portal 1, as scale = distance / 5 × 3. At 2.5 units the scale is 1.5; at 5 units or
    /// more it is 3.
    /// </summary>
    public virtual void MoveSegmentScale()
    {
        int i;
        i = default(int);
        int j;
        j = default(int);
        float distance;
        distance = default(float);
        float distance2;
        distance2 = default(float);
        float maxScale;
        maxScale = 3;
        float lScale;
        lScale =3;
        float maxDist;
        maxDist = 5;
        distance = Vector3.Distance(vortexes[0].position, head.position);
        distance2 = Vector3.Distance(vortexes[1].position, head.position);
        // The head shrinks only for a portal whose scale is above 0; the segment loop below checks
        // distance alone.
        if (distance < maxDist && vortexScales[0] > 0)
        {
            lScale = distance / maxDist * maxScale;
        }

        else
        {
            if (distance2 < maxDist && vortexScales[1] > 0)
            {
                lScale = distance2 / maxDist * maxScale;
            }

            else
            {
                lScale = maxScale;
            }
        }

        // localScale is set outright, so the head's scale is always a value from 0 to 3, whatever
        // it was before.
        head.localScale = new Vector3(lScale, lScale, lScale);
        for (i = 0; i <= segments.Length - 1; i++)
        {
            distance = Vector3.Distance(vortexes[0].position, segments[i].position);
            distance2 = Vector3.Distance(vortexes[1].position, segments[i].position);
            if (distance < maxDist)
            {
                lScale = distance / maxDist * maxScale;
            }

            else
            {
                if (distance2 < maxDist)
                {
                    lScale = distance2 / maxDist * maxScale;
                }

                else
                {
                    lScale = maxScale;
                }
            }

            segments[i].localScale = new Vector3(lScale, lScale, lScale);
        }
    }
    #region phaseMethods
    /// <summary>
    /// Called from Damage. If the health threshold for leaving the phase is crossed during the
    /// first two zigzag legs, it jumps to the third leg, so the route end where CheckPhase runs
    /// comes sooner. With maxHealth 1000 and health 790 in phase 1 on movezigzag1b, for example,
    /// the state becomes targetzigzag1c.
    /// </summary>
    public virtual void CheckPhaseTransition()
    {
        if (phase == 1 && health < maxHealth * 0.8f)
        {
            if (state == "movezigzag1a" || state == "movezigzag1b")
            {
                this.state = "targetzigzag1c";
            }
        }

        if (phase == 3 && health < maxHealth * 0.3f)
        {
            if (state == "movezigzag3a" || state == "movezigzag3b")
            {
                this.state = "targetzigzag3c";
            }
        }
    }
    /// <summary>
    /// Phase switch run at the end of each zigzag route. Phase 1 below 80% of maxHealth becomes
    /// phase 2's spiral, and phase 3 below 30% becomes phase 4's; timers reset and both portals
    /// close in place. With maxHealth 1000, health must be under 800 and under 300 respectively.
    /// </summary>
    public virtual void CheckPhase()
    {
        if (phase == 1 && health < maxHealth * 0.8f)
        {
            this.phase = 2;
            this.state = "targetspiral2";
            this.phaseDuration = 10f;
            this.phaseTimer = 0f;
            this.spawnTimer = 0f;
            this.setVortex(0, (this.vortexes[0].position), 3);
            this.setVortex(1, (this.vortexes[1].position), 3);
        }

        if (phase == 3 && health < maxHealth * 0.3f)
        {
            this.phase = 4;
            this.state = "targetspiral4";
            this.phaseDuration = 10f;
            this.phaseTimer = 0f;
            this.spawnTimer = 0f;
            this.setVortex(0, (this.vortexes[0].position), 3);
            this.setVortex(1, (this.vortexes[1].position), 3);
        }
    }
    #endregion phaseMethods
    /// <summary>
    /// Applies a hit: full damage if the shot lands within 3 units of the head, a quarter
    /// otherwise, so 40 becomes 10.
    /// </summary>
    public virtual void Damage(float pfDamage, Transform shot)
    {
        // Ignores hits once health is at or below 0, which includes the -1 default.
        if (health <= 0)
        {
            return;
        }

        float legHead;
        legHead=default(float);
        Material t=null;
        legHead = Vector3.Distance(shot.position, head.position);
        if (legHead < 3)
        {
            health -= pfDamage;
            // A flash starts only once the previous one has counted down; the damage applies
            // either way.
            if (hitShownTimer <= 0)
            {
                hitShown = 0;
                hitShownTimer = 0;
                // Loads a Material named hitMaterial from a Resources folder each time a flash
                // starts.
                t = Resources.Load("hitMaterial") as Material;
                head.GetComponent<Renderer>().material = t;
            }
        }

        else
        {
            health -= pfDamage * 0.25f;
        }

        // Runs before the death check, so the zigzag shortcut sees the new health.
        CheckPhaseTransition();
        if (health <= 0)
        {
            // Closes both portals before Die, which then destroys them in the same call.
            this.setVortex(0, (this.vortexes[0].position), 3);
            this.setVortex(1, (this.vortexes[1].position), 3);
            Die(true);
        }

    }
    /// <summary>
    /// Spawns staggered explosions and a sound and optionally drops pickups and score. It then
    /// clears the boss bar, shakes the camera, destroys both portals and the boss, and calls
    /// killAllEnemies.
    /// </summary>
    public virtual void Die(bool withScore)
    {
        int i;
        i = default(int);
        Vector3 position;
        position = default(Vector3);
        Transform children;
        // Unity's bool conversion skips the explosions when no prefab is assigned.
        if (explosion)
        {
            for (i = 0; i < 15; i++)
            {
                position = this.transform.position + new Vector3(UnityEngine.Random.Range(-4f, 4f), 0, UnityEngine.Random.Range(-4f, 4f));
                // Each of the 15 explosions sits within ±4 units on x and z, and its
                // ParticleSystem is restarted with a start delay of 0.05 s × i, which spreads them
                // over 0.7 s.
                children = (Transform)Instantiate(explosion, position, this.transform.rotation);
                ((ParticleSystem)children.GetComponent(typeof(ParticleSystem))).Stop();
                ((ParticleSystem)children.GetComponent(typeof(ParticleSystem))).startDelay = 0.05f * i;
                ((ParticleSystem)children.GetComponent(typeof(ParticleSystem))).Play();
            }
        }

        AudioClip destroyClip;
        // PlayClipAtPoint plays the loaded clip from its own temporary source at the boss's
        // position, so it keeps playing after the boss is destroyed.
        destroyClip = Resources.Load("bossexplosion") as AudioClip;
        AudioSource.PlayClipAtPoint(destroyClip, this.transform.position); 

        //Spawn Items!
        Transform pickupType;
        Transform pickupCur;
        float rnd;
        Transform textTypeCur;
        scriptTextScore objScript;
        if (withScore)
        {
            pickupType = null;
            // Drops 50 pickups: each is pickupType[1] when the roll from 0 to 100 is at most 40,
            // about 40% of the time, and pickupType[0] otherwise, scattered within ±5 units on x
            // and z.
            for (i = 0; i < 50; i++)
            {
                rnd = UnityEngine.Random.Range(0f, 100f);
                if (rnd <= 40)
                {
                    pickupType = GameManager.getInstance().pickupType[1];
                }

                else
                {
                    pickupType = GameManager.getInstance().pickupType[0];
                }

                // An unassigned pickup prefab just skips that drop.
                if (pickupType)
                {
                    position = this.transform.position + new Vector3(UnityEngine.Random.Range(-5f, 5f), 0, UnityEngine.Random.Range(-5f, 5f));
                    pickupCur = (Transform)Instantiate(pickupType, position, this.transform.rotation);
                }
            }

            if (textType)
            {
                // Score text is spawned rotated 90 degrees about x and shows scorevalue ×
                // multiplier, for example 10000 × 2 = 20000.
                textTypeCur = (Transform)Instantiate(textType, this.transform.position, Quaternion.Euler(90, 0, 0));
                objScript = (scriptTextScore)textTypeCur.GetComponent(typeof(scriptTextScore));
                objScript.setValue(scorevalue * GameManager.multiplier);
            }

            GameManager.getInstance().addScore((int)(scorevalue * GameManager.multiplier), false);
            GameManager.getInstance().addKill(1);
        }

        GameObject camera;
        camera = GameObject.FindGameObjectsWithTag("MainCamera")[0];
        camera.GetComponent<scriptCamera>().showBossHealth(false, 0f);
        camera.GetComponent<scriptCamera>().rumbleTimer = 2f;
        // The portals were unparented in Start, so destroying the boss alone would leave them in
        // the scene.
        Destroy(vortexes[0].gameObject);
        Destroy(vortexes[1].gameObject);
        GameManager.getInstance().enemyManager.Destroy(this.gameObject);
        Destroy(this.gameObject);
        GameManager.getInstance().enemyManager.killAllEnemies();
    }
    /// <summary>
    /// Requests a portal mode change. When the request is accepted, the portal moves to the given
    /// position and its scale and particles are set for the new mode.
    /// </summary>
    public virtual void setVortex(int index, Vector3 position, int mode)
    {
        // Repeating the current mode does nothing, so per-step requests neither move the portal
        // nor restart its growth.
        if (vortexModes[index] == mode)
        {
            return;
        }

        // A fully open portal, mode 2, ignores open requests; it must be closed before it can open
        // somewhere else.
        if (mode == 1 && vortexModes[index] == 2)
        {
            return;
        }

        vortexes[index].position = position;
        vortexPositions[index] = position;
        // Faces the portal toward the world origin on the XZ plane, so a portal at (10, 0, 0)
        // looks along -x.
        vortexes[index].rotation = Quaternion.LookRotation(new Vector3(-position.x, 0, -position.z));

        vortexModes[index] = mode;
        // Opening starts from scale 0, while closing keeps the current scale so updateVortexes
        // shrinks it from there.
        if (mode <= 1)
        {
            this.vortexScales[index] = 0;
            vortexes[index].localScale = new Vector3(0, 0, 0);
        }

        if (mode == 1)
        {
            vortexes[index].GetComponentInChildren<ParticleSystem>().enableEmission = true;
            // Clear removes the particles left from the portal's previous position.
            vortexes[index].GetComponentInChildren<ParticleSystem>().Clear();
        }

        if (mode == 3)
        {
            vortexes[index].GetComponentInChildren<ParticleSystem>().enableEmission = false;
        }
    }
    /// <summary>
    /// Advances each portal every step. Opening grows the scale by 3 per second up to 3 and then
    /// switches to open; closing shrinks it by 3 per second down to 0. Half a second after an open
    /// request, for example, the scale is 1.5 and the volume 0.5.
    /// </summary>
    public virtual void updateVortexes()
    {
        int i;
        for (i = 0; i < vortexes.Length; i++)
        {
            if (vortexModes[i] == 1)
            {
                if (vortexScales[i] < 3)
                {
                    vortexScales[i] = Mathf.Min(vortexScales[i] + Time.deltaTime * 3, 3);
                }

                else
                {
                    // Mode 2 is set on the step after the scale reaches 3, because the growth and
                    // the switch are separate branches.
                    vortexModes[i] = 2;
                }
            }

            if (vortexModes[i] == 3)
            {
                if (vortexScales[i] > 0)
                {
                    vortexScales[i] = Mathf.Max(vortexScales[i] - Time.deltaTime * 3, 0);
                }
            }

            // Writing the stored position back every step keeps the portal fixed in world space.
            vortexes[i].position = this.vortexPositions[i];
            vortexes[i].localScale = new Vector3(vortexScales[i], vortexScales[i], vortexScales[i]);
            vortexOffset[i] = vortexOffset[i] + 0.5f * Time.deltaTime;
            Vector2 offset;
            offset = new Vector2(0, vortexOffset[i]);
            vortexes[i].GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
            // Volume follows the scale: 0 when closed and 1 when fully open.
            vortexes[i].GetComponent<AudioSource>().volume = vortexScales[i] / 3;
        }
    }
}

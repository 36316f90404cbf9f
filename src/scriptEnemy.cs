/*
 * Runs the shared life cycle of an enemy object: a spawn phase that hides the enemy and its
 * movement component until Spawn fires, growth to full scale, damage with a short hit flash, death
 * with score, loot and effects, and the damage dealt when it touches the player. Behaviour that
 * differs per enemy kind is chosen by checking which scriptMoveEnemy-style component sits on the
 * same object, always in the same relative order, and the first match wins. Start sets health from
 * healthMax, so health is -1 until it runs. Hits are gated by canCollide, which is cleared when
 * the enemy appears and restored by CollideOn after a delay.
 */
using System;

[System.Serializable]
public class scriptEnemy : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Seconds from Start until the invoked Spawn call shows the enemy and enables its movement
	/// component.
	/// </summary>
	public float spawnTime = 1;
	
	// Used on lootmanager
	// On lootmanager, assign an ID to each enemy type
	// On the loot list, make sure the ids match
	// On the inspector of the enemy prefab, make sure to assign the right id
	// This gets sent to the loot manager. It finds the matching loot for this enemy and drops it
	public int enemyID;
	
	/// <summary>
	/// Prefab instantiated at the enemy's position and rotation when Die runs; if it is left unset,
	/// no effect appears.
	/// </summary>
	public UnityEngine.Transform explosion;
	
	/// <summary>
	/// Prefab for the floating score number; Die reads its scriptTextScore component and uses it
	/// directly, so the prefab needs one.
	/// </summary>
	public UnityEngine.Transform textType;
	
	/// <summary>
	/// Hit points given to health in Start; Collide also scales its self-damage from this value,
	/// e.g. 0.35 of a healthMax of 10 is 3.5.
	/// </summary>
	public float healthMax = 1;
	/// <summary>
	/// Starts at -1 and is set to healthMax in Start; Damage and RingDamage ignore hits once it is
	/// at or below zero.
	/// </summary>
	public float health = -1;
	/// <summary>
	/// Base points for a scored death; Die multiplies it by GameManager.multiplier for both the
	/// popup and the score, so 10 with a multiplier of 3 adds 30.
	/// </summary>
	public int scorevalue = 10;
	
	/// <summary>
	/// Target uniform scale that Update moves toward; InitEnemy overrides it for some kinds, such
	/// as 2.0 for scriptMoveEnemy4 and 0.4 for scriptMoveEnemy25.
	/// </summary>
	public float maxScale = 1;
	
	/// <summary>
	/// True while the spawn effect plays; Update skips scaling until Spawn sets it false. If it is
	/// false at Start, the enemy appears at maxScale at once, and Spawn, with InitEnemy, is never
	/// invoked by this class.
	/// </summary>
	public bool isSpawning = true;
	
	/// <summary>
	/// Gate checked by Damage: while false, normal hits are dropped. RingDamage ignores it.
	/// </summary>
	public bool canCollide = true;
	/// <summary>
	/// Delay before CollideOn for an enemy that starts without a spawn phase; spawned enemies use a
	/// fixed 0.5 seconds in Spawn instead.
	/// </summary>
	public float collideDelay = 0.1f;
	
	/// <summary>
	/// Current uniform scale written to localScale; starting small, a spawned enemy grows in at 3
	/// units per second, about 0.3 seconds from 0.1 to a maxScale of 1.
	/// </summary>
	public float scale = 0.1f;
	
	// This is used when the player has an active time shield
	public float timeFactor = 1;
	
	/// <summary>
	/// Speeds and per-kind extra values that InitEnemy copies into the movement component; it must
	/// be assigned before Spawn runs, and the meaning of each params slot depends on the enemy
	/// kind.
	/// </summary>
	public EnemyParams enemyParams;
	
	/// <summary>
	/// Normal material captured in Start so that Update can restore it after the hit flash.
	/// </summary>
	public UnityEngine.Material mainMat;
	/// <summary>
	/// Flash latch: Damage sets it false when applying the hit material, the first Update after
	/// that sets it true, and the next Update restores mainMat.
	/// </summary>
	public bool hitShown = false;
	
	/// <summary>
	/// Chooses one of two paths: a spawning enemy is hidden with its movement component off until
	/// Spawn runs, while a non-spawning enemy is shown at full scale right away but stays
	/// unhittable for collideDelay seconds.
	/// </summary>
	public virtual void Start()
	{
		// Captured before anything swaps in the hit material, so it holds the enemy's normal look.
		if (GetComponent<UnityEngine.Renderer>())
			mainMat = GetComponent<UnityEngine.Renderer>().material;
		
		if (isSpawning == true)
		{
			// The enemy manager's spawn effect appears at the enemy's position while the enemy
			// itself is hidden below.
			UnityEngine.Object.Instantiate(GameManager.getInstance().enemyManager.spawnType, transform.position, UnityEngine.Quaternion.identity);
			// Invoke looks Spawn up by its name and calls it once, after spawnTime seconds.
			Invoke("Spawn", spawnTime);
			
			if (GetComponent<UnityEngine.Renderer>())
				GetComponent<UnityEngine.Renderer>().enabled = false;
			
			// GetScript walks the component chain on each call; it returns null when no listed
			// movement component is present, e.g. for scriptBoss3Rock, which is then left as it
			// is.
			if (GetScript())
				GetScript().enabled = false;
			
			if (GetComponent<UnityEngine.Renderer>())
				GetComponent<UnityEngine.Renderer>().enabled = false; 
		}
		else
		{
			// No spawn phase: the enemy is shown at full size immediately.
			scale = maxScale;
			canCollide = false;
			// Until CollideOn runs after collideDelay seconds, Damage ignores hits.
			Invoke("CollideOn", collideDelay);
			
			if (GetComponent<UnityEngine.Renderer>())
				GetComponent<UnityEngine.Renderer>().enabled = true; 
		}
		
		// Both paths set health here. A spawning enemy keeps its scale field value (0.1 by
		// default), and the non-spawning one gets maxScale.
		health = healthMax;
		transform.localScale = new UnityEngine.Vector3(scale, scale, scale);
	}
	
	/// <summary>
	/// Only the field changes. localScale is written in Start, or in Update while scale differs
	/// from maxScale.
	/// </summary>
	public virtual void setFullScale()
	{
		scale = maxScale;
	}
	
	/// <summary>
	/// Invoked from Start after spawnTime. It shows the enemy, re-enables its movement component,
	/// keeps it unhittable for 0.5 seconds and then configures it through InitEnemy.
	/// </summary>
	public virtual void Spawn()
	{
		if (GetScript())
				GetScript().enabled = true;
		
		// Cleared together with the collider below, so hits are blocked until CollideOn runs 0.5
		// seconds later.
		canCollide = false;
		Invoke("CollideOn", 0.5f);
		
		if (GetComponent<UnityEngine.Renderer>())
			GetComponent<UnityEngine.Renderer>().enabled = true;
		
		// A Collider component is required here; CollideOn switches it back on.
		GetComponent<UnityEngine.Collider>().enabled = false;
		// Clearing this lets Update start growing scale toward maxScale, which InitEnemy may still
		// change on the next line.
		isSpawning = false;
		
		// In this class InitEnemy is called only from here, so enemies that skip the spawn phase
		// are never configured from enemyParams.
		InitEnemy();
	}
	
	/// <summary>
	/// Each frame, updates timeFactor from the player's time shield and handles the hit flash. Once
	/// spawning is over, it eases scale toward maxScale.
	/// </summary>
	public virtual void Update()
	{
		UnityEngine.Transform player;
		// The player is looked up every frame and must carry a scriptPlayer component.
		player = GameManager.getInstance().player;
		
		float distance;
		distance = 0;
		
		float shieldFactor;
		shieldFactor = 1;
		// The player's scriptPlayer is fetched on each use, and the distance to the player is
		// measured only while a time shield is active.
		if (((scriptPlayer)player.GetComponent(typeof(scriptPlayer))).hasTimeShield)
		{
			distance = UnityEngine.Vector3.Distance(player.position, transform.position);
			shieldFactor = ((scriptPlayer)player.GetComponent(typeof(scriptPlayer))).getTimeFactor(distance);
			// A shield result of 1 counts as no slowdown, so the factor recovers instead. For
			// example, from 0.4 with a 0.1 second frame it rises to 0.5 and reaches 1 after 0.6
			// seconds.
			if (shieldFactor != 1)
				timeFactor = shieldFactor;
			else
				timeFactor = UnityEngine.Mathf.Min(1, timeFactor + UnityEngine.Time.deltaTime * 1);
		}
		else
			timeFactor = UnityEngine.Mathf.Min(1, timeFactor + UnityEngine.Time.deltaTime * 1);
		
		// The material differs from mainMat only after a hit. The first frame that sees this only
		// arms hitShown, so the flash stays visible, and the second frame restores mainMat.
		if (GetComponent<UnityEngine.Renderer>() && GetComponent<UnityEngine.Renderer>().material != mainMat)
		{
			if(hitShown == false)
				hitShown = true;
			else
				GetComponent<UnityEngine.Renderer>().material = mainMat;
		}
		
		// The time factor and the flash also run during the spawn phase; only scaling waits for
		// Spawn.
		if(isSpawning == true)
			return;

		// Grows at 3 units per second and clamps, so it never overshoots. With a 0.02 second
		// frame, 0.95 + 0.06 becomes 1 for a maxScale of 1.
		if(scale < maxScale)
		{
			scale += (3.0f * UnityEngine.Time.deltaTime);
			scale = UnityEngine.Mathf.Min(scale, maxScale);
			transform.localScale = new UnityEngine.Vector3(scale, scale, scale);
		}
		else if(scale > maxScale)
		{
			// Only scriptMoveEnemy16 shrinks toward a smaller maxScale, at 2 units per second;
			// other kinds keep a larger scale as it is.
			if(GetComponent(typeof(scriptMoveEnemy16)))
			{
				scale -= (2.0f * UnityEngine.Time.deltaTime);
				scale = UnityEngine.Mathf.Max(scale, maxScale);
				transform.localScale = new UnityEngine.Vector3(scale, scale, scale);
			}
		}
		
		// Rounds the stored scale to two decimals, e.g. 0.1234 to 0.12; localScale was already set
		// from the unrounded value this frame.
		scale = UnityEngine.Mathf.Round(scale * 100.0f) / 100.0f;
	}
	
	/// <summary>
	/// Normal hit path. It returns early if the enemy is dead or not collidable. Otherwise the
	/// movement component's DamageLogic may change the amount, and a non-zero result flashes,
	/// subtracts and may kill with score.
	/// </summary>
	public virtual void Damage(float pfDamage, UnityEngine.Transform shot)
	{
		// Die destroys the object only at the end of the frame, so this guard keeps later hits in
		// the same frame from killing and scoring it again.
		if(health <= 0)
			return;
		
		// Hits during the spawn-in or collide-delay windows are dropped entirely, with no flash.
		if(canCollide == false)
			return;
		
		// Only the first matching component in this order adjusts the amount, and a result of 0
		// cancels the hit below. On kinds not listed, the amount passes through unchanged.
		if(GetComponent(typeof(scriptMoveEnemy1)))
			pfDamage = (float)((scriptMoveEnemy1)GetComponent(typeof(scriptMoveEnemy1))).DamageLogic(pfDamage);
		else if(GetComponent(typeof(scriptMoveEnemy2)))
			pfDamage = (float)((scriptMoveEnemy2)GetComponent(typeof(scriptMoveEnemy2))).DamageLogic(pfDamage);
		else if(GetComponent(typeof(scriptMoveEnemy3)))
			pfDamage = (float)((scriptMoveEnemy3)GetComponent(typeof(scriptMoveEnemy3))).DamageLogic(pfDamage);
		else if(GetComponent(typeof(scriptMoveEnemy4)))
			pfDamage = (float)((scriptMoveEnemy4)GetComponent(typeof(scriptMoveEnemy4))).DamageLogic(pfDamage);
		else if(GetComponent(typeof(scriptMoveEnemy5)))
			pfDamage = (float)((scriptMoveEnemy5)GetComponent(typeof(scriptMoveEnemy5))).DamageLogic(pfDamage);
		else if(GetComponent(typeof(scriptMoveEnemy6)))
			pfDamage = (float)((scriptMoveEnemy6)GetComponent(typeof(scriptMoveEnemy6))).DamageLogic(pfDamage);
		else if(GetComponent(typeof(scriptMoveEnemy7)))
			pfDamage = (float)((scriptMoveEnemy7)GetComponent(typeof(scriptMoveEnemy7))).DamageLogic(pfDamage);
		else if(GetComponent(typeof(scriptMoveEnemy8)))
			pfDamage = (float)((scriptMoveEnemy8)GetComponent(typeof(scriptMoveEnemy8))).DamageLogic(pfDamage);
		else if(GetComponent(typeof(scriptMoveEnemy9)))
			pfDamage = (float)((scriptMoveEnemy9)GetComponent(typeof(scriptMoveEnemy9))).DamageLogic(pfDamage);
		else if(GetComponent(typeof(scriptMoveEnemy10)))
			pfDamage = (float)((scriptMoveEnemy10)GetComponent(typeof(scriptMoveEnemy10))).DamageLogic(pfDamage);
		else if(GetComponent(typeof(scriptMoveEnemy11)))
			pfDamage = (float)((scriptMoveEnemy11)GetComponent(typeof(scriptMoveEnemy11))).DamageLogic(pfDamage);
		else if(GetComponent(typeof(scriptMoveEnemy12)))
			pfDamage = (float)((scriptMoveEnemy12)GetComponent(typeof(scriptMoveEnemy12))).DamageLogic(pfDamage);
		else if(GetComponent(typeof(scriptMoveEnemy13)))
			pfDamage = (float)((scriptMoveEnemy13)GetComponent(typeof(scriptMoveEnemy13))).DamageLogic(pfDamage);
		else if(GetComponent(typeof(scriptMoveEnemy14)))
			pfDamage = (float)((scriptMoveEnemy14)GetComponent(typeof(scriptMoveEnemy14))).DamageLogic(pfDamage);
		else if(GetComponent(typeof(scriptMoveEnemy15)))
			pfDamage = (float)((scriptMoveEnemy15)GetComponent(typeof(scriptMoveEnemy15))).DamageLogic(pfDamage);
		else if(GetComponent(typeof(scriptMoveEnemy16)))
			pfDamage = (float)((scriptMoveEnemy16)GetComponent(typeof(scriptMoveEnemy16))).DamageLogic(pfDamage);
		else if(GetComponent(typeof(scriptMoveEnemy17)))
			pfDamage = ((scriptMoveEnemy17)GetComponent(typeof(scriptMoveEnemy17))).DamageLogic(pfDamage);
		else if(GetComponent(typeof(scriptMoveEnemy18)))
			pfDamage = (float)((scriptMoveEnemy18)GetComponent(typeof(scriptMoveEnemy18))).DamageLogic(pfDamage);
		else if(GetComponent(typeof(scriptMoveEnemy19)))
			pfDamage = ((scriptMoveEnemy19)GetComponent(typeof(scriptMoveEnemy19))).DamageLogic(pfDamage);
		else if(GetComponent(typeof(scriptMoveEnemy20)))
			pfDamage = ((scriptMoveEnemy20)GetComponent(typeof(scriptMoveEnemy20))).DamageLogic(pfDamage);
		else if(GetComponent(typeof(scriptMoveEnemy25)))
			pfDamage = (float)((scriptMoveEnemy25)GetComponent(typeof(scriptMoveEnemy25))).DamageLogic(pfDamage);
		else if(GetComponent(typeof(scriptMoveEnemy26)))
			pfDamage = (float)((scriptMoveEnemy26)GetComponent(typeof(scriptMoveEnemy26))).DamageLogic(pfDamage);
		else if(GetComponent(typeof(scriptMoveEnemy27)))
			pfDamage = (float)((scriptMoveEnemy27)GetComponent(typeof(scriptMoveEnemy27))).DamageLogic(pfDamage);
		else if(GetComponent(typeof(scriptBoss3Rock)))
			pfDamage = ((scriptBoss3Rock)GetComponent(typeof(scriptBoss3Rock))).DamageLogic(pfDamage);
		else if(GetComponent(typeof(scriptMoveEnemy29)))
			pfDamage = (float)((scriptMoveEnemy29)GetComponent(typeof(scriptMoveEnemy29))).DamageLogic(pfDamage);
		else if(GetComponent(typeof(scriptMoveEnemy30)))
			pfDamage = ((scriptMoveEnemy30)GetComponent(typeof(scriptMoveEnemy30))).DamageLogic(pfDamage);
		else if(GetComponent(typeof(scriptMoveEnemy31)))
			pfDamage = ((scriptMoveEnemy31)GetComponent(typeof(scriptMoveEnemy31))).DamageLogic(pfDamage);
		
		// Only an exact zero stops here; a tiny positive result still flashes and subtracts.
		if(pfDamage == 0)
			return;
		
		// assign hit feedback
		UnityEngine.Material hitMat = UnityEngine.Resources.Load("hitMaterial") as UnityEngine.Material;
		// hitMaterial is loaded from Resources on every hit; the renderer check lets enemies
		// without a renderer take damage without a flash.
		if (GetComponent<UnityEngine.Renderer>())
			GetComponent<UnityEngine.Renderer>().material = hitMat;
		// Reset so that Update keeps the hit material for one full frame before restoring mainMat.
		hitShown = false;
		
		// Example: with healthMax 3 and hits of 1.2 each, health goes to 1.8, then 0.6, then -0.6,
		// and that third hit kills.
		health = health - pfDamage;
		
		if (health <= 0)
		{
			// A kill through Damage always scores and drops loot, even when the hit came from
			// Collide with a null shot.
			Die(true, shot);
		}
	}
	
	// This ignores shot protections
	// (DO NOT USE THIS FUNCTION FOR NORMAL DAMAGE)
	public virtual void RingDamage(float pfDamage)
	{
		// Unlike Damage, this skips the canCollide gate, the per-kind DamageLogic and the zero
		// check, so an amount of 0 still flashes. A kill here gives no score, loot or kill count.
		if(health <= 0)
			return;
		
		// assign hit feedback
		UnityEngine.Material hitMat = UnityEngine.Resources.Load("hitMaterial") as UnityEngine.Material;
		if (GetComponent<UnityEngine.Renderer>())
			GetComponent<UnityEngine.Renderer>().material = hitMat;
		hitShown = false;
		
		health = health - pfDamage;
		
		if (health <= 0)
		{
			// An unscored death still plays the explosion and the kind's DieLogic.
			Die(false, null);
		}
	}
	
	/// <summary>
	/// Ends the enemy: effect, optional scoring, per-kind death behaviour, then removal from the
	/// enemy manager and from the scene.
	/// </summary>
	public virtual void Die(bool withScore, UnityEngine.Transform shot)
	{
		// explosion is optional, and its rotation copies the enemy's.
		if(explosion)
			UnityEngine.Object.Instantiate(explosion, transform.position, transform.rotation);
		
		// Only scored deaths reach loot, popup, score, kill count and hyper-kill stats. Unscored
		// ones, from RingDamage and most Collide cases, skip all of them.
		if(withScore == true)
		{
			// Loot drop
			((LootManager)GameManager.getInstance().GetComponent(typeof(LootManager))).SpawnLoot(enemyID, transform.position);
			
			// The popup is rotated 90 degrees about X and shows the same multiplied value that
			// addScore adds.
			if(textType)
			{
				UnityEngine.Transform textThing;
				textThing = (UnityEngine.Transform)UnityEngine.Object.Instantiate(textType, transform.position, UnityEngine.Quaternion.Euler(90, 0, 0));
				
				scriptTextScore text;
				text = (scriptTextScore)textThing.GetComponent(typeof(scriptTextScore));
				
				text.setValue(scorevalue * GameManager.multiplier);
			}
			
			// score changes by the current multiplier
			GameManager.getInstance().addScore(scorevalue * GameManager.multiplier, false);
			// Counts one kill for each scored death.
			GameManager.getInstance().addKill(1);
			
			// count kills made by any hypercharge shot
			if(shot)
				if(shot.GetComponent(typeof(scriptHyperShot1)) || ((bool)shot.GetComponent(typeof(scriptHyperShot2))) || ((bool)shot.GetComponent(typeof(scriptHyperShot3))))
					if(GameManager.difficulty > 0)
					{
						// A hyper kill needs a shot carrying one of the three hyper shot
						// components and a difficulty above 0; a null shot, as passed from
						// Collide, never counts.
						StatsManager.getInstance().hyperKills = StatsManager.getInstance().hyperKills + 1;
						AchievementManager.getInstance().checkAchievements("hypercharge");
					}
		}
		
		// Each kind's DieLogic runs on every death, scored or not, and only the first match in
		// this order is called.
		if(GetComponent(typeof(scriptMoveEnemy1)))
			((scriptMoveEnemy1)GetComponent(typeof(scriptMoveEnemy1))).DieLogic();
		else if(GetComponent(typeof(scriptMoveEnemy2)))
			((scriptMoveEnemy2)GetComponent(typeof(scriptMoveEnemy2))).DieLogic();
		else if(GetComponent(typeof(scriptMoveEnemy3)))
			((scriptMoveEnemy3)GetComponent(typeof(scriptMoveEnemy3))).DieLogic();
		else if(GetComponent(typeof(scriptMoveEnemy4)))
			((scriptMoveEnemy4)GetComponent(typeof(scriptMoveEnemy4))).DieLogic();
		else if(GetComponent(typeof(scriptMoveEnemy5)))
			((scriptMoveEnemy5)GetComponent(typeof(scriptMoveEnemy5))).DieLogic();
		else if(GetComponent(typeof(scriptMoveEnemy6)))
			((scriptMoveEnemy6)GetComponent(typeof(scriptMoveEnemy6))).DieLogic();
		else if(GetComponent(typeof(scriptMoveEnemy7)))
			((scriptMoveEnemy7)GetComponent(typeof(scriptMoveEnemy7))).DieLogic();
		else if(GetComponent(typeof(scriptMoveEnemy8)))
			((scriptMoveEnemy8)GetComponent(typeof(scriptMoveEnemy8))).DieLogic();
		else if(GetComponent(typeof(scriptMoveEnemy9)))
			((scriptMoveEnemy9)GetComponent(typeof(scriptMoveEnemy9))).DieLogic();
		else if(GetComponent(typeof(scriptMoveEnemy10)))
			((scriptMoveEnemy10)GetComponent(typeof(scriptMoveEnemy10))).DieLogic();
		else if(GetComponent(typeof(scriptMoveEnemy11)))
			((scriptMoveEnemy11)GetComponent(typeof(scriptMoveEnemy11))).DieLogic();
		else if(GetComponent(typeof(scriptMoveEnemy12)))
			((scriptMoveEnemy12)GetComponent(typeof(scriptMoveEnemy12))).DieLogic();
		else if(GetComponent(typeof(scriptMoveEnemy13)))
			((scriptMoveEnemy13)GetComponent(typeof(scriptMoveEnemy13))).DieLogic();
		else if(GetComponent(typeof(scriptMoveEnemy14)))
			((scriptMoveEnemy14)GetComponent(typeof(scriptMoveEnemy14))).DieLogic();
		else if(GetComponent(typeof(scriptMoveEnemy15)))
			((scriptMoveEnemy15)GetComponent(typeof(scriptMoveEnemy15))).DieLogic();
		else if(GetComponent(typeof(scriptMoveEnemy16)))
			((scriptMoveEnemy16)GetComponent(typeof(scriptMoveEnemy16))).DieLogic();
		else if(GetComponent(typeof(scriptMoveEnemy17)))
			((scriptMoveEnemy17)GetComponent(typeof(scriptMoveEnemy17))).DieLogic();
		else if(GetComponent(typeof(scriptMoveEnemy18)))
			((scriptMoveEnemy18)GetComponent(typeof(scriptMoveEnemy18))).DieLogic();
		else if(GetComponent(typeof(scriptMoveEnemy19)))
			((scriptMoveEnemy19)GetComponent(typeof(scriptMoveEnemy19))).DieLogic();
		else if(GetComponent(typeof(scriptMoveEnemy20)))
			((scriptMoveEnemy20)GetComponent(typeof(scriptMoveEnemy20))).DieLogic();
		else if(GetComponent(typeof(scriptMoveEnemy25)))
			((scriptMoveEnemy25)GetComponent(typeof(scriptMoveEnemy25))).DieLogic();
		else if(GetComponent(typeof(scriptMoveEnemy26)))
			((scriptMoveEnemy26)GetComponent(typeof(scriptMoveEnemy26))).DieLogic();
		else if(GetComponent(typeof(scriptMoveEnemy27)))
			((scriptMoveEnemy27)GetComponent(typeof(scriptMoveEnemy27))).DieLogic();
		else if(GetComponent(typeof(scriptBoss3Rock)))
			((scriptBoss3Rock)GetComponent(typeof(scriptBoss3Rock))).DieLogic();
		else if(GetComponent(typeof(scriptMoveEnemy29)))
			((scriptMoveEnemy29)GetComponent(typeof(scriptMoveEnemy29))).DieLogic();
		else if(GetComponent(typeof(scriptMoveEnemy30)))
			((scriptMoveEnemy30)GetComponent(typeof(scriptMoveEnemy30))).DieLogic();
		else if(GetComponent(typeof(scriptMoveEnemy31)))
			((scriptMoveEnemy31)GetComponent(typeof(scriptMoveEnemy31))).DieLogic();
		
		// The enemy manager is told first, while the object still exists. Object.Destroy then
		// removes it at the end of the frame.
		GameManager.getInstance().enemyManager.Destroy(this.gameObject);
		UnityEngine.Object.Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Returns the object's movement component as a MonoBehaviour so that Start and Spawn can
	/// toggle it, or null if none of the listed kinds is present. scriptBoss3Rock is not in this
	/// chain, so it is never toggled.
	/// </summary>
	public virtual UnityEngine.MonoBehaviour GetScript()
	{
		UnityEngine.MonoBehaviour curScript;
		if(GetComponent(typeof(scriptMoveEnemy1)))
			curScript = (UnityEngine.MonoBehaviour)((scriptMoveEnemy1)GetComponent(typeof(scriptMoveEnemy1)));
		else if(GetComponent(typeof(scriptMoveEnemy2)))
			curScript = (UnityEngine.MonoBehaviour)((scriptMoveEnemy2)GetComponent(typeof(scriptMoveEnemy2)));
		else if(GetComponent(typeof(scriptMoveEnemy3)))
			curScript = (UnityEngine.MonoBehaviour)((scriptMoveEnemy3)GetComponent(typeof(scriptMoveEnemy3)));
		else if(GetComponent(typeof(scriptMoveEnemy4)))
			curScript = (UnityEngine.MonoBehaviour)((scriptMoveEnemy4)GetComponent(typeof(scriptMoveEnemy4)));
		else if(GetComponent(typeof(scriptMoveEnemy5)))
			curScript = (UnityEngine.MonoBehaviour)((scriptMoveEnemy5)GetComponent(typeof(scriptMoveEnemy5)));
		else if(GetComponent(typeof(scriptMoveEnemy6)))
			curScript = (UnityEngine.MonoBehaviour)((scriptMoveEnemy6)GetComponent(typeof(scriptMoveEnemy6)));
		else if(GetComponent(typeof(scriptMoveEnemy7)))
			curScript = (UnityEngine.MonoBehaviour)((scriptMoveEnemy7)GetComponent(typeof(scriptMoveEnemy7)));
		else if(GetComponent(typeof(scriptMoveEnemy8)))
			curScript = (UnityEngine.MonoBehaviour)((scriptMoveEnemy8)GetComponent(typeof(scriptMoveEnemy8)));
		else if(GetComponent(typeof(scriptMoveEnemy9)))
			curScript = (UnityEngine.MonoBehaviour)((scriptMoveEnemy9)GetComponent(typeof(scriptMoveEnemy9)));
		else if(GetComponent(typeof(scriptMoveEnemy10)))
			curScript = (UnityEngine.MonoBehaviour)((scriptMoveEnemy10)GetComponent(typeof(scriptMoveEnemy10)));
		else if(GetComponent(typeof(scriptMoveEnemy11)))
			curScript = (UnityEngine.MonoBehaviour)((scriptMoveEnemy11)GetComponent(typeof(scriptMoveEnemy11)));
		else if(GetComponent(typeof(scriptMoveEnemy12)))
			curScript = (UnityEngine.MonoBehaviour)((scriptMoveEnemy12)GetComponent(typeof(scriptMoveEnemy12)));
		else if(GetComponent(typeof(scriptMoveEnemy13)))
			curScript = (UnityEngine.MonoBehaviour)((scriptMoveEnemy13)GetComponent(typeof(scriptMoveEnemy13)));
		else if(GetComponent(typeof(scriptMoveEnemy14)))
			curScript = (UnityEngine.MonoBehaviour)((scriptMoveEnemy14)GetComponent(typeof(scriptMoveEnemy14)));
		else if(GetComponent(typeof(scriptMoveEnemy15)))
			curScript = (UnityEngine.MonoBehaviour)((scriptMoveEnemy15)GetComponent(typeof(scriptMoveEnemy15)));
		else if(GetComponent(typeof(scriptMoveEnemy16)))
			curScript = (UnityEngine.MonoBehaviour)((scriptMoveEnemy16)GetComponent(typeof(scriptMoveEnemy16)));
		else if(GetComponent(typeof(scriptMoveEnemy17)))
			curScript = (UnityEngine.MonoBehaviour)((scriptMoveEnemy17)GetComponent(typeof(scriptMoveEnemy17)));
		else if(GetComponent(typeof(scriptMoveEnemy18)))
			curScript = (UnityEngine.MonoBehaviour)((scriptMoveEnemy18)GetComponent(typeof(scriptMoveEnemy18)));
		else if(GetComponent(typeof(scriptMoveEnemy19)))
			curScript = (UnityEngine.MonoBehaviour)((scriptMoveEnemy19)GetComponent(typeof(scriptMoveEnemy19)));
		else if(GetComponent(typeof(scriptMoveEnemy20)))
			curScript = (UnityEngine.MonoBehaviour)((scriptMoveEnemy20)GetComponent(typeof(scriptMoveEnemy20)));
		else if(GetComponent(typeof(scriptMoveEnemy25)))
			curScript = (UnityEngine.MonoBehaviour)((scriptMoveEnemy25)GetComponent(typeof(scriptMoveEnemy25)));
		else if(GetComponent(typeof(scriptMoveEnemy26)))
			curScript = (UnityEngine.MonoBehaviour)((scriptMoveEnemy26)GetComponent(typeof(scriptMoveEnemy26)));
		else if(GetComponent(typeof(scriptMoveEnemy27)))
			curScript = (UnityEngine.MonoBehaviour)((scriptMoveEnemy27)GetComponent(typeof(scriptMoveEnemy27)));
		else if(GetComponent(typeof(scriptMoveEnemy29)))
			curScript = (UnityEngine.MonoBehaviour)((scriptMoveEnemy29)GetComponent(typeof(scriptMoveEnemy29)));
		else if(GetComponent(typeof(scriptMoveEnemy30)))
			curScript = (UnityEngine.MonoBehaviour)((scriptMoveEnemy30)GetComponent(typeof(scriptMoveEnemy30)));
		else if (GetComponent(typeof(scriptMoveEnemy31)))
			curScript = (UnityEngine.MonoBehaviour)((scriptMoveEnemy31)GetComponent(typeof(scriptMoveEnemy31)));
		else
			curScript = null;
		
		return curScript;
	}
	
	// Use this function to initiate an enemy after spawning
	public virtual void InitEnemy()
	{
		// Copies enemyParams into the first matching movement component. speedMax sets both
		// maxSpeed and the starting movementSpeed. setSplit gets params[0] truncated to an int, so
		// 2.9 gives 2, plus a per-kind factor of 1.2, 1.5 or 1.4.
		if(GetComponent(typeof(scriptMoveEnemy1)))
		{
			((scriptMoveEnemy1)GetComponent(typeof(scriptMoveEnemy1))).setSplit((int)(float)enemyParams.@params[0], 1.2f);
			((scriptMoveEnemy1)GetComponent(typeof(scriptMoveEnemy1))).maxSpeed = enemyParams.speedMax;
			((scriptMoveEnemy1)GetComponent(typeof(scriptMoveEnemy1))).minSpeed = enemyParams.speedMin;
			((scriptMoveEnemy1)GetComponent(typeof(scriptMoveEnemy1))).accSpeed = enemyParams.speedAcc;
			((scriptMoveEnemy1)GetComponent(typeof(scriptMoveEnemy1))).movementSpeed = enemyParams.speedMax;
		}
		else if(GetComponent(typeof(scriptMoveEnemy2)))
		{
			((scriptMoveEnemy2)GetComponent(typeof(scriptMoveEnemy2))).maxSpeed = enemyParams.speedMax;
			((scriptMoveEnemy2)GetComponent(typeof(scriptMoveEnemy2))).minSpeed = enemyParams.speedMin;
			((scriptMoveEnemy2)GetComponent(typeof(scriptMoveEnemy2))).accSpeed = enemyParams.speedAcc;
			((scriptMoveEnemy2)GetComponent(typeof(scriptMoveEnemy2))).movementSpeed = enemyParams.speedMax;
			((scriptMoveEnemy2)GetComponent(typeof(scriptMoveEnemy2))).shotDelay = (float)enemyParams.@params[0];
			((scriptMoveEnemy2)GetComponent(typeof(scriptMoveEnemy2))).Variance();
		}
		else if(GetComponent(typeof(scriptMoveEnemy3)))
		{
			((scriptMoveEnemy3)GetComponent(typeof(scriptMoveEnemy3))).maxSpeed = enemyParams.speedMax;
			((scriptMoveEnemy3)GetComponent(typeof(scriptMoveEnemy3))).minSpeed = enemyParams.speedMin;
			((scriptMoveEnemy3)GetComponent(typeof(scriptMoveEnemy3))).accSpeed = enemyParams.speedAcc;
			((scriptMoveEnemy3)GetComponent(typeof(scriptMoveEnemy3))).movementSpeed = enemyParams.speedMax;
			((scriptMoveEnemy3)GetComponent(typeof(scriptMoveEnemy3))).Variance();
		}
		else if(GetComponent(typeof(scriptMoveEnemy4)))
		{
			((scriptMoveEnemy4)GetComponent(typeof(scriptMoveEnemy4))).maxSpeed = enemyParams.speedMax;
			((scriptMoveEnemy4)GetComponent(typeof(scriptMoveEnemy4))).minSpeed = enemyParams.speedMin;
			((scriptMoveEnemy4)GetComponent(typeof(scriptMoveEnemy4))).accSpeed = enemyParams.speedAcc;
			((scriptMoveEnemy4)GetComponent(typeof(scriptMoveEnemy4))).movementSpeed = enemyParams.speedMax;
			((scriptMoveEnemy4)GetComponent(typeof(scriptMoveEnemy4))).Variance();
			// Kind 4 grows to 2.0, and because Spawn has just cleared isSpawning, Update grows it
			// toward that size from the next frame.
			maxScale = 2.0f;
		}
		else if(GetComponent(typeof(scriptMoveEnemy5)))
		{
			((scriptMoveEnemy5)GetComponent(typeof(scriptMoveEnemy5))).maxSpeed = enemyParams.speedMax;
			((scriptMoveEnemy5)GetComponent(typeof(scriptMoveEnemy5))).minSpeed = enemyParams.speedMin;
			((scriptMoveEnemy5)GetComponent(typeof(scriptMoveEnemy5))).accSpeed = enemyParams.speedAcc;
			((scriptMoveEnemy5)GetComponent(typeof(scriptMoveEnemy5))).movementSpeed = enemyParams.speedMax;
			((scriptMoveEnemy5)GetComponent(typeof(scriptMoveEnemy5))).shotDelay = (float)enemyParams.@params[0];
			((scriptMoveEnemy5)GetComponent(typeof(scriptMoveEnemy5))).Variance();
		}
		else if(GetComponent(typeof(scriptMoveEnemy6)))
		{
			((scriptMoveEnemy6)GetComponent(typeof(scriptMoveEnemy6))).setSplit((int)(float)enemyParams.@params[0], 1.5f);
			((scriptMoveEnemy6)GetComponent(typeof(scriptMoveEnemy6))).maxSpeed = enemyParams.speedMax;
			((scriptMoveEnemy6)GetComponent(typeof(scriptMoveEnemy6))).minSpeed = enemyParams.speedMin;
			((scriptMoveEnemy6)GetComponent(typeof(scriptMoveEnemy6))).accSpeed = enemyParams.speedAcc;
			((scriptMoveEnemy6)GetComponent(typeof(scriptMoveEnemy6))).movementSpeed = enemyParams.speedMax;
		}
		else if(GetComponent(typeof(scriptMoveEnemy7)))
		{
			((scriptMoveEnemy7)GetComponent(typeof(scriptMoveEnemy7))).maxSpeed = enemyParams.speedMax;
			((scriptMoveEnemy7)GetComponent(typeof(scriptMoveEnemy7))).minSpeed = enemyParams.speedMin;
			((scriptMoveEnemy7)GetComponent(typeof(scriptMoveEnemy7))).accSpeed = enemyParams.speedAcc;
			((scriptMoveEnemy7)GetComponent(typeof(scriptMoveEnemy7))).movementSpeed = enemyParams.speedMax;
			((scriptMoveEnemy7)GetComponent(typeof(scriptMoveEnemy7))).vertSpeed = (float)enemyParams.@params[0];
			((scriptMoveEnemy7)GetComponent(typeof(scriptMoveEnemy7))).turnSpeed = (float)enemyParams.@params[1];
			((scriptMoveEnemy7)GetComponent(typeof(scriptMoveEnemy7))).Variance();
		}
		else if(GetComponent(typeof(scriptMoveEnemy8)))
		{
			((scriptMoveEnemy8)GetComponent(typeof(scriptMoveEnemy8))).maxSpeed = enemyParams.speedMax;
			((scriptMoveEnemy8)GetComponent(typeof(scriptMoveEnemy8))).minSpeed = enemyParams.speedMin;
			((scriptMoveEnemy8)GetComponent(typeof(scriptMoveEnemy8))).accSpeed = enemyParams.speedAcc;
			((scriptMoveEnemy8)GetComponent(typeof(scriptMoveEnemy8))).movementSpeed = enemyParams.speedMax;
			((scriptMoveEnemy8)GetComponent(typeof(scriptMoveEnemy8))).Variance();
		}
		else if(GetComponent(typeof(scriptMoveEnemy9)))
		{
			((scriptMoveEnemy9)GetComponent(typeof(scriptMoveEnemy9))).maxSpeed = enemyParams.speedMax;
			((scriptMoveEnemy9)GetComponent(typeof(scriptMoveEnemy9))).minSpeed = enemyParams.speedMin;
			((scriptMoveEnemy9)GetComponent(typeof(scriptMoveEnemy9))).accSpeed = enemyParams.speedAcc;
			((scriptMoveEnemy9)GetComponent(typeof(scriptMoveEnemy9))).movementSpeed = enemyParams.speedMax;
			((scriptMoveEnemy9)GetComponent(typeof(scriptMoveEnemy9))).turnSpeed = (float)enemyParams.@params[0];
			((scriptMoveEnemy9)GetComponent(typeof(scriptMoveEnemy9))).rotSpeed = (float)enemyParams.@params[1];
			((scriptMoveEnemy9)GetComponent(typeof(scriptMoveEnemy9))).Variance();
		}
		else if(GetComponent(typeof(scriptMoveEnemy10)))
		{
			((scriptMoveEnemy10)GetComponent(typeof(scriptMoveEnemy10))).maxSpeed = enemyParams.speedMax;
			((scriptMoveEnemy10)GetComponent(typeof(scriptMoveEnemy10))).minSpeed = enemyParams.speedMin;
			((scriptMoveEnemy10)GetComponent(typeof(scriptMoveEnemy10))).accSpeed = enemyParams.speedAcc;
			((scriptMoveEnemy10)GetComponent(typeof(scriptMoveEnemy10))).movementSpeed = enemyParams.speedMax;
			((scriptMoveEnemy10)GetComponent(typeof(scriptMoveEnemy10))).turnSpeed = (float)enemyParams.@params[0];
			((scriptMoveEnemy10)GetComponent(typeof(scriptMoveEnemy10))).Variance();
		}
		else if(GetComponent(typeof(scriptMoveEnemy11)))
		{
			((scriptMoveEnemy11)GetComponent(typeof(scriptMoveEnemy11))).setSplit((int)(float)enemyParams.@params[0], 1.4f);
			((scriptMoveEnemy11)GetComponent(typeof(scriptMoveEnemy11))).maxSpeed = enemyParams.speedMax;
			((scriptMoveEnemy11)GetComponent(typeof(scriptMoveEnemy11))).minSpeed = enemyParams.speedMin;
			((scriptMoveEnemy11)GetComponent(typeof(scriptMoveEnemy11))).accSpeed = enemyParams.speedAcc;
			((scriptMoveEnemy11)GetComponent(typeof(scriptMoveEnemy11))).movementSpeed = enemyParams.speedMax;
		}
		else if(GetComponent(typeof(scriptMoveEnemy12)))
		{
			// Kind 12 sets maxScale first and, unlike most kinds, gets no minSpeed.
			maxScale = 1.4f;
			((scriptMoveEnemy12)GetComponent(typeof(scriptMoveEnemy12))).maxSpeed = enemyParams.speedMax;
			((scriptMoveEnemy12)GetComponent(typeof(scriptMoveEnemy12))).accSpeed = enemyParams.speedAcc;
			((scriptMoveEnemy12)GetComponent(typeof(scriptMoveEnemy12))).movementSpeed = enemyParams.speedMax;
			((scriptMoveEnemy12)GetComponent(typeof(scriptMoveEnemy12))).turnSpeed = (float)enemyParams.@params[0];
			((scriptMoveEnemy12)GetComponent(typeof(scriptMoveEnemy12))).Variance();
		}
		else if(GetComponent(typeof(scriptMoveEnemy13)))
		{
			((scriptMoveEnemy13)GetComponent(typeof(scriptMoveEnemy13))).maxSpeed = enemyParams.speedMax;
			((scriptMoveEnemy13)GetComponent(typeof(scriptMoveEnemy13))).minSpeed = enemyParams.speedMin;
			((scriptMoveEnemy13)GetComponent(typeof(scriptMoveEnemy13))).accSpeed = enemyParams.speedAcc;
			((scriptMoveEnemy13)GetComponent(typeof(scriptMoveEnemy13))).movementSpeed = enemyParams.speedMax;
			((scriptMoveEnemy13)GetComponent(typeof(scriptMoveEnemy13))).turnSpeed = (float)enemyParams.@params[0];
			((scriptMoveEnemy13)GetComponent(typeof(scriptMoveEnemy13))).shotDelayMin = (float)enemyParams.@params[1];
			((scriptMoveEnemy13)GetComponent(typeof(scriptMoveEnemy13))).shotDelayMax = (float)enemyParams.@params[2];
			((scriptMoveEnemy13)GetComponent(typeof(scriptMoveEnemy13))).Variance();
		}
		else if(GetComponent(typeof(scriptMoveEnemy14)))
		{
			// Kind 14 also grows to 2.0; its Collide case freezes the player and deals 4.
			maxScale = 2.0f;
			((scriptMoveEnemy14)GetComponent(typeof(scriptMoveEnemy14))).maxSpeed = enemyParams.speedMax;
			((scriptMoveEnemy14)GetComponent(typeof(scriptMoveEnemy14))).minSpeed = enemyParams.speedMin;
			((scriptMoveEnemy14)GetComponent(typeof(scriptMoveEnemy14))).accSpeed = enemyParams.speedAcc;
			((scriptMoveEnemy14)GetComponent(typeof(scriptMoveEnemy14))).movementSpeed = enemyParams.speedMax;
		}
		else if(GetComponent(typeof(scriptMoveEnemy15)))
		{
			((scriptMoveEnemy15)GetComponent(typeof(scriptMoveEnemy15))).maxSpeed = enemyParams.speedMax;
			((scriptMoveEnemy15)GetComponent(typeof(scriptMoveEnemy15))).minSpeed = enemyParams.speedMin;
			((scriptMoveEnemy15)GetComponent(typeof(scriptMoveEnemy15))).accSpeed = enemyParams.speedAcc;
			((scriptMoveEnemy15)GetComponent(typeof(scriptMoveEnemy15))).movementSpeed = enemyParams.speedMax;
			((scriptMoveEnemy15)GetComponent(typeof(scriptMoveEnemy15))).playerMargin = (float)enemyParams.@params[0];
		}
		else if(GetComponent(typeof(scriptMoveEnemy16)))
		{
			((scriptMoveEnemy16)GetComponent(typeof(scriptMoveEnemy16))).setSplit((int)(float)enemyParams.@params[0]);
			((scriptMoveEnemy16)GetComponent(typeof(scriptMoveEnemy16))).initSize();
			((scriptMoveEnemy16)GetComponent(typeof(scriptMoveEnemy16))).maxSpeed = enemyParams.speedMax;
			((scriptMoveEnemy16)GetComponent(typeof(scriptMoveEnemy16))).minSpeed = enemyParams.speedMin;
			((scriptMoveEnemy16)GetComponent(typeof(scriptMoveEnemy16))).accSpeed = enemyParams.speedAcc;
			((scriptMoveEnemy16)GetComponent(typeof(scriptMoveEnemy16))).movementSpeed = enemyParams.speedMax;
		}
		else if(GetComponent(typeof(scriptMoveEnemy17)))
		{
			((scriptMoveEnemy17)GetComponent(typeof(scriptMoveEnemy17))).maxSpeed = enemyParams.speedMax;
			((scriptMoveEnemy17)GetComponent(typeof(scriptMoveEnemy17))).minSpeed = enemyParams.speedMin;
			((scriptMoveEnemy17)GetComponent(typeof(scriptMoveEnemy17))).accSpeed = enemyParams.speedAcc;
			((scriptMoveEnemy17)GetComponent(typeof(scriptMoveEnemy17))).movementSpeed = enemyParams.speedMax;
			((scriptMoveEnemy17)GetComponent(typeof(scriptMoveEnemy17))).Variance();
		}
		else if(GetComponent(typeof(scriptMoveEnemy18)))
		{
			((scriptMoveEnemy18)GetComponent(typeof(scriptMoveEnemy18))).maxSpeed = enemyParams.speedMax;
			((scriptMoveEnemy18)GetComponent(typeof(scriptMoveEnemy18))).minSpeed = enemyParams.speedMin;
			((scriptMoveEnemy18)GetComponent(typeof(scriptMoveEnemy18))).accSpeed = enemyParams.speedAcc;
			((scriptMoveEnemy18)GetComponent(typeof(scriptMoveEnemy18))).movementSpeed = enemyParams.speedMax;
			((scriptMoveEnemy18)GetComponent(typeof(scriptMoveEnemy18))).vMovementSpeed  = (float)enemyParams.@params[0];
			((scriptMoveEnemy18)GetComponent(typeof(scriptMoveEnemy18))).vAmplitude = (float)enemyParams.@params[1];
			((scriptMoveEnemy18)GetComponent(typeof(scriptMoveEnemy18))).shotDelay = (float)enemyParams.@params[2];
			((scriptMoveEnemy18)GetComponent(typeof(scriptMoveEnemy18))).Variance();
		}
		else if(GetComponent(typeof(scriptMoveEnemy19)))
		{
			((scriptMoveEnemy19)GetComponent(typeof(scriptMoveEnemy19))).shotDelay = (float)enemyParams.@params[0];
			((scriptMoveEnemy19)GetComponent(typeof(scriptMoveEnemy19))).shotSpeed = (float)enemyParams.@params[1];
			((scriptMoveEnemy19)GetComponent(typeof(scriptMoveEnemy19))).Variance();
		}
		else if(GetComponent(typeof(scriptMoveEnemy20)))
		{
			((scriptMoveEnemy20)GetComponent(typeof(scriptMoveEnemy20))).iSplitChildren = 1;
			((scriptMoveEnemy20)GetComponent(typeof(scriptMoveEnemy20))).maxSpeed = enemyParams.speedMax;
			((scriptMoveEnemy20)GetComponent(typeof(scriptMoveEnemy20))).minSpeed = enemyParams.speedMin;
			((scriptMoveEnemy20)GetComponent(typeof(scriptMoveEnemy20))).accSpeed = enemyParams.speedAcc;
			((scriptMoveEnemy20)GetComponent(typeof(scriptMoveEnemy20))).movementSpeed = enemyParams.speedMax;
		}
		else if(GetComponent(typeof(scriptMoveEnemy25)))
			maxScale = 0.4f;
		else if(GetComponent(typeof(scriptMoveEnemy26)))
		{
			// Kind 26 takes nothing from enemyParams. Kinds 30, 31 and scriptBoss3Rock are
			// likewise left unconfigured here.
			return;
		}
		else if(GetComponent(typeof(scriptMoveEnemy27)))
			maxScale = 1.5f;
		else if(GetComponent(typeof(scriptMoveEnemy29)))
		{
			((scriptMoveEnemy29)GetComponent(typeof(scriptMoveEnemy29))).maxSpeed = enemyParams.speedMax;
			((scriptMoveEnemy29)GetComponent(typeof(scriptMoveEnemy29))).minSpeed = enemyParams.speedMin;
			((scriptMoveEnemy29)GetComponent(typeof(scriptMoveEnemy29))).accSpeed = enemyParams.speedAcc;
			((scriptMoveEnemy29)GetComponent(typeof(scriptMoveEnemy29))).movementSpeed = enemyParams.speedMax;
			((scriptMoveEnemy29)GetComponent(typeof(scriptMoveEnemy29))).playerMargin = (float)enemyParams.@params[0];
		}
		else if(GetComponent(typeof(scriptMoveEnemy30)))
		{
		}
	}
	
	/// <summary>
	/// Invoked after collideDelay or after 0.5 seconds. canCollide is set between the off and on
	/// switches, so the flag is already true when the collider comes back.
	/// </summary>
	public virtual void CollideOn()
	{
		// reset the collider
		((UnityEngine.Collider)GetComponent(typeof(UnityEngine.Collider))).enabled = false;
		canCollide = true;
		((UnityEngine.Collider)GetComponent(typeof(UnityEngine.Collider))).enabled = true;
	}
	
	/// <summary>
	/// Counterpart of CollideOn without a timer: collider and flag both stay off until CollideOn is
	/// called again.
	/// </summary>
	public virtual void CollideOff()
	{
		((UnityEngine.Collider)GetComponent(typeof(UnityEngine.Collider))).enabled = false;
		canCollide = false;
	}
	
	// Returns the amount of damage to be taken by the player
	public virtual float Collide()
	{
		// Returns the damage the player takes on contact and applies the kind's own reaction.
		// Depending on the kind, the enemy dies without score, takes a share of healthMax through
		// Damage, or puts a freeze or slime effect on the player.
		float returnDamage;
		// This default of 2 applies to any object without one of the listed components.
		returnDamage = 2;
		
		if(GetComponent(typeof(scriptMoveEnemy1)))
		{
			// Kind 1 is used up by the contact, with no score, loot or kill count.
			returnDamage = 1.5f;
			Die(false, null);
		}
		else if(GetComponent(typeof(scriptMoveEnemy2)))
		{
			returnDamage = 1.5f;
			Die(false, null);
		}
		else if(GetComponent(typeof(scriptMoveEnemy3)))
		{
			returnDamage = 3f;
			// Goes through Damage, so it is ignored while canCollide is false and passes through
			// the kind's DamageLogic. If unchanged, three contacts (3 × 0.35 = 1.05 of healthMax)
			// kill with score and loot.
			Damage(healthMax * 0.35f, null);
		}
		else if(GetComponent(typeof(scriptMoveEnemy4)))
		{
			returnDamage = 2f;
			Damage(healthMax * 0.2f, null);
		}
		else if(GetComponent(typeof(scriptMoveEnemy5)))
		{
			returnDamage = 2;
			Die(false, null);
		}
		else if(GetComponent(typeof(scriptMoveEnemy6)))
		{
			returnDamage = 1f;
			Die(false, null);
		}
		else if(GetComponent(typeof(scriptMoveEnemy7)))
		{
			returnDamage = 3;
			Die(false, null);
		}
		else if(GetComponent(typeof(scriptMoveEnemy8)))
		{
			returnDamage = 3f;
			Damage(healthMax * 0.2f, null);
		}
		else if(GetComponent(typeof(scriptMoveEnemy9)))
		{
			returnDamage = 2f;
			Damage(healthMax * 0.3f, null);
		}
		else if(GetComponent(typeof(scriptMoveEnemy10)))
		{
			returnDamage = 3;
			// With an unchanged amount, kind 10 loses 0.4 of healthMax per contact, so its third
			// contact kills with score.
			Damage(healthMax * 0.4f, null);
		}
		else if(GetComponent(typeof(scriptMoveEnemy11)))
		{
			returnDamage = 2f;
			Die(false, null);
		}
		else if(GetComponent(typeof(scriptMoveEnemy12)))
		{
			// Kind 12 chooses its own contact damage.
			returnDamage = ((scriptMoveEnemy12)GetComponent(typeof(scriptMoveEnemy12))).GetDamage();
			Damage(healthMax * 0.1f, null);
		}
		else if(GetComponent(typeof(scriptMoveEnemy13)))
		{
			returnDamage = 2;
			// Kind 13 is the only kind that dies with score here, so it drops loot and adds score.
			// Because shot is null, it never counts as a hyper kill.
			Die(true, null);
		}
		else if(GetComponent(typeof(scriptMoveEnemy14)))
		{
			((scriptPlayer)GameManager.getInstance().player.GetComponent(typeof(scriptPlayer))).Freeze(0.2f);
			returnDamage = 4;
			Damage(healthMax * 0.2f, null);
		}
		else if(GetComponent(typeof(scriptMoveEnemy15)))
		{
			returnDamage = 1;
			((scriptPlayer)GameManager.getInstance().player.GetComponent(typeof(scriptPlayer))).Freeze(0.2f);
			// Kind 15 freezes the player for 0.2 seconds, then dies without score.
			Die(false, null);
		}
		else if(GetComponent(typeof(scriptMoveEnemy16)))
		{
			((scriptPlayer)GameManager.getInstance().player.GetComponent(typeof(scriptPlayer))).Slime(0.2f);
			returnDamage = 3;
			Damage(healthMax * 0.2f, null);
		}
		else if(GetComponent(typeof(scriptMoveEnemy17)))
			returnDamage = 5;
		else if(GetComponent(typeof(scriptMoveEnemy18)))
		{
			returnDamage = 3;
			Die(false, null);
		}
		else if(GetComponent(typeof(scriptMoveEnemy19)))
		{
			returnDamage = 4;
			// With healthMax 20 this is 7 per contact, routed through Damage.
			Damage(healthMax * 0.35f, null);
		}
		else if(GetComponent(typeof(scriptMoveEnemy20)))
		{
			returnDamage = 2f;
			((scriptPlayer)GameManager.getInstance().player.GetComponent(typeof(scriptPlayer))).Slime(0.2f);
			Damage(healthMax * 0.2f, null);
		}
		else if(GetComponent(typeof(scriptMoveEnemy25)))
		{
			returnDamage = 1.5f;
			Die(false, null);
		}
		else if(GetComponent(typeof(scriptMoveEnemy26)))
		{
			returnDamage = 3f;
			Damage(healthMax * 0.35f, null);
		}
		else if(GetComponent(typeof(scriptMoveEnemy27)))
		{
			returnDamage = 1f;
			Die(false, null);
		}
		else if(GetComponent(typeof(scriptBoss3Rock)))
			returnDamage = 1;
		else if(GetComponent(typeof(scriptMoveEnemy29)))
		{
			// Kind 29 acts like kind 15: 1 damage, a 0.2 second freeze and an unscored death.
			returnDamage = 1;
			((scriptPlayer)GameManager.getInstance().player.GetComponent(typeof(scriptPlayer))).Freeze(0.2f);
			Die(false, null);
		}
		else if(GetComponent(typeof(scriptMoveEnemy30)))
			returnDamage = 4;
		else if(GetComponent(typeof(scriptMoveEnemy31)))
		{
			// Kind 31 both slimes and freezes the player for a full second before dying without
			// score.
			returnDamage = 2;
			((scriptPlayer)GameManager.getInstance().player.GetComponent(typeof(scriptPlayer))).Slime(1f);
			((scriptPlayer)GameManager.getInstance().player.GetComponent(typeof(scriptPlayer))).Freeze(1f);
			Die(false, null);
		}
		
		// The value is returned even after Die has run, because Destroy takes effect only at the
		// end of the frame. Kinds 17, 30 and scriptBoss3Rock only return damage and are left
		// untouched.
		return returnDamage;
	}
	
	/// <summary>
	/// Empty; nothing in this class calls it.
	/// </summary>
	public virtual void Main()
	{
	}
	
}

/*
 * Moves a spinning enemy in a straight line at a bouncing speed and splits it into smaller copies
 * when it dies. In phase 0 it heads for a random point near the centre. Once it is more than a
 * unit inside worldRange it switches to phase 1, where it bounces off the circle of radius
 * worldRange around the origin and slows toward minSpeed. setSplit sets how many children DieLogic
 * will spawn, along with size and health. DieLogic creates the children from enemyTypes[5] and
 * configures each one, handing the split down a level. firebombCount leaves a trail of damaging
 * explosions, one every firebombDelay.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class scriptMoveEnemy6 : MonoBehaviour
{
	public float movementSpeed = 2f;

	public float maxSpeed = 10f;

	public float minSpeed = 3f;

	public float accSpeed = 2f;

	public float direction;

	public Vector3 directionV;

	public float rotationSpeed = 100f;

	public float rotationDir;

	public float worldRange = 24f;

	public int iSplitChildren;

	public Transform splitPartType;

	public int phase;

	public Transform explosion;

	public float firebombTimer;

	public float firebombDelay = 0.3f;

	public int firebombCount;

	public virtual void Start()
	{
		var target = new Vector3();
		if (phase == 0)
		{
			// Target lies within 16 units of the origin on each axis, which steers a new enemy
			// inward.
			target = new Vector3(UnityEngine.Random.Range(-16f, 16f), 0f, UnityEngine.Random.Range(-16f, 16f));
			directionV = (target - transform.position).normalized;
		}
		else
		{
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(directionV, null))
			{
				target = new Vector3(UnityEngine.Random.Range(-worldRange, worldRange), 0f, UnityEngine.Random.Range(-worldRange, worldRange));
				directionV = (target - transform.position).normalized;
			}
		}
		// A random angle in radians. Update turns it into a spin axis in the XZ plane through its
		// cosine and sine.
		rotationDir = UnityEngine.Random.Range(0f, Mathf.PI * 2);
		// Integer overload, so the spin is 50 to 199 degrees per second.
		rotationSpeed = UnityEngine.Random.Range(50, 200);
	}

	public virtual void setSplit(int piSplit, float pfScale)
	{
		iSplitChildren = piSplit;
		var a = UnityEngine.Random.Range(1.1f, pfScale);
		a = 1f;
		var scriptEnemy = ((scriptEnemy)this.GetComponent(typeof(scriptEnemy)));
		if (iSplitChildren != 0)
		{
			// The result depends only on piSplit: 1 + 0.6 per child, so piSplit 3 gives maxScale
			// 2.8.
			a += iSplitChildren * 0.6f;
		}
		scriptEnemy.maxScale = a;
		// Health and healthMax both become healthMax * (1 + 0.8 * piSplit). For example, healthMax
		// 10 with piSplit 3 gives 34.
		scriptEnemy.health = scriptEnemy.healthMax = scriptEnemy.healthMax + iSplitChildren * scriptEnemy.healthMax * 0.8f;
	}

	public virtual void Update()
	{
		var timeFactor = Mathf.Max(0f, ((scriptEnemy)GetComponent(typeof(scriptEnemy))).timeFactor);
		var player = GameManager.getInstance().player;
		var magnitude = Vector3.Distance(this.transform.position, Vector3.zero);
		// The extra unit makes sure the enemy is fully inside before bouncing starts, so it is not
		// reflected while still entering.
		if (phase == 0 && magnitude + 1f < worldRange)
		{
			phase = 1;
		}
		if (phase == 1 && magnitude > worldRange)
		{
			// The outward radial direction is the surface normal, so directionV mirrors back
			// inward. The extra translate moves it off the boundary this frame.
			directionV = Vector3.Reflect(directionV, this.transform.position.normalized);
			this.transform.Translate(movementSpeed * directionV * Time.deltaTime * timeFactor, Space.World);
			// Each bounce adds 2 to the speed, up to 16. The slowdown at the end of Update then
			// brings it back to minSpeed.
			movementSpeed = Mathf.Min(movementSpeed + 2f, 16f);
		}
		if (firebombCount != 0)
		{
			firebombTimer += Time.deltaTime;
			if (firebombTimer > firebombDelay)
			{
				// Subtracting rather than resetting carries any leftover time into the next
				// interval.
				firebombTimer -= firebombDelay;
				firebombCount--;
				var firebomb = (Transform)Instantiate(explosion, this.transform.position, this.transform.rotation);
				((scriptEnemyBurn)firebomb.GetComponent(typeof(scriptEnemyBurn))).damage = 3f;
				((ParticleSystem)firebomb.GetComponent(typeof(ParticleSystem))).emissionRate = 50f;
			}
		}
		var step = movementSpeed * directionV * Time.deltaTime * timeFactor;
		this.transform.Translate(step, Space.World);
		if (phase == 1 && movementSpeed > minSpeed)
		{
			movementSpeed = Mathf.Max(minSpeed, movementSpeed - accSpeed * Time.deltaTime);
		}
		// Both spin components share rotationSpeed and are split by rotationDir, so the combined
		// spin rate stays rotationSpeed.
		var rotX = rotationSpeed * Time.deltaTime * timeFactor * Mathf.Cos(rotationDir);
		var rotZ = rotationSpeed * Time.deltaTime * timeFactor * Mathf.Sin(rotationDir);
		this.transform.Rotate(new Vector3(rotX, 0f, rotZ));
	}

	public virtual object DamageLogic(object pfDamage)
	{
		return pfDamage;
	}

	public virtual void DieLogic()
	{
		// Unity objects convert to false when unassigned or destroyed, so each effect is optional.
		if ((bool)splitPartType)
		{
			Instantiate(splitPartType, transform.position, transform.rotation);
		}
		if ((bool)explosion)
		{
			var burn = (Transform)Instantiate(explosion, this.transform.position, this.transform.rotation);
			((scriptEnemyBurn)burn.GetComponent(typeof(scriptEnemyBurn))).damage = 3f;
			((ParticleSystem)burn.GetComponent(typeof(ParticleSystem))).startSpeed = 2f;
		}
		if (iSplitChildren > 0)
		{
			var childType = GameManager.getInstance().enemyManager.enemyTypes[5];
			for (var i = 0; i < iSplitChildren; i++)
			{
				var child = (Transform)Instantiate(childType, this.transform.position, Quaternion.identity);
				var childDirection = new Vector3(UnityEngine.Random.Range(-1f, 1f), 0f, UnityEngine.Random.Range(-1f, 1f)).normalized;
				((scriptMoveEnemy6)child.GetComponent(typeof(scriptMoveEnemy6))).directionV = childDirection;
				// Children start maxScale / 6 away from the parent's centre, so larger parents
				// spread them further apart.
				var offset = ((scriptEnemy)GetComponent(typeof(scriptEnemy))).maxScale / 6f;
				child.transform.Translate(childDirection * offset);
				// Splitting passes down only while more than 2 children are spawned. Split 3 gives
				// three children with split 2, and each of those gives two children that do not
				// split.
				if (iSplitChildren > 2)
				{
					((scriptMoveEnemy6)child.GetComponent(typeof(scriptMoveEnemy6))).setSplit(iSplitChildren - 1, ((scriptEnemy)GetComponent(typeof(scriptEnemy))).maxScale / (iSplitChildren + 1) - 0.06f);
				}
				((scriptMoveEnemy6)child.GetComponent(typeof(scriptMoveEnemy6))).firebombCount = 1;
				((scriptMoveEnemy6)child.GetComponent(typeof(scriptMoveEnemy6))).maxSpeed = Mathf.Min(movementSpeed + UnityEngine.Random.Range(2f, 4f), 15f);
				((scriptMoveEnemy6)child.GetComponent(typeof(scriptMoveEnemy6))).minSpeed = minSpeed;
				((scriptMoveEnemy6)child.GetComponent(typeof(scriptMoveEnemy6))).accSpeed = accSpeed;
				((scriptMoveEnemy6)child.GetComponent(typeof(scriptMoveEnemy6))).movementSpeed = ((scriptMoveEnemy6)child.GetComponent(typeof(scriptMoveEnemy6))).maxSpeed;
				// Values from 0 to pi are passed to Rotate, which reads them as degrees.
				child.transform.Rotate(UnityEngine.Random.Range(0f, Mathf.PI), UnityEngine.Random.Range(0f, Mathf.PI), UnityEngine.Random.Range(0f, Mathf.PI));
				((scriptEnemy)child.GetComponent(typeof(scriptEnemy))).healthMax = ((scriptEnemy)GetComponent(typeof(scriptEnemy))).healthMax / (iSplitChildren * 0.7f);
				((scriptEnemy)child.GetComponent(typeof(scriptEnemy))).isSpawning = false;
				// Each child is registered with the manager, in the same way scriptMoveEnemy31
				// registers its spawn.
				GameManager.getInstance().enemyManager.Add(child);
			}
		}
	}
}

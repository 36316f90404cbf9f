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
		var vector = new Vector3();
		// A fresh enemy aims at a random point within 16 units of the centre so it enters the
		// arena; split parts keep the direction given by their parent.
		if (phase == 0)
		{
			vector = new Vector3(UnityEngine.Random.Range(-16f, 16f), 0f, UnityEngine.Random.Range(-16f, 16f));
			directionV = (vector - transform.position).normalized;
		}
		else
		{
			// A Vector3 is a value type, so this null comparison does not detect an unset
			// direction.
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(directionV, null))
			{
				vector = new Vector3(UnityEngine.Random.Range(-worldRange, worldRange), 0f, UnityEngine.Random.Range(-worldRange, worldRange));
				directionV = (vector - transform.position).normalized;
			}
		}
		// A random axis angle in radians picks the spin axis within the x-z plane; rotationSpeed
		// is 50 to 199 degrees per second.
		rotationDir = UnityEngine.Random.Range(0f, 6.28318548f);
		rotationSpeed = UnityEngine.Random.Range(50, 200);
	}

	public virtual void setSplit(int piSplit, float pfScale)
	{
		iSplitChildren = piSplit;
		var a = UnityEngine.Random.Range(1.1f, pfScale);
		// The random value is overwritten, so pfScale has no effect; scale is 1 plus 0.6 per
		// child, e.g. 3 children give 2.8.
		a = 1f;
		var scriptEnemy = ((scriptEnemy)this.GetComponent(typeof(scriptEnemy)));
		if (iSplitChildren != 0)
		{
			a += iSplitChildren * 0.6f;
		}
		scriptEnemy.maxScale = a;
		// Health grows by 80% of healthMax per child, e.g. 100 with 3 children becomes 340.
		scriptEnemy.health = scriptEnemy.healthMax = scriptEnemy.healthMax + iSplitChildren * scriptEnemy.healthMax * 0.8f;
	}

	public virtual void Update()
	{
		var num = Mathf.Max(0f, ((scriptEnemy)GetComponent(typeof(scriptEnemy))).timeFactor);
		var transform = GameManager.getInstance().player;
		var magnitude = Vector3.Distance(this.transform.position, Vector3.zero);
		// Bouncing only begins once the enemy is at least 1 unit inside worldRange, so it can
		// enter from outside without reflecting.
		if (phase == 0 && magnitude + 1f < worldRange)
		{
			phase = 1;
		}
		if (phase == 1 && magnitude > worldRange)
		{
			// Past worldRange the direction is reflected about the outward radius, the enemy is
			// nudged back, and speed gains 2 up to 16.
			directionV = Vector3.Reflect(directionV, this.transform.position.normalized);
			this.transform.Translate(movementSpeed * directionV * Time.deltaTime * num, Space.World);
			movementSpeed = Mathf.Min(movementSpeed + 2f, 16f);
		}
		if (firebombCount != 0)
		{
			firebombTimer += Time.deltaTime;
			if (firebombTimer > firebombDelay)
			{
				// Subtracting the delay keeps leftover time, so bombs stay on a regular 0.3 s
				// rhythm.
				firebombTimer -= firebombDelay;
				firebombCount--;
				var transform2 = (Transform)Instantiate(explosion, this.transform.position, this.transform.rotation);
				((scriptEnemyBurn)transform2.GetComponent(typeof(scriptEnemyBurn))).damage = 3f;
				((ParticleSystem)transform2.GetComponent(typeof(ParticleSystem))).emissionRate = 50f;
			}
		}
		var vector = movementSpeed * directionV * Time.deltaTime * num;
		this.transform.Translate(vector, Space.World);
		if (phase == 1 && movementSpeed > minSpeed)
		{
			movementSpeed = Mathf.Max(minSpeed, movementSpeed - accSpeed * Time.deltaTime);
		}
		var num2 = rotationSpeed * Time.deltaTime * num * Mathf.Cos(rotationDir);
		var num3 = rotationSpeed * Time.deltaTime * num * Mathf.Sin(rotationDir);
		this.transform.Rotate(new Vector3(num2, 0f, num3));
	}

	public virtual object DamageLogic(object pfDamage)
	{
		return pfDamage;
	}

	public virtual void DieLogic()
	{
		if ((bool)splitPartType)
		{
			Instantiate(splitPartType, transform.position, transform.rotation);
		}
		if ((bool)explosion)
		{
			var transform = (Transform)Instantiate(explosion, this.transform.position, this.transform.rotation);
			((scriptEnemyBurn)transform.GetComponent(typeof(scriptEnemyBurn))).damage = 3f;
			((ParticleSystem)transform.GetComponent(typeof(ParticleSystem))).startSpeed = 2f;
		}
		if (iSplitChildren > 0)
		{
			// Children come from enemyTypes[5]; the loop spawns iSplitChildren parts.
			var transform2 = GameManager.getInstance().enemyManager.enemyTypes[5];
			for (var i = 0; i < iSplitChildren; i++)
			{
				var transform3 = (Transform)Instantiate(transform2, this.transform.position, Quaternion.identity);
				var vector = new Vector3(UnityEngine.Random.Range(-1f, 1f), 0f, UnityEngine.Random.Range(-1f, 1f)).normalized;
				((scriptMoveEnemy6)transform3.GetComponent(typeof(scriptMoveEnemy6))).directionV = vector;
				// Each child is pushed out by a sixth of the parent's maxScale in its own random
				// direction.
				var num = ((scriptEnemy)GetComponent(typeof(scriptEnemy))).maxScale / 6f;
				transform3.transform.Translate(vector * num);
				// Only parents with more than 2 children make splitting children, each with one
				// fewer, so splitting chains end at 2.
				if (iSplitChildren > 2)
				{
					((scriptMoveEnemy6)transform3.GetComponent(typeof(scriptMoveEnemy6))).setSplit(iSplitChildren - 1, ((scriptEnemy)GetComponent(typeof(scriptEnemy))).maxScale / (iSplitChildren + 1) - 0.06f);
				}
				((scriptMoveEnemy6)transform3.GetComponent(typeof(scriptMoveEnemy6))).firebombCount = 1;
				((scriptMoveEnemy6)transform3.GetComponent(typeof(scriptMoveEnemy6))).maxSpeed = Mathf.Min(movementSpeed + UnityEngine.Random.Range(2f, 4f), 15f);
				((scriptMoveEnemy6)transform3.GetComponent(typeof(scriptMoveEnemy6))).minSpeed = minSpeed;
				((scriptMoveEnemy6)transform3.GetComponent(typeof(scriptMoveEnemy6))).accSpeed = accSpeed;
				((scriptMoveEnemy6)transform3.GetComponent(typeof(scriptMoveEnemy6))).movementSpeed = ((scriptMoveEnemy6)transform3.GetComponent(typeof(scriptMoveEnemy6))).maxSpeed;
				// These angles are in degrees, so each child tilts only up to about 3 degrees per
				// axis.
				transform3.transform.Rotate(UnityEngine.Random.Range(0f, 3.14159274f), UnityEngine.Random.Range(0f, 3.14159274f), UnityEngine.Random.Range(0f, 3.14159274f));
				((scriptEnemy)transform3.GetComponent(typeof(scriptEnemy))).healthMax = ((scriptEnemy)GetComponent(typeof(scriptEnemy))).healthMax / (iSplitChildren * 0.7f);
				((scriptEnemy)transform3.GetComponent(typeof(scriptEnemy))).isSpawning = false;
				GameManager.getInstance().enemyManager.Add(transform3);
			}
		}
	}
}

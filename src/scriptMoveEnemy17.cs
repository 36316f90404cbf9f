/*
 * Moves a worm-like enemy whose body is rebuilt each physics step from the path its head has
 * travelled. FixedUpdate turns the heading toward the player, speeds up and plays animations
 * faster when close and facing, moves forward and sways the head. It then records the head into
 * positions, resamples that trail tenfold into stretched and places six segments along it.
 * DamageLogic and FixedUpdate share hitShown and mainMat to flash a hit material on the head.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

#pragma warning disable 108
[Serializable]
public class scriptMoveEnemy17 : MonoBehaviour
{
	public float rotSpeed = 2f;

	public float turnSpeed = 0.1f;

	public Vector3 directionV = default(Vector3);

	public float worldRange = 24f;

	public float wiggleSpeed = 10f;

	public float wiggleTimer;

	public float movementSpeed = 2f;

	public float maxSpeed = 10f;

	public float minSpeed = 3f;

	public float accSpeed = 2f;

	public Vector3[] positions;

	public Vector3[] stretched;

	public Transform head;

	public Transform[] segments;

	public bool hitShown;

	public Material mainMat;

	private int liStep = 50;

	public virtual void Start()
	{
		Transform player = GameManager.getInstance().player;

		Vector3 position = player.position;
		position.y = 0;
		directionV = (position - this.transform.position).normalized;
		positions = new Vector3[40];
		for (int i = 0; i < 40; i++)
		{
			positions[i] = new Vector3(head.position.x, head.position.y, head.position.z);
		}
		stretched = new Vector3[600];
		// Reading .material gives the head's own material instance, which the hit flash compares
		// against to know when to restore it.
		mainMat = head.GetComponent<Renderer>().material;
	}

	public virtual void FixedUpdate()
	{
		float timeFactor = Mathf.Max(0, ((scriptEnemy)GetComponent(typeof(scriptEnemy))).timeFactor);


		Transform player = GameManager.getInstance().player;

		Vector3 position = player.position;
		position.y = 0;
		Vector3 toPlayer = (position - this.transform.position).normalized;
		toPlayer.y = 0;
		toPlayer.Normalize();
		float angle = Vector3.Angle(toPlayer, directionV);
		float facing = (180f - angle) / 360f;
		float maxRadiansDelta = turnSpeed * Time.deltaTime;
		// turnSpeed is in radians per second, so the default 0.1 turns the heading about 5.7
		// degrees per second.
		directionV = Vector3.RotateTowards(directionV, toPlayer, maxRadiansDelta, 0).normalized;
		float playerDistance = Vector3.Distance(player.position, this.transform.position);
		AnimationState animationState = null;
		// The fast branch needs the player within 6 units and less than 90 degrees off the heading
		// as it was before this step's turn.
		if (playerDistance < 6f && angle < 90f)
		{
			movementSpeed = Mathf.Clamp(movementSpeed + accSpeed * Time.deltaTime, minSpeed, maxSpeed);
			Animation[] animations = GetComponentsInChildren<Animation>();
			int index = 0;
			int length = animations.Length;
			while (index < length)
			{
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(animations[index]);
				while (enumerator.MoveNext())
				{
					animationState = (AnimationState)RuntimeServices.Coerce(enumerator.Current, typeof(AnimationState));
					animationState.speed = 1f * timeFactor;
					UnityRuntimeServices.Update(enumerator, animationState);
				}
				index++;
			}
		}
		else
		{
			movementSpeed = Mathf.Clamp(movementSpeed - accSpeed + Time.deltaTime / 2f, minSpeed, maxSpeed);
			Animation[] animations = GetComponentsInChildren<Animation>();
			int index = 0;
			int length = animations.Length;
			while (index < length)
			{
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(animations[index]);
				while (enumerator.MoveNext())
				{
					animationState = (AnimationState)RuntimeServices.Coerce(enumerator.Current, typeof(AnimationState));
					animationState.speed = 0.5f * timeFactor;
					UnityRuntimeServices.Update(enumerator, animationState);
				}
				index++;
			}
		}
		float step = movementSpeed * Time.deltaTime * timeFactor;
		// The step along local z happens before the rotation is reset from directionV, so each
		// move uses the previous step's facing.
		this.transform.Translate(0, 0, step);
		float turn = rotSpeed * Time.deltaTime * movementSpeed * timeFactor;
		this.transform.rotation = Quaternion.LookRotation(directionV, Vector3.up);

		wiggleTimer += Time.deltaTime * wiggleSpeed * timeFactor;

		float heading = this.transform.rotation.eulerAngles.y;
		float headingRad = heading * Mathf.Deg2Rad;
		// The offset (cos h, -sin h) is perpendicular to the heading (sin h, cos h), so the head
		// sways up to 1 unit to either side; at heading 0 it sways purely along x.
		float x = this.transform.position.x + Mathf.Sin(wiggleTimer) * 1f * Mathf.Cos(headingRad);

		Vector3 position2 = head.position;
		position2.x = x;
		head.position = position2;
		float z = this.transform.position.z + Mathf.Sin(wiggleTimer) * 1f * Mathf.Sin(headingRad) * -1f;
		Vector3 position3 = head.position;
		position3.z = z;
		head.position = position3;
		// The head yaws up to 35 degrees, a quarter cycle ahead of the sway.
		head.rotation = Quaternion.Euler(0, heading + Mathf.Cos(wiggleTimer - 0f) * 35f, 0);
		positions[0] = head.position;
		// Shifts the trail one slot older, with the newest entry at index 0 and the oldest
		// dropped.
		for (int i = 38; i >= 0; i--)
		{
			positions[i + 1].x = positions[i].x;
			positions[i + 1].y = positions[i].y;
			positions[i + 1].z = positions[i].z;
		}
		// Fills 380 points, ten per gap between neighbouring trail samples; for example, j = 3
		// lies 30% of the way from positions[i] to positions[i+1].
		for (int i = 0; i < 38; i++)
		{
			stretched[i * 10] = positions[i];
			for (int j = 1; j < 10; j++)
			{
				float fraction = (float)j / 10f;
				stretched[j + i * 10] = new Vector3(positions[i].x + (positions[i + 1].x - positions[i].x) * fraction, positions[i].y + (positions[i + 1].y - positions[i].y) * fraction, positions[i].z + (positions[i + 1].z - positions[i].z) * fraction);
			}
		}
		// Each trail slot covers about movementSpeed*deltaTime of travel, so an index gap of
		// 1/speed keeps segments at a similar world spacing; at speed 2 the target gap is 100/4 =
		// 25.
		liStep = (int)Mathf.Round(Mathf.Lerp(liStep, 100f / (movementSpeed * 2f), 0.02f));
		// With liStep 25, the first segment sits at index round(17.5) = 18 and the sixth at 18 +
		// 5*25 = 143.
		float offset = Mathf.Round((float)liStep * 0.7f);
		for (int i = 0; i <= 5; i++)
		{
			segments[i].position = new Vector3(stretched[(int)(offset + (float)(i * liStep))].x, stretched[(int)(offset + (float)(i * liStep))].y, stretched[(int)(offset + (float)(i * liStep))].z);
		}
		// LookRotation needs a non-zero direction, so a segment lying on the one ahead keeps its
		// rotation and the chain stops there.
		if (head.position - segments[0].position != Vector3.zero)
		{
			segments[0].rotation = Quaternion.LookRotation(Quaternion.Euler(0, 0, 0) * (head.position - segments[0].position), Vector3.up);
		}
		for (int i = 1; i <= 5; i++)
		{
			if (segments[i].position - segments[i - 1].position == Vector3.zero)
			{
				break;
			}
			segments[i].rotation = Quaternion.LookRotation(Quaternion.Euler(0, 0, 0) * (segments[i - 1].position - segments[i].position), Vector3.up);
		}
		// A swapped material lasts one step, which sets hitShown, and is restored on the next, so
		// the flash spans two physics steps.
		if (head.GetComponent<Renderer>().material != mainMat)
		{
			if (!hitShown)
			{
				hitShown = true;
			}
			else
			{
				head.GetComponent<Renderer>().material = mainMat;
			}
		}
	}

	public virtual float DamageLogic(float pfDamage)
	{
		if (pfDamage > 0f)
		{
			// Only positive damage loads and shows the flash material.
			Material material = Resources.Load("hitMaterial") as Material;
			head.GetComponent<Renderer>().material = material;
			hitShown = false;
		}
		return pfDamage;
	}

	public virtual void DieLogic()
	{
	}

	public virtual void Variance()
	{
		// Scales the tuning values by up to 10% either way and the audio pitch by -10% to +20%.
		turnSpeed *= UnityEngine.Random.Range(0.9f, 1.1f);
		maxSpeed *= UnityEngine.Random.Range(0.9f, 1.1f);
		minSpeed *= UnityEngine.Random.Range(0.9f, 1.1f);
		accSpeed *= UnityEngine.Random.Range(0.9f, 1.1f);
		wiggleSpeed *= UnityEngine.Random.Range(0.9f, 1.1f);
		GetComponent<AudioSource>().pitch = GetComponent<AudioSource>().pitch * UnityEngine.Random.Range(0.9f, 1.2f);
	}
}

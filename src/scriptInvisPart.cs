/*
 * Stores orbit settings (rotSpeed, t, centerPosition, radius, with defaults 10 and 1), but its
 * update methods are empty.
 */
using System;
using UnityEngine;

[Serializable]
public class scriptInvisPart : MonoBehaviour
{
	public float rotSpeed;

	public float t;

	public Vector3 centerPosition;

	public float radius;

	public scriptInvisPart()
	{
		rotSpeed = 10f;
		radius = 1f;
	}

	public virtual void Start()
	{
	}

	public virtual void LateUpdate()
	{
	}

	public virtual void Main()
	{
	}
}

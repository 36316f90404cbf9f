/*
 * Passes damage dealt to this piece of a multi-part boss on to the scriptBoss4 component on the
 * body transform.
 */
using System;
using UnityEngine;

[Serializable]
public class scriptBoss4Segment : MonoBehaviour
{
	public Transform body;

	public scriptBoss4Segment()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Damage(float pfDamage, Transform shot)
	{
		((scriptBoss4)body.GetComponent(typeof(scriptBoss4))).Damage(pfDamage, shot);
	}
}

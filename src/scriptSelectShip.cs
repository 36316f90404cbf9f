/*
 * Spins the object about its Y axis at rotSpeed degrees per second and bobs it up and down by
 * moving it sin(t) × 0.003 units each frame.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class scriptSelectShip : MonoBehaviour {
	public float rotSpeed;
	public float t;

	public scriptSelectShip() {
		this.rotSpeed = 10f;
		return;
	}

	public virtual void Start() {
		return;
	}

	public virtual void Update() {
		var angle = this.rotSpeed * Time.deltaTime;
		this.transform.Rotate(0f, (float) angle, 0f);
		this.t = this.t + Time.deltaTime * 1.4f;
		this.transform.Translate(0f, Mathf.Sin(this.t) * 0.003f, 0f);
		return;
	}

	public virtual void Main() {}
}

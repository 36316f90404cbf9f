/*
 * In each late update, while the renderer is enabled, places the object's particles on a spinning
 * ring in the XZ plane whose radius widens as each particle ages.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class scriptHyperPart : MonoBehaviour {
	public float rotSpeed;
	public float t;
	public Vector3 centerPosition;
	public float radius;

	public scriptHyperPart() {
		this.rotSpeed = 10f;
		this.radius = 1f;
		return;
	}

	public virtual void Start() {
		return;
	}

	public virtual void LateUpdate() {
		if (!((Renderer) this.GetComponent<Renderer>()).enabled) {
			return;
		}
		this.t = this.t + this.rotSpeed * Time.deltaTime;
		this.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
		var particleSystem = (ParticleSystem) this.GetComponent(typeof(ParticleSystem));
		var particles = new ParticleSystem.Particle[100];
		// count is at most 100, the length of the buffer.
		var count = particleSystem.GetParticles(particles);
		var index = 0;
		while (index < count) {
			// The radius grows by 0.1 per second of age. With radius 1, start lifetime 3 and 1
			// second left, it is 1 + 2 × 0.1 = 1.2. The angle in radians is t plus twice the
			// remaining lifetime.
			particles[index].position = new Vector3(
				(this.radius + (particles[index].startLifetime - particles[index].lifetime) * 0.1f)
				* Mathf.Cos(this.t + particles[index].lifetime * 2),
				0,
				(this.radius + (particles[index].startLifetime - particles[index].lifetime) * 0.1f)
				* Mathf.Sin(this.t + particles[index].lifetime * 2)
			);
			index++;
		}
		particleSystem.SetParticles(particles, count);
		return;
	}

	public virtual void Main() {}
}

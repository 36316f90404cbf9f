/*
 * While the renderer is enabled, LateUpdate moves this object's live particles onto circling paths
 * driven by the advancing angle t.
 */
using System;
using UnityEngine;

[Serializable]
public class scriptOverPart : MonoBehaviour
{
	public float rotSpeed;

	public float t;

	public int dir;

	public scriptOverPart()
	{
		rotSpeed = 10f;
		dir = 1;
	}

	public virtual void Start()
	{
	}

	public virtual void LateUpdate()
	{
		// Skips the update and leaves t unchanged while the renderer is hidden.
		if (!GetComponent<Renderer>().enabled)
		{
			return;
		}
		t += rotSpeed * Time.deltaTime;
		ParticleSystem particleSystem = (ParticleSystem)GetComponent(typeof(ParticleSystem));
		// GetParticles fills at most 100 entries, so count never exceeds 100.
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[100];
		int count = particleSystem.GetParticles(particles);
		for (int i = 0; i < count; i++)
		{
			// Radius starts at 0.9 and grows by 0.1 per second of particle age (3 s gives 1.2).
			// Each particle's remaining lifetime offsets its phase, and dir reverses the z phase.
			particles[i].position = new Vector3((0.9f + (particles[i].startLifetime - particles[i].lifetime) * 0.1f) * Mathf.Sin(t + particles[i].lifetime * 2f), (0.9f + (particles[i].startLifetime - particles[i].lifetime) * 0.1f) * Mathf.Cos(t + particles[i].lifetime * 2f), (0.9f + (particles[i].startLifetime - particles[i].lifetime) * 0.1f) * Mathf.Sin((t + Mathf.PI / 8 + particles[i].lifetime * 2f) * (float)dir));
		}
		particleSystem.SetParticles(particles, count);
	}

	public virtual void Main()
	{
	}
}

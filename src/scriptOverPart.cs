using System;
using UnityEngine;

/// <summary>
/// Moves this object's particles on a spinning orbit whose radius grows with particle age.
/// </summary>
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
		// Skipped while the renderer is hidden so the orbit phase does not advance.
		if (!GetComponent<Renderer>().enabled)
		{
			return;
		}
		t += rotSpeed * Time.deltaTime;
		ParticleSystem particleSystem = (ParticleSystem)GetComponent(typeof(ParticleSystem));
		// Buffer holds 100, so any particles beyond that are not repositioned this frame.
		ParticleSystem.Particle[] array = new ParticleSystem.Particle[100];
		int particles = particleSystem.GetParticles(array);
		for (int i = 0; i < particles; i++)
		{
			// Radius is 0.9 plus 0.1 per second of age, e.g. 1.1 after 2 s; dir flips the Z wave
			// between the two sides.
			array[i].position = new Vector3((0.9f + (array[i].startLifetime - array[i].lifetime) * 0.1f) * Mathf.Sin(t + array[i].lifetime * 2f), (0.9f + (array[i].startLifetime - array[i].lifetime) * 0.1f) * Mathf.Cos(t + array[i].lifetime * 2f), (0.9f + (array[i].startLifetime - array[i].lifetime) * 0.1f) * Mathf.Sin((t + 0.3926991f + array[i].lifetime * 2f) * (float)dir));
		}
		particleSystem.SetParticles(array, particles);
	}

	public virtual void Main()
	{
	}
}

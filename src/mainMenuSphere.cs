/*
 * Scrolls the sphere's main and bump textures leftward together at animationSpeed offset units per
 * second; at the default 0.005, one full texture width takes 200 seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class mainMenuSphere : MonoBehaviour
{
	public float animationSpeed;

	public float animationTimer;

	public mainMenuSphere()
	{
		animationSpeed = 0.005f;
	}

	public virtual void Update()
	{
		animationTimer += animationSpeed * Time.deltaTime;
		Vector2 textureOffset = new Vector2(0f - animationTimer, 0f);
		this.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", textureOffset);
		this.GetComponent<Renderer>().material.SetTextureOffset("_BumpMap", textureOffset);
	}

	public virtual void Main()
	{
	}
}

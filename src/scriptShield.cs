/*
 * Scrolls the shield's main texture sideways over time.
 */
using System;
using UnityEngine;

[Serializable]
public class scriptShield : MonoBehaviour
{
    public int uvAnimationTileX = 24;

    public int uvAnimationTileY = 1;

    public float framesPerSecond = 10f;

    public float animationSpeed = 1;

    public float animationTimer;

    public virtual void Update()
    {
        // The offset grows by animationSpeed per second without wrapping; material gives this
        // renderer its own material instance.
        animationTimer += animationSpeed*Time.deltaTime;
        var offset = new Vector2(animationTimer, 0);
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
    }

    public virtual void Main()
    {
    }
}

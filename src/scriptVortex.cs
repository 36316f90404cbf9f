/*
 * Scrolls the renderer's main texture downward in v by animationSpeed units per second, keeping
 * the x offset at 0, so the vortex appears to flow.
 */
using System;

[Serializable]
public class scriptVortex  : UnityEngine.MonoBehaviour {
    public int uvAnimationTileX;
    public int uvAnimationTileY;
    public float framesPerSecond;
    public float animationSpeed;
    public float animationTimer;
    
    
    public scriptVortex(){
        this.uvAnimationTileX = 24;
        this.uvAnimationTileY = 1;
        this.framesPerSecond = 10;
        this.animationSpeed = 1;
    }
    
    
    public virtual void Update() {
        // Taking the absolute value makes a negative speed scroll the same way as a positive one.
        animationTimer += System.Math.Abs(animationSpeed) * UnityEngine.Time.deltaTime;
        UnityEngine.Vector2 offset = new UnityEngine.Vector2(animationTimer * 0, -animationTimer);
        this.GetComponent<UnityEngine.Renderer>().material.SetTextureOffset("_MainTex",offset);
    }
    
    public virtual void Main(){
    }
}

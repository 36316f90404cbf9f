/*
 * Spins its own object about the z axis at 20 degrees per second in the negative direction.
 */
using System;

[Serializable]
public class scriptBlackhole1  : UnityEngine.MonoBehaviour {
    public scriptBlackhole1() {
    }
    
    public virtual void Start(){
    }
    
    public virtual void Update(){
        this.transform.Rotate(new UnityEngine.Vector3(0f,0f,-20f * UnityEngine.Time.deltaTime));
    }
    
    public virtual void Main(){
    }
}

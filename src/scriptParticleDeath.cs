/*
 * Removes a finished particle effect: every tenth frame it checks its particle system and destroys
 * the whole object once that system is no longer alive.
 */
using System;

[Serializable]
public class scriptParticleDeath : UnityEngine.MonoBehaviour {
    private int counter;
    public scriptParticleDeath() {
    }
    
    public virtual void  Start(){
        this.counter = 0;
    }
    
    public virtual void Update(){
        counter ++;
        if (counter >= 10){
            UnityEngine.ParticleSystem ps = this.GetComponent<UnityEngine.ParticleSystem>();
            // Without a ParticleSystem the object is never destroyed.
            if (ps != null && !ps.IsAlive()) {
                Destroy(this.gameObject);
            }
            counter = 0;
        }
    }
    
    public virtual void Main(){
    }

}

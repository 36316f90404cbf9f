using UnityEngine;

[System.Serializable]
public class scriptEnemyBurn : MonoBehaviour {

	public float damage = 1f;

	// Use this for initialization
	public virtual void  Start (){}
	
	// Update is called once per frame
	public virtual void  Update (){}
	
	public virtual void  OnTriggerStay ( Collider other  ){
	// Damage applies only once the particle system's time has reached its start delay, so the
	// cloud hurts only after it visibly starts; scaled by deltaTime it deals damage per second
	// while the player stays inside.
	if(this.gameObject.GetComponent<ParticleSystem>().startDelay <= this.gameObject.GetComponent<ParticleSystem>().time ){
	if (other.tag == "Player"){
		other.GetComponent<scriptPlayer>().TakeDamage(damage*Time.deltaTime);	
		}
		}
			}
	}

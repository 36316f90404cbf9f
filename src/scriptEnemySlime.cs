/*
 * While the Player stays inside this trigger and the particle system has passed its start delay,
 * applies Slime at slime per second and Freeze at 30% of that rate.
 */
using UnityEngine;

[System.Serializable]
public class scriptEnemySlime : MonoBehaviour {

	public float damage = 1f;
	public float slime = 1f;

	// Use this for initialization
	public virtual void  Start (){}
	
	// Update is called once per frame
	public virtual void  Update (){}
	
	public virtual void  OnTriggerStay ( Collider other  ){
	// Comparing startDelay with the particle system's time keeps the trigger harmless until the
	// effect has visibly started.
	if(this.gameObject.GetComponent<ParticleSystem>().startDelay <= this.gameObject.GetComponent<ParticleSystem>().time ){
	if (other.tag == "Player"){
		other.GetComponent<scriptPlayer>().Slime(slime*Time.deltaTime);
		other.GetComponent<scriptPlayer>().Freeze(slime*Time.deltaTime*0.3f);
		}
		}
			}
	}

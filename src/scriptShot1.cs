/*
 * Moves a straight player shot along its local y axis each physics step and removes it once it has
 * gone too far. On first contact with an enemy or boss it spawns the optional hit effect, passes
 * damage and its own transform to the hit object's Damage method, and destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class scriptShot1 : MonoBehaviour
{
    public float shotSpeed = 20;

    public float maxRange = 30;

    public Transform hitpart;

    public float damage = 1;

    /// <summary>
    /// Set on the first enemy or boss contact; Destroy only takes effect at the end of the frame,
    /// so without this a second trigger in the same frame could deal damage again.
    /// </summary>
    bool hit;

    float travelled;

    public virtual void Start()
    {
    }

    public virtual void FixedUpdate()
    {
        // Inside FixedUpdate Time.deltaTime gives the fixed step, so at speed 20 and a 0.02 step
        // the shot moves 0.4 per call.
        float amount = shotSpeed*Time.deltaTime;
        transform.Translate(0, amount, 0);
        travelled += amount;
        // Either test ends the shot: distance from the world origin, or path length travelled,
        // above maxRange.
        if (Vector3.Distance(transform.position, Vector3.zero) > maxRange || travelled > maxRange)
        {
            UnityEngine.Object.Destroy(gameObject);
            return;
        }
    }

    public virtual void setInitSpeed(float speed)
    {
        // The absolute value is added, so a spawner speed of -3 or 3 both raise shotSpeed from 20
        // to 23.
        shotSpeed += Mathf.Abs(speed);
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        Quaternion newRotation;
        newRotation = new Quaternion();
        if (other.gameObject.tag == "enemy")
        {
            if (hit)
                return;
            hit = true;
            if (hitpart)
            {
                // The hit effect takes the shot's yaw turned by 90 degrees, with no pitch or roll.
                newRotation = Quaternion.Euler(0, this.transform.rotation.eulerAngles[1] + 90, 0);
                UnityEngine.Object.Instantiate(hitpart, this.transform.position, newRotation);
            }
            ((scriptEnemy)(other.gameObject.GetComponent(typeof(scriptEnemy)))).Damage(damage, this.transform);
            UnityEngine.Object.Destroy(gameObject);
        }
        if (other.gameObject.tag == "boss")
        {
            if (hit)
                return;
            hit = true;
            if (hitpart)
            {
                newRotation = Quaternion.Euler(0, this.transform.rotation.eulerAngles[1] + 90, 0);
                UnityEngine.Object.Instantiate(hitpart, this.transform.position, newRotation);
            }
            // Components are tried in this order and only the first one found takes damage; the
            // shot is destroyed whether or not any matched.
            if ((bool)other.gameObject.GetComponent(typeof(scriptBoss1)))
            {
                ((scriptBoss1)(other.gameObject.GetComponent(typeof(scriptBoss1)))).Damage(damage, this.transform);
            }
            else if ((bool)other.gameObject.GetComponent(typeof(scriptBoss2)))
            {
                ((scriptBoss2)(other.gameObject.GetComponent(typeof(scriptBoss2)))).Damage(damage, this.transform);
            }
            else if ((bool)other.gameObject.GetComponent(typeof(scriptBoss2Arm)))
            {
                ((scriptBoss2Arm)(other.gameObject.GetComponent(typeof(scriptBoss2Arm)))).Damage(damage, this.transform);
            }
            else if ((bool)other.gameObject.GetComponent(typeof(scriptBoss3)))
            {
                ((scriptBoss3)(other.gameObject.GetComponent(typeof(scriptBoss3)))).Damage(damage, this.transform);
            }
            else if ((bool)other.gameObject.GetComponent(typeof(scriptBoss4Segment)))
            {
                ((scriptBoss4Segment)(other.gameObject.GetComponent(typeof(scriptBoss4Segment)))).Damage(damage, this.transform);
            }
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    public virtual void Main()
    {
    }
}

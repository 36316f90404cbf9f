/*
 * Moves a projectile forward along its own Y axis every physics step and destroys it once it
 * leaves range. On a trigger with an enemy- or boss-tagged collider, it spawns the optional
 * hitpart effect, passes its damage and its own transform to the target's Damage method, and
 * destroys itself. The hit flag and the travelled distance are the only state kept between calls.
 */
using System;
using UnityEngine;

[Serializable]
public class scriptShot3 : MonoBehaviour
{
    public float shotSpeed = 30;

    /// <summary>
    /// Serves as both the distance limit from the world origin and the path-length limit.
    /// </summary>
    public float maxRange = 30;

    public Transform hitpart;

    public float damage = 1;

    bool hit;

    /// <summary>
    /// Sums every step's movement; at the default 30 units per second, the path limit of 30 is
    /// passed just over one second after spawning.
    /// </summary>
    float travelled;

    public virtual void Start()
    {
    }

    public virtual void FixedUpdate()
    {
        float amount = shotSpeed*Time.deltaTime;
        // Translate works in local space by default, so the shot follows whatever heading it was
        // spawned with.
        transform.Translate(0, amount, 0);
        travelled += amount;
        // Both tests use strict greater-than, so a shot exactly at 30 survives that step.
        if (Vector3.Distance(transform.position, Vector3.zero) > maxRange || travelled > maxRange)
        {
            UnityEngine.Object.Destroy(gameObject);
            return;
        }
    }

    public virtual void setInitSpeed(float speed)
    {
        // Abs turns a speed of -4 into +4, giving 34 from the default.
        shotSpeed += Mathf.Abs(speed);
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        Quaternion newRotation;
        newRotation = new Quaternion();
        // This class matches scriptShot1 except for the default speed of 30.
        if (other.gameObject.tag == "enemy")
        {
            // The hit flag keeps overlapping triggers in the same step from applying damage twice.
            if (hit)
                return;
            hit = true;
            if (hitpart)
            {
                // Index 1 is the yaw, so a shot heading 30° spawns its effect at 120°.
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
            // When none of these boss components is present, no damage is applied, but the shot is
            // still destroyed.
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

/*
 * Moves an accelerating player shot along its local x axis each physics step and removes it beyond
 * maxRange from the world origin. On hitting an enemy it spawns the optional hit effect, hides and
 * stops itself, deals damage and lets Die destroy it 0.02 seconds later. On hitting an enemy shot
 * it destroys that shot and counts the block when difficulty is above 0. On hitting a boss it
 * damages the first matching boss component and is destroyed at once.
 */
using System;
using UnityEngine;

[Serializable]
public class scriptShot2 : MonoBehaviour
{
    public float shotSpeed = 5;

    public float shotMaxSpeed = 30;

    public float shotAcc = 20;

    public float maxRange = 50;

    public Transform hitpart;

    public float damage = 1;

    public virtual void Start()
    {
    }

    public virtual void FixedUpdate()
    {
        // Movement uses the speed from before this step's acceleration: with speed 5, shotAcc 20
        // and a 0.02 step the shot moves 0.1 and speed becomes 5.4, capped at shotMaxSpeed.
        float amount = shotSpeed*Time.deltaTime;
        shotSpeed = Mathf.Min(shotMaxSpeed, shotSpeed + shotAcc*Time.deltaTime);
        transform.Translate(amount, 0, 0);
        if (Vector3.Distance(transform.position, Vector3.zero) > maxRange)
        {
            UnityEngine.Object.Destroy(gameObject);
            return;
        }
    }

    /// <summary>
    /// The absolute value is added, so the sign of the given speed makes no difference.
    /// </summary>
    public virtual void setInitSpeed(float speed)
    {
        shotSpeed += Mathf.Abs(speed);
    }

    /// <summary>
    /// For a volley of 3, indexes 0 and 2 lose 0.5 speed and index 1 moves 0.2 along local y; for
    /// 4, indexes 0 and 3 lose speed while 1 and 2 move. Any other piMax, or an index outside the
    /// volley, changes nothing.
    /// </summary>
    public virtual void repositionShot(int piIndex, int piMax)
    {
        if (piMax == 3)
        {
            if (piIndex == 0)
            {
                shotSpeed -= 0.5f;
            }
            if (piIndex == 1)
            {
                transform.Translate(0, 0.2f, 0);
            }
            if (piIndex == 2)
            {
                shotSpeed -= 0.5f;
            }
        }
        if (piMax == 4)
        {
            if (piIndex == 0)
            {
                shotSpeed -= 0.5f;
            }
            if (piIndex == 1)
            {
                transform.Translate(0, 0.2f, 0);
            }
            if (piIndex == 2)
            {
                transform.Translate(0, 0.2f, 0);
            }
            if (piIndex == 3)
            {
                shotSpeed -= 0.5f;
            }
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        Quaternion newRotation;
        newRotation = new Quaternion();
        if (other.gameObject.tag == "enemy")
        {
            if (hitpart)
            {
                newRotation = Quaternion.Euler(0, this.transform.rotation.eulerAngles[1] + 90, 0);
                UnityEngine.Object.Instantiate(hitpart, this.transform.position, newRotation);
            }
            // The shot is shrunk, hidden and stopped rather than destroyed at once, so its
            // transform is still alive when passed to Damage below; Die removes it after 0.02
            // seconds.
            this.transform.localScale = new Vector3(0.25f, 0.3f, 0.3f);
            this.GetComponent<Renderer>().enabled = false;
            shotSpeed = 0;
            Invoke("Die", 0.02f);
            ((scriptEnemy)(other.gameObject.GetComponent(typeof(scriptEnemy)))).Damage(damage, this.transform);
            return;
        }
        if (other.gameObject.tag == "enemyshot")
        {
            if (hitpart)
            {
                newRotation = Quaternion.Euler(0, this.transform.rotation.eulerAngles[1] + 90, 0);
                UnityEngine.Object.Instantiate(hitpart, this.transform.position, newRotation);
            }
            this.transform.localScale = new Vector3(0.25f, 0.3f, 0.3f);
            this.GetComponent<Renderer>().enabled = false;
            shotSpeed = 0;
            Invoke("Die", 0.02f);
            // The stat and achievement check run only when GameManager.difficulty is above 0; the
            // enemy shot is destroyed either way.
            if (GameManager.difficulty > 0)
            {
                StatsManager.getInstance().enemyShots = StatsManager.getInstance().enemyShots + 1;
                AchievementManager.getInstance().checkAchievements("shots");
            }
            UnityEngine.Object.Destroy(other.gameObject);
            return;
        }
        if (other.gameObject.tag == "boss")
        {
            if (hitpart)
            {
                newRotation = Quaternion.Euler(0, this.transform.rotation.eulerAngles[1] + 90, 0);
                UnityEngine.Object.Instantiate(hitpart, this.transform.position, newRotation);
            }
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

    public virtual void Die()
    {
        UnityEngine.Object.Destroy(gameObject);
    }

    public virtual void Main()
    {
    }
}

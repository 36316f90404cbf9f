/*
 * Component for a boss's rock enemy, working through the scriptEnemy on the same object. Each
 * frame it tumbles the rock around an axis fixed at start and regenerates health up to the
 * maximum, both scaled by frame time. Damage it receives sends a fifth to the linked boss, except
 * in boss phases 2 and 4, and is returned unchanged. On death it spawns child rocks at a quarter
 * of its maximum health, registers them with the enemy manager, then destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class scriptBoss3Rock : MonoBehaviour
{
    public GameObject boss;

    public float movementSpeed = 2;
    public float maxSpeed = 10;
    public float minSpeed = 3;
    public float accSpeed = 2;
    public float direction;
    public Vector3 directionV;

    public float rotationSpeed = 100;
    public float rotationDir;

    public float worldRange = 24;

    public int iSplitChildren = 6;
    public Transform childType;

    public int phase;
    public Transform shotType;
    public float animationSpeed = 1;
    public float animationTimer;

    public float childMargin = 15;
    public float childSpeed = 7;
    public float regen = 4;

    // Use this for initialization
    void Start()
    {
        // rotation
        rotationDir = Random.Range(0f, Mathf.PI*2);
        // The int overload of Random.Range excludes the upper bound, so speed is a whole number
        // from 50 to 199 degrees per second.
        rotationSpeed = Random.Range(50, 200);
    }
    
    // Update is called once per frame
    void Update()
    {
        // rotate
        scriptEnemy enemy = (scriptEnemy)GetComponent(typeof(scriptEnemy));

        // A negative time factor is clamped to zero, so the rock can pause but never spin
        // backwards.
        float timeFactor = Mathf.Max(0, enemy.timeFactor);
                
        // The speed is split between X and Z by the angle: rotationDir 0 gives pure X rotation,
        // PI/2 pure Z.
        float rotateX = rotationSpeed * Time.deltaTime * timeFactor * Mathf.Cos(rotationDir);
        float rotateZ = rotationSpeed * Time.deltaTime * timeFactor * Mathf.Sin(rotationDir);
        transform.Rotate(new Vector3(rotateX, 0, rotateZ));

        // regen
        enemy.health = Mathf.Clamp(enemy.health + Time.deltaTime * regen, 0, enemy.healthMax);
    }

    // pass a share of the damage through to the boss
    public float DamageLogic(float pfDamage)
    {
        scriptBoss3 boss = (scriptBoss3)this.boss.GetComponent(typeof(scriptBoss3));
        // For example, 50 damage passes 10 to the boss.
        if ((boss.phase != 2) && (boss.phase != 4))
            boss.Damage(pfDamage * 0.2f, transform);
        return pfDamage;
    }

    // get the base health, create some instances of this at a quarter
    public void DieLogic()
    {
        GameObject thisObject = this.gameObject;
        Transform player = GameManager.getInstance().player;

        // Rock child factory
        for (int i = 0; i < iSplitChildren; i++)
        {
            // Each child gets a random heading around Y.
            Transform amp = (Transform)Instantiate(childType, transform.position, Quaternion.Euler(0, Random.Range(0, 360), 0));
            ((scriptEnemy)amp.GetComponent(typeof(scriptEnemy))).health = ((scriptEnemy)this.GetComponent(typeof(scriptEnemy))).healthMax / 4;
            ((scriptEnemy)amp.GetComponent(typeof(scriptEnemy))).healthMax = ((scriptEnemy)this.GetComponent(typeof(scriptEnemy))).healthMax / 4;
            ((scriptEnemy)amp.GetComponent(typeof(scriptEnemy))).enemyParams.speedMax = childSpeed;
            ((scriptEnemy)amp.GetComponent(typeof(scriptEnemy))).enemyParams.@params[0] = childMargin;
            ((scriptEnemy)amp.GetComponent(typeof(scriptEnemy))).isSpawning = false;
            ((scriptEnemy)amp.GetComponent(typeof(scriptEnemy))).Spawn();

            var temp = amp.position;
            // Children are placed at a fixed height of 4.
            temp.y = (float)4;
            amp.position = temp;

            GameManager.getInstance().enemyManager.Add(amp);
        }

        // Runs after the loop, because the loop reads this object's position and maximum health.
        Destroy(thisObject);

    }
}

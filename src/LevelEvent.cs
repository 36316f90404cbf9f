/*
 * Serializable timed level event, a spawn by default, with trigger and done flags, spawn counts,
 * delay, timer, and an enemy template with parameters.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelEvent
{
    public bool isTriggered;
    public bool isDone;
    public float time;
    public string type = "spawn";
    public int spawnMax;
    public int spawnCount;
    public float spawnDelay = 1.0f;
    public float eventTimer;
    public Transform enemyType;
    public bool announce = true;
    public EnemyParams enemyParams = new EnemyParams();


}

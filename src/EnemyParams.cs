/*
 * Serializable set of per-enemy spawn settings: spawn position, target and radius, spawn type and
 * transition names, health with a range, speed limits and acceleration, direction, untyped extra
 * parameters and an ID.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class EnemyParams
{
    public Vector3 spawnPosition = Vector3.zero;
    public Vector3 spawnPositionTarget = Vector3.zero;
    public float spawnRadius = 20;
    public string spawnType = "spawnX";

    public string transition = "linear";

    public float health = 1;
    public float healthRange;

    public float speedMax = 1.0f;
    public float speedMin = 0.0f;
    public float speedAcc;

    public float direction;

    public Array @params = new Array();
    public int enemyID;
}

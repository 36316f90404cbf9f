/*
 * Serializable level description: an untyped event list, a level type string, world number, speed,
 * rotation and bonus values.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class Level
{
    public Array events = new Array();
    public string type = "kill";
    public int world = 1;
    public float speed = 10.0f;
    public float rotation;
    public int completebonus;
    public int timebonusfrom;
    public int timebonusto;
    public int timebonus;
}

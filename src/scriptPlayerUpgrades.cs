/*
 * Keeps the player's upgrade progress and the stat tables it selects from. The nine level counters
 * and nine cost tables are static, so every caller shares one progress state, while the stat
 * tables are instance fields reached through the lazily created object from getInstance. Reset
 * zeroes the levels, and getFullCategories reports how many of three upgrade groups have every
 * counter at its top level. Each stat table has three rows: primary-shot rows hold eight entries,
 * most secondary-shot and ship rows six, and hyper rows four.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class scriptPlayerUpgrades
{
    /// <summary>
    /// Level counters start at 0 and nothing here clamps them; getFullCategories treats 5 as the
    /// top for the primary-shot and ship-health counters and 3 for the rest.
    /// </summary>
    [NonSerialized]
    public static int shotPrimaryAmountLevel;

    [NonSerialized]
    public static int shotPrimaryDamageLevel;

    [NonSerialized]
    public static int shotPrimarySpeedLevel;

    [NonSerialized]
    public static int shotSecondaryAmountLevel;

    [NonSerialized]
    public static int shotSecondaryDamageLevel;

    [NonSerialized]
    public static int shotSecondarySpeedLevel;

    [NonSerialized]
    public static int shipSpeedLevel;

    [NonSerialized]
    public static int shipHealthLevel;

    [NonSerialized]
    public static int hyperAttackLevel;

    /// <summary>
    /// Each cost table has one more entry than the top level getFullCategories checks for its
    /// counter, and the entry at that top index is 0; this one has six entries and the
    /// primary-amount top is 5.
    /// </summary>
    [NonSerialized]
    public static Array shotPrimaryAmountCost = ((Array)new int[] { 10, 35, 80, 115, 160, 0 });

    [NonSerialized]
    public static Array shotPrimaryDamageCost = ((Array)new int[] { 10, 30, 70, 100, 140, 0 });

    [NonSerialized]
    public static Array shotPrimarySpeedCost = ((Array)new int[] { 10, 25, 50, 75, 100, 0 });

    [NonSerialized]
    public static Array shotSecondaryAmountCost = ((Array)new int[] { 50, 90, 120, 0 });

    [NonSerialized]
    public static Array shotSecondaryDamageCost = ((Array)new int[] { 40, 80, 100, 0 });

    [NonSerialized]
    public static Array shotSecondarySpeedCost = ((Array)new int[] { 30, 60, 90, 0 });

    [NonSerialized]
    public static Array shipSpeedCost = ((Array)new int[] { 20, 50, 80, 0 });

    [NonSerialized]
    public static Array shipHealthCost = ((Array)new int[] { 15, 30, 50, 80, 100, 0 });

    [NonSerialized]
    public static Array hyperAttackCost = ((Array)new int[] { 80, 100, 120, 0 });

    /// <summary>
    /// The outer index picks one of three rows and the inner index an entry within it, so row 0
    /// entry 3 here is 4.
    /// </summary>
    public Array shotPrimaryAmount = new int[][] { new int[] { 1, 2, 3, 4, 5, 6, 7, 8 }, new int[] { 1, 2, 3, 4, 5, 6, 7, 8 }, new int[] { 1, 2, 3, 4, 5, 6, 7, 8 } };

    public Array shotPrimarySpeed = new int[][] { new int[] { 21, 25, 29, 32, 34, 36, 36, 36 }, new int[] { 30, 33, 36, 39, 40, 41, 41, 41 }, new int[] { 19, 22, 25, 27, 29, 30, 30, 30 } };

    public Array shotPrimaryDelay = new float[][] { new float[] { 0.3f, 0.25f, 0.21f, 0.17f, 0.15f, 0.14f, 0.13f, 0.12f }, new float[] { 0.15f, 0.125f, 0.105f, 0.09f, 0.075f, 0.07f, 0.065f, 0.06f }, new float[] { 0.225f, 0.18f, 0.15f, 0.13f, 0.115f, 0.11f, 0.105f, 0.1f } };

    /// <summary>
    /// Rows mix int[] and float[], so the table is built as object[] and any reader must handle
    /// both element types.
    /// </summary>
    public Array shotPrimaryDamage = new object[] { new int[] { 2, 3, 4, 5, 6, 7, 8, 9 }, new float[] { 1.0f, 1.5f, 2f, 2.5f, 3f, 3.5f, 4f, 4.5f }, new float[] { 1.5f, 2.3f, 3.1f, 3.9f, 4.7f, 5.5f, 6.8f, 7.6f } };

    public Array shotPrimaryAngle = new int[][] { new int[] { 5, 10, 15, 20, 25, 30, 35, 40 }, new int[] { 0, 1, 2, 3, 4, 5, 5, 5 }, new int[] { 4, 7, 10, 13, 16, 19, 21, 23 } };

    public Array shotPrimaryWidth = new float[][] { new float[] { 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f }, new float[] { 0.15f, 0.17f, 0.19f, 0.21f, 0.23f, 0.25f, 0.25f, 0.25f }, new float[] { 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f } };

    public Array shotSecondaryAmount = new int[][] { new int[] { 0, 2, 3, 4, 4, 4 }, new int[] { 0, 2, 3, 4, 4, 4 }, new int[] { 0, 2, 3, 4, 4, 4 } };

    public Array shotSecondarySpeed = new int[][] { new int[] { 6, 7, 8, 9, 10, 10 }, new int[] { 14, 15, 16, 17, 18, 19 }, new int[] { 18, 19, 20, 21, 22, 23 } };

    public Array shotSecondaryDelay = new float[][] { new float[] { 1.0f, 0.85f, 0.7f, 0.55f, 0.5f, 0.45f }, new float[] { 0.5f, 0.45f, 0.4f, 0.35f, 0.32f, 0.3f }, new float[] { 0.9f, 0.8f, 0.7f, 0.6f, 0.55f, 0.5f } };

    public Array shotSecondaryDamage = new int[][] { new int[] { 18, 22, 26, 30, 32, 34 }, new int[] { 8, 11, 14, 17, 18, 19 }, new int[] { 23, 28, 33, 38, 41, 44 } };

    /// <summary>
    /// The third row is new int[6], six zeros.
    /// </summary>
    public Array shotSecondaryAngle = new int[][] { new int[] { 0, 0, 2, 6, 6, 6 }, new int[] { 0, 16, 32, 48, 48, 48 }, new int[6] };

    public Array shotSecondaryWidth = new object[] { new float[] { 0, 0.8f, 0.7f, 0.5f, 0.5f, 0.5f }, new float[] { 0.8f, 0.4f, 0.3f, 0.3f, 0.3f }, new int[6] };

    /// <summary>
    /// Rows mix int[] and float[] here as well.
    /// </summary>
    public Array shipMoveSpeed = new object[] { new float[] { 6, 7.5f, 9, 10.5f, 12, 13 }, new int[] { 7, 9, 11, 13, 15, 16 }, new float[] { 5, 6.2f, 7.4f, 8.6f, 9.8f, 11f } };

    public Array shipRotSpeed = new float[][] { new float[] { 0.22f, 0.23f, 0.24f, 0.25f, 0.26f, 0.27f }, new float[] { 0.4f, 0.42f, 0.44f, 0.46f, 0.48f, 0.5f }, new float[] { 0.13f, 0.14f, 0.15f, 0.16f, 0.17f, 0.18f } };

    public Array shipPickupRadius = new float[][] { new float[] { 2f, 2.5f, 3f, 3.5f, 3.8f, 4f }, new float[] { 2f, 2.5f, 3f, 3.5f, 3.8f, 4f }, new float[] { 2f, 2.5f, 3f, 3.5f, 3.8f, 4f } };

    public Array shipMaxHealth = new int[][] { new int[] { 8, 11, 14, 17, 20, 23 }, new int[] { 7, 9, 11, 13, 15, 17 }, new int[] { 10, 14, 18, 22, 24, 28 } };

    public Array shipMaxShield = new int[][] { new int[] { 5, 6, 7, 8, 9, 10 }, new int[] { 4, 5, 6, 7, 8, 9 }, new int[] { 6, 7, 8, 9, 10, 11 } };

    public Array hyperAttackCharge = new float[][] { new float[] { 0, 1.2f, 1.4f, 1.6f }, new float[] { 0f, 1.2f, 1.4f, 1.6f }, new float[] { 0, 1.2f, 1.4f, 1.6f } };

    public Array hyperAttackAmount = new object[] { new int[] { 0, 40, 50, 60 }, new float[] { 0, 3f, 4f, 5f }, new int[] { 0, 8, 10, 12 } };

    public Array hyperAttackDamage = new int[][] { new int[] { 0, 40, 80, 120 }, new int[] { 0, 125, 175, 250 }, new int[] { 0, 150, 300, 500 } };

    public Array hyperDefenseUsage = new int[][] { new int[] { 0, 18, 17, 16 }, new int[] { 0, 18, 16, 14 }, new int[] { 0, 16, 15, 14 } };

    public Array hyperDefenseValue = new float[][] { new float[] { 0, 2.5f, 3f, 3.5f }, new float[] { 0, 4f, 5.5f, 7f }, new float[] { 0, 1.25f, 2f, 2.75f } };

    /// <summary>
    /// Starts null and is filled on the first getInstance call.
    /// </summary>
    [NonSerialized]
    public static scriptPlayerUpgrades instance;

    public static scriptPlayerUpgrades getInstance()
    {
        // The first call builds the object with the field initialisers above and later calls
        // return the same one; Reset leaves it alone.
        if (instance == null)
            instance = new scriptPlayerUpgrades();
        return instance;
    }

    /// <summary>
    /// Only the nine level counters go back to 0; cost and stat tables are untouched.
    /// </summary>
    public static void Reset()
    {
        shotPrimaryAmountLevel = 0;
        shotPrimaryDamageLevel = 0;
        shotPrimarySpeedLevel = 0;
        shotSecondaryAmountLevel = 0;
        shotSecondaryDamageLevel = 0;
        shotSecondarySpeedLevel = 0;
        shipSpeedLevel = 0;
        shipHealthLevel = 0;
        hyperAttackLevel = 0;
    }

    public static int getFullCategories()
    {
        // Counts from 0 to 3: primary counters all at 5, secondary counters all at 3, and ship
        // speed 3 with ship health 5 and hyper attack 3. With primary 5,5,5 and secondary 3,3,2
        // the result is 1. Equality is tested, so a counter past its top does not count.
        int count = 0;
        if (shotPrimaryAmountLevel == 5 && shotPrimaryDamageLevel == 5 && shotPrimarySpeedLevel == 5)
            count++;
        if (shotSecondaryAmountLevel == 3 && shotSecondaryDamageLevel == 3 && shotSecondarySpeedLevel == 3)
            count++;
        if (shipSpeedLevel == 3 && shipHealthLevel == 5 && hyperAttackLevel == 3)
            count++;
        return count;
    }
}

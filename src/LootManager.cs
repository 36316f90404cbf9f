/*
 * Decides which pickup, if any, drops where an enemy dies. Each of six pickup slots has a weight
 * per enemy type, scaled by a multiplier that Update recomputes every frame from difficulty, a
 * per-slot cooldown timer and level gates. SpawnLoot rolls a number from 0 to 100 against the
 * running sum of the scaled weights and instantiates the matching entry of the game manager's
 * pickupType array. Reset, run from Start, allocates the arrays that Update and SpawnLoot use.
 */
using Boo.Lang;
using UnityEngine;
using System;
using UnityScript.Lang;


[System.Serializable]
public class LootManager : MonoBehaviour
{
     /// <summary>
     /// Seconds left before each slot can drop again; index i in all three arrays refers to
     /// pickupType[i].
     /// </summary>
     public float[] lootTimers;
     public float[] lootMultipliers;
     public float[] lootCooldowns;

     public virtual void Start() {
       Reset();
     }
  
      public virtual void Reset(){
       lootTimers = new float[6];
       lootMultipliers = new float[] {1.0f,1.0f,1.0f,1.0f,1.0f,1.0f};
       // Slot 0 has no cooldown, so it can drop on consecutive kills.
       lootCooldowns = new float[] {0f,1f,5f,15f,15f,15f};
      } 
     
  
     public virtual void Update () {
          
          int i = 0;
          float diffMult = 1.0f;
          // Difficulty 0 raises every drop chance by half, 1 by a tenth, and 3 lowers them to 95%,
          // while 2 leaves them at 1.
          if(GameManager.difficulty == 0) diffMult = 1.5f;
          else if(GameManager.difficulty == 1) diffMult = 1.10f;
          else if(GameManager.difficulty == 3) diffMult = 0.95f;
          
          for (i=0; i < lootTimers.Length; i++) {
              if(lootTimers[i] <= 0){
                lootMultipliers[i] = diffMult; //loot only drops this lootMultiplier% of the time
              }else{
                lootTimers[i] -= Time.deltaTime;
                // A slot on cooldown has multiplier 0, so its weight adds nothing to the
                // cumulative totals.
                lootMultipliers[i] = 0;
                
              }
          }
          
          if(GameManager.currentLevel < 4) lootMultipliers[5] = 0; //no shotfx until level 4
          
          if(GameManager.currentLevel < 10 || scriptPlayerUpgrades.hyperAttackLevel < 1) lootMultipliers[4] = 0; //no hyperfx until lvl11 or hyper upgrade.
          
          // The doubling runs after the cooldown check, so slot 0 stays at 0 while cooling down.
          if(GameManager.currentLevel == 0) lootMultipliers[0] = lootMultipliers[0] * 2; //dbl health chance on level 1
     }
     
     public virtual void SpawnLoot(int enemyType, Vector3 position){
         Transform pickup = null;
         // Random.Range with float arguments includes both ends, so v lies in [0, 100].
         float v =  UnityEngine.Random.Range(0.0f, 100.0f);
         float[] lootArray;
         float[] lootArrayCumulative = new float[6];
         int i = 0;

         switch(enemyType){
            case 0: //X
              lootArray  = new float[] { 11, 10, 5, 4, 0, 1};
            break;
            case 1: //Y
              lootArray  = new float[] { 20, 10, 5, 5, 0, 1.5f};
             break;
            case 2: //Bubble
              lootArray  = new float[] { 20, 10, 5, 5, 0, 1.5f};
             break;
            case 3: //Pinwheel
              lootArray  = new float[] { 20, 10, 5, 5, 0, 1.5f};
             break;
            case 4: //Zigzag
              lootArray  = new float[] { 20, 10, 5, 5, 0, 2.5f};
             break;
            case 5: //Laser
              lootArray  = new float[] { 25, 10, 5, 5, 1, 1};
             break;
            case 6: //Chaser
              lootArray  = new float[] { 35, 10, 10, 5, 1, 1.5f};
            break; 
            case 7: //Virus
              lootArray  = new float[] { 25, 10, 5, 5, 1, 1.5f};
             break;
            case 8: //Century
              lootArray  = new float[] { 25, 10, 5, 5, 1, 1.5f};
             break;
            case 9: //Cycloid
              lootArray  = new float[] { 25, 15, 5, 10, 2, 1.5f};
             break;
            case 10: //Mere
              lootArray  = new float[] { 25, 10, 5, 5, 1, 1};
             break;
            case 11: //Slice
              lootArray  = new float[] { 30, 10, 5, 5, 1, 1.5f};
             break;
            case 12: //Shuriken
              lootArray  = new float[] { 35, 10, 5, 5, 1, 1.5f};
             break;
            case 13: //Serpentine
              lootArray  = new float[] { 30, 10, 5, 5, 1, 2.5f};
             break;
            case 14: //C Shot
              lootArray  = new float[] { 12, 10, 5, 4, 1, 1};
             break;
            case 15: //Snake
              lootArray  = new float[] { 60, 10, 5, 5, 1, 1};
             break;
            case 16: //Dominator
              lootArray  = new float[] { 60, 10, 5, 5, 1, 1.5f};
             break;
            case 17: //Platycurtic
              lootArray  = new float[] { 60, 10, 5, 5, 2, 1.5f};
             break;
            case 18: //Sturdy
              lootArray  = new float[] { 60, 15, 5, 5, 1, 2.5f};
             break;
            case 19: //Driller
              lootArray  = new float[] { 20, 10, 5, 3, 1, 1};
             break;
 
            case 24: //Sentry
              lootArray  = new float[] { 20, 10, 5, 5, 1, 1};
             break;
            case 25: //Boss 
              lootArray  = new float[] { 0, 0, 10, 10, 1, 1};
             break;
            case 26: //Boss 2
              lootArray  = new float[] { 0, 0, 10, 10, 1, 1};
             break;
            case 28: //Worm
              lootArray  = new float[] { 0, 0, 7, 7, 0.5f, 0.5f};
             break;
            // Enemy types with no case of their own, such as 20 to 23 and 27, use this table.
            default:
              lootArray  = new float[] { 20, 10, 5, 5, 1, 1};
             break;
         }

         //cumulatify
         lootArrayCumulative[0] =  lootArray[0] * lootMultipliers[0];
         // Each entry holds the running total of scaled weights: for type 0 with all multipliers 1
         // the totals are 11, 21, 26, 30, 30, 31, so a roll of 25 picks slot 2 and a roll above 31
         // drops nothing.
         for (i = 1; i < lootArray.Length; i++){
              lootArrayCumulative[i] = (lootArrayCumulative[i-1]+ (lootArray[i]*lootMultipliers[i]));
         }
         
         for (i = 0; i < lootArrayCumulative.Length; i++){
              // The first total at or above v wins, so a zero-weight slot is passed over unless v
              // equals its total exactly, as when v is 0 and slot 0 has weight 0.
              if(v <= lootArrayCumulative[i]) {
                    pickup = GameManager.getInstance().pickupType[i];
                    // The drop starts this slot's cooldown, which Update counts down while holding
                    // the slot's multiplier at 0.
                    lootTimers[i] = lootCooldowns[i];
                    break;
              }
         }
         // pickup stays null when the roll is above the final total, and Unity's object truth test
         // then skips the spawn.
         if(pickup) Instantiate(pickup, position, Quaternion.identity);
     }

}

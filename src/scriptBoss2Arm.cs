/*
 * Damage forwards each hit to the boss, then lowers this arm's own health and swaps its renderer
 * to a hit material that Update restores a few frames later. When health reaches zero, Die spawns
 * an explosion at the boss bone chosen by id and triggers the death animation.
 */
using UnityEngine;
using System;

[System.Serializable]
public class scriptBoss2Arm : MonoBehaviour {
	public float health = 800;
	public float maxHealth = 800;
	public float scorevalue = 1000;
	public Transform explosion;
	public Transform textType;
	public Material mainMat;
	public int hitShown;
	public int hitShownTimer;
	public int id;
	public GameObject boss;
	public GameObject arm;
	public void Start () {
		// Caches the normal material so Update can tell when a hit material has replaced it.
		mainMat = arm.GetComponent<Renderer>().sharedMaterial;
		health = 1000;
	}

	public void Update () {
		// After a hit, hitShown counts 0→1→2 over two frames, and the third frame restores the
		// cached material.
		if (mainMat != arm.GetComponent<Renderer>().sharedMaterial) {
			if (hitShown < 2) {
				hitShown++;
			} else {
				arm.GetComponent<Renderer>().material = mainMat;
			}
		}
	}

	public void Damage (float pfDamage, Transform shot) {
		scriptBoss2 bossScript = (scriptBoss2)boss.GetComponent(typeof(scriptBoss2));
		// In boss phases 2 and 4, hits reach neither the boss nor this arm.
		if (bossScript.phase == 2 || bossScript.phase == 4) return;
		bossScript.Damage(pfDamage, shot);
		// Once the arm is destroyed, hits still damage the boss but no longer flash the arm.
		if (health <= 0) return;
		Material mat = null;
		health -= pfDamage;
		hitShown = 0;
		hitShownTimer = 0;
		mat = Resources.Load("hitMaterial") as Material;
		arm.GetComponent<Renderer>().material = mat;
		// Damage always passes false, so destroying the arm this way awards no score.
		if (health <= 0) Die(false);
	}

	public void Die (bool withScore) {
		Vector3 explosionPosition;
		if (explosion) {
			explosionPosition = ((scriptBoss2)boss.GetComponent(typeof(scriptBoss2))).bones[id].transform.position + new Vector3(0, 0, 0);
			Instantiate(explosion, explosionPosition, transform.rotation);
		}
		
		if (withScore) {
			Transform clone = null;
			
			if (textType) {
				clone = (Transform)Instantiate(textType, transform.position, Quaternion.Euler(90, 0, 0));
				scriptTextScore scoreText = (scriptTextScore)clone.GetComponent(typeof(scriptTextScore));
				scoreText.setValue(scorevalue * GameManager.multiplier);
			}
			
			GameManager.getInstance().addScore((int)(scorevalue * GameManager.multiplier), false);
		}
		((Animator)transform.parent.parent.GetComponent(typeof(Animator))).SetTrigger("Die");
	}
}

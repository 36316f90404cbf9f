/*
 * Shows the saved player statistics on screen and returns to the main menu when button A is
 * pressed.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class scriptStatistics : MonoBehaviour {
	public Transform textEnemies;
	public Transform textHighestScore;
	public Transform textMultiplier;
	public Transform textCrystals;
	public Transform textMostCrystals;
	public Transform textNumberDeaths;

	/// <summary>
	/// The texts are filled once, at Start, from the current StatsManager instance, so values that
	/// change later while this screen is open are not shown.
	/// </summary>
	public virtual void Start() {
		((TextMesh) this.textEnemies.GetComponent(typeof(TextMesh))).text = StatsManager.getInstance().enemiesKilled.ToString();
		((TextMesh) this.textHighestScore.GetComponent(typeof(TextMesh))).text = StatsManager.getInstance().highestScore.ToString();
		((TextMesh) this.textCrystals.GetComponent(typeof(TextMesh))).text = StatsManager.getInstance().crystalsCollected.ToString();
		((TextMesh) this.textMostCrystals.GetComponent(typeof(TextMesh))).text = StatsManager.getInstance().highestCrystals.ToString();
		((TextMesh) this.textMultiplier.GetComponent(typeof(TextMesh))).text = StatsManager.getInstance().highestMultiplier.ToString();
		((TextMesh) this.textNumberDeaths.GetComponent(typeof(TextMesh))).text = StatsManager.getInstance().numberOfDeaths.ToString();
		return;
	}

	public virtual void Update() {
		var inputManager = LorraraInputManager.getInstance();
		// The button is polled every frame, and the first frame it reports true starts loading the
		// main menu.
		var button = inputManager.GetButtonA();
		if (button) {
			Application.LoadLevel("sceneMainMenu");
		}
		return;
	}

	public virtual void saveChanges() {
		return;
	}

	public virtual void Main() {}
}

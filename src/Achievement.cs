using UnityEngine;
using System;


/// <summary>
/// Plain data record filled from one achievement XML node. All strings start empty, so none is null
/// before loading.
/// </summary>
[System.Serializable]
/// A single achievement.
public class Achievement {
	/// The title.
	public string tTitle;
	
	/// The description.
	public string tDesc;
	
	/// The icon.
	public string tIcon;
	
	/// The type of an achievement. Valid values are "world", "multiplier", "killStreak",
	///"enemiesKilled", "totalscore", "difficulty", "shots", "hypercharge", "gold", "scorepickup", "upgrade", "time" 
	public string tType;
	
	/// The value of the achievement.
	public float fValue;
	
	/// If the achievement is earned.
	public bool bEarned;

	/// The id.
	public string  tId;

	//Contsructor
	public Achievement() {
		tTitle = String.Empty;
		tDesc = String.Empty;
		tIcon = String.Empty;
		tType = String.Empty;
		tId = String.Empty;
	}
}

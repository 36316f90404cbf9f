using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Holds every achievement defined in the bundled list and its earned flag. getInstance creates one
/// shared instance lazily.
/// </summary>
[System.Serializable]
/// Handles the achievements etc. are gathered.
public class AchievementManager {
	/// Instance of this class.
	[System.NonSerialized]
	public static AchievementManager instance;
	/// List of all defined achievements. 
	public UnityScript.Lang.Array achievementList;

	/// Constructor which only sets up the achievement list.
	public AchievementManager () {
		achievementList = new UnityScript.Lang.Array ();
	}

	/// A static reference for this class.
	/// @return An achievement manager.
	public static AchievementManager getInstance () {
		// The instance is created on the first call, and later calls return that same object.
		if (AchievementManager.instance == null)
			AchievementManager.instance = new AchievementManager ();
		return AchievementManager.instance;
	}

	/// Load the achievement data from an xml file.
	public virtual void loadData () {
		
		string tURL = "achievements";
		// Loads the text asset named "achievements" from a Resources folder. If it is absent the
		// result is null and reading its text throws.
		TextAsset tData = (TextAsset)Resources.Load (tURL, typeof(TextAsset));

		// Data is stored as an XML file, so we read those into an XML structure.
		XmlDocument tXmlDoc = new XmlDocument ();
		tXmlDoc.LoadXml (tData.text);
		
		// Get all of the achievements.
		XmlNodeList tNodes = tXmlDoc.GetElementsByTagName ("achievement");
		Achievement tAchievement = null;
		 
		// Loop through all of the child nodes and gather the data
		// eg: maxLevel and ship defintions.   
		foreach(XmlNode tNode in tNodes )
		{
			// The achievement is pushed before its fields are filled, so an exception on a
			// malformed node leaves a partly filled entry in the list.
			tAchievement = new Achievement();
			achievementList.Push(tAchievement);

			tAchievement.tType = tNode.Attributes.GetNamedItem("type").Value;
			// Child elements are read by position: icon first, then title, then description.
			// Reordering them in the XML swaps these fields.
			tAchievement.tIcon = tNode.ChildNodes[0].InnerText;
			tAchievement.fValue = float.Parse(tNode.Attributes.GetNamedItem("value").Value, System.Globalization.CultureInfo.InvariantCulture);
			tAchievement.tTitle = tNode.ChildNodes[1].InnerText;
			tAchievement.tDesc = tNode.ChildNodes[2].InnerText;
			tAchievement.tId =  tNode.Attributes.GetNamedItem("id").Value;
		}

		// Earned flags are restored from saved stats right after loading. Calling loadData twice
		// appends duplicate entries and marks both copies.
		checkEarned ();
	}
	/// Sets the earned status for all achievements that are earned.
	public virtual void checkEarned () {
		// The stats string is a comma-separated list of ids; for example "a1,a3" marks a1 and a3
		// earned.
		string tAchievements = StatsManager.getInstance ().achievements;
		UnityScript.Lang.Array tEarned = (UnityScript.Lang.Array)tAchievements.Split (',');
		for(int i=0; i<tEarned.length; i++) {
			foreach(Achievement tAchievement in achievementList) {
				// Compare the defined archievements with the one from the list.
				// If they match, set the earned status for that achievement to true.
				if(object.Equals(tEarned[i], tAchievement.tId)) {
					tAchievement.bEarned = true;
					// Stops at the first achievement with that id, so a later entry with the same
					// id stays unearned here.
					break;
				}
			}
		}
	}
	/// Check if any achievements should be set to earned status.
	/// @param ptType The type of achievement one wants to check.
	public virtual void checkAchievements (string ptType) {
		// Nothing is awarded while difficulty is 0.
		if (GameManager.difficulty == 0) return;
		foreach(Achievement tAchievement in achievementList) {
			if (tAchievement.bEarned) continue;
			// An empty type checks every achievement; otherwise only achievements of that type are
			// checked.
			if (ptType != string.Empty && tAchievement.tType != ptType) continue;

			string tType = tAchievement.tType;
		
			if (tType == "killStreak") {
				if(GameManager.getInstance().killStreak >= tAchievement.fValue) {	
					tAchievement.bEarned = true;
				}
			}
			else if (tType == "enemiesKilled") {
				if(StatsManager.getInstance().enemiesKilled >= tAchievement.fValue) {	
					tAchievement.bEarned = true;
				}
			}
			else if (tType == "multiplier") {
				if(StatsManager.getInstance().highestMultiplier >= tAchievement.fValue) {	
					tAchievement.bEarned = true;
				}
			}
			else if (tType == "totalscore") {
				if(GameManager.score >= tAchievement.fValue) {	
					tAchievement.bEarned = true;
				}
			}
			else if (tType == "world") {
				// This is an exact float comparison with the level number, so the XML value must
				// be a whole level number.
				if (GameManager.currentLevel == tAchievement.fValue && GameManager.getInstance().state == "complete"){
					tAchievement.bEarned = true;
				}
			}
			else if (tType == "difficulty") {
				// Level 39 is the level that both this check and the time check require.
				if (GameManager.currentLevel == 39 && GameManager.difficulty == tAchievement.fValue){
					tAchievement.bEarned = true;
				}
			}
			else if (tType == "shots") {
				if (StatsManager.getInstance().enemyShots >= tAchievement.fValue){
					tAchievement.bEarned = true;
				}
			}
			else if (tType == "hypercharge") {
				if (StatsManager.getInstance().hyperKills >= tAchievement.fValue){
					tAchievement.bEarned = true;
				}
			}
			else if (tType == "gold") {
				if (StatsManager.getInstance().crystalsCollected >= tAchievement.fValue){
					tAchievement.bEarned = true;
				}
			}
			else if (tType == "scorepickup") {
				if (StatsManager.getInstance().scorePickups >= tAchievement.fValue){
					tAchievement.bEarned = true;
				}
			}
			else if (tType == "upgrade") {
				if (scriptPlayerUpgrades.getFullCategories () >= tAchievement.fValue){
					tAchievement.bEarned = true;
				}
			}
			else if (tType == "time") {
				// For time the value is an upper bound: a best time at or below it earns the
				// achievement.
				if (GameManager.currentLevel == 39 && GameManager.getInstance().state == "complete" && StatsManager.getInstance().bestGameTime <= tAchievement.fValue){
					tAchievement.bEarned = true;
                }
			}
			// Only reached for achievements that were unearned at the start of this pass, so each
			// one is logged and shown once when earned.
			if(tAchievement.bEarned) {
				GameManager.getInstance().LogState("achievement " + tAchievement.tId);
				// Throws if no object carries the MainCamera tag.
				if(GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(scriptCamera))) {
					((scriptCamera)GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(scriptCamera))).showAchievement(tAchievement);
				}
			}
		}
	}

	/// Returns a string of earned achievements.
	/// @return string the achievements that were earned.
	public virtual string getAchieved () {
		UnityScript.Lang.Array tIds = new UnityScript.Lang.Array();
		foreach(Achievement tAchievement in achievementList) {
			if(tAchievement.bEarned) {
				tIds.Push(tAchievement.tId);
			}
		}
		// Returns the earned ids in list order, in the form checkEarned reads back.
		return tIds.toString();
	}

	/// Sets all achievements to unearned.
	public virtual void resetAchievements () {
		// Only clears the flags in memory; saved stats are not touched here.
		foreach(Achievement tAchievement in achievementList) {
			tAchievement.bEarned = false;
		}
	}
	
	/// Opens a url.
	public virtual System.Collections.IEnumerator LogState (string ptState) {
		Debug.Log("ach 1");		
		// Nothing is sent when statistics are turned off in the options.
		if (OptionManager.getInstance().iStatistics == 0) yield break;
		Debug.Log("ach 2");				
		string tURL = "http://www.stats-server.example/blackhole/log.php";
		string tKey = "YOUR_LOG_KEY";
		int tVersion = StatsManager.getInstance ().version;
		string tUUID = StatsManager.getInstance().playerUUID;
		
		// Create a form object for sending the log data to the server
	        WWWForm tForm = new WWWForm();
	        tForm.AddField("uuid", GameManager.uuid);
	        tForm.AddField("mode", GameManager.difficulty);
	        tForm.AddField("version", tVersion);
	        tForm.AddField("key", tKey);
	        tForm.AddField("value", ptState);
	        tForm.AddField("ship", GameManager.shipType);
	        tForm.AddField("level", GameManager.currentLevel);
			Debug.Log("ach 3");
	        // Create a download object
	        WWW tWWW = new WWW(tURL, tForm);
	 
	        // Wait until the download is done
	        yield return tWWW;
	        // A failed request is only logged and is not retried.
	        if(!string.IsNullOrEmpty(tWWW.error))
	            Debug.Log(tWWW.error);
	        Debug.Log(tWWW.text);		
			Debug.Log("ach 4");
}}

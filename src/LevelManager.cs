/*
 * Loads a difficulty-specific set of levels from an XML text resource and runs the current one as
 * a timeline of spawn and boss events. Reset rebuilds the level list through InitLevels, and
 * LoadLevel picks a level and rewinds its events. Each frame, Update advances a level clock and
 * moves events whose time has passed into activeEvents. It then spawns enemies through the game
 * manager's enemy manager until each event's count runs out, and reports completion once every
 * event is done and no enemies remain. Banners and world display go through the scriptCamera
 * component on the first object tagged MainCamera.
 */
using Boo.Lang;
using UnityEngine;
using System;
using System.Xml;
using System.Globalization;
using UnityScript.Lang;


[System.Serializable]
public class LevelManager : MonoBehaviour
{
 	/// <summary>
 	/// Seconds since the current level started; LoadLevel and Reset set it to zero.
 	/// </summary>
 	public float levelTimer;
	public UnityScript.Lang.Array levelList = new UnityScript.Lang.Array();
	/// <summary>
	/// Events of the current level that have triggered and still have spawns left; LoadLevel
	/// replaces it with an empty list.
	/// </summary>
	public UnityScript.Lang.Array activeEvents = new UnityScript.Lang.Array();
	public int iCurrentLevel;
	public bool bLevelEndReached;
	/// <summary>
	/// Once set, Update returns immediately, so level logic stops after LevelComplete has been
	/// called.
	/// </summary>
	public bool bLevelDone;

	public virtual void  Start (){

	}

	//load all levels from xml 
	//levels count from 0
	public virtual void  InitLevels (){
		// Difficulty picks which resource is read, and each of the values 0 to 3 maps to its own
		// resource name.
		int difficulty = GameManager.difficulty;
		
		string leveltext = "";
		if ( difficulty == 0)  leveltext = "levels_casual_live";
		if ( difficulty == 1)  leveltext = "levels_easy_live";
		if ( difficulty == 2)  leveltext = "levels_medium_live";
		if ( difficulty == 3)  leveltext = "levels_hard_live";

		
		TextAsset file = (TextAsset)Resources.Load(leveltext, typeof(TextAsset));

		XmlDocument xmlDoc = new XmlDocument();
		// With no resolver the parser does not fetch external DTDs or entities referenced by the
		// text.
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(file.text);
		// Matches "level" elements at any depth in document order, so a level's position in the
		// file is its index in levelList.
		XmlNodeList rootNodes = xmlDoc.GetElementsByTagName("level");
		
		Level level = null;
		LevelEvent levelEvent = null;
		
		//read level from xml
		foreach(XmlNode node in rootNodes) 
		{
			level = new Level();
			// Levels are appended, so calling this without first clearing levelList, as Reset
			// does, adds a second copy after the first.
			levelList.Push(level);
			
			level.type = node.Attributes.GetNamedItem("type").Value;
			level.world = int.Parse(node.Attributes.GetNamedItem("world").Value);
			// InvariantCulture makes "1.5" parse the same whatever the device locale, and every
			// float attribute below uses it for that reason.
			level.speed = float.Parse(node.Attributes.GetNamedItem("speed").Value, CultureInfo.InvariantCulture);
			// A fresh random rotation in degrees is drawn each time the levels load and is passed
			// to every enemy spawned in this level.
			level.rotation = UnityEngine.Random.Range(0,360.0f);

			// The bonus attributes go together: when "complete" is present, "timebonusto" and
			// "timebonus" must be too, or int.Parse is handed a missing attribute.
			if (node.Attributes.GetNamedItem("complete") != null)
			{
				level.completebonus = int.Parse(node.Attributes.GetNamedItem("complete").Value);
				level.timebonusfrom = 0;
				level.timebonusto = int.Parse(node.Attributes.GetNamedItem("timebonusto").Value);
				level.timebonus = int.Parse(node.Attributes.GetNamedItem("timebonus").Value);  
			} 
			
			// Every child element of a level is read as one event; its first child holds the spawn
			// attributes and its second child the optional extra params.
			foreach(XmlNode node2 in node.ChildNodes) 
			{
				levelEvent = new LevelEvent();
				level.events.Push(levelEvent);
				
				levelEvent.type = node2.Attributes.GetNamedItem("type").Value;
				levelEvent.time = float.Parse(node2.Attributes.GetNamedItem("time").Value, CultureInfo.InvariantCulture);
				levelEvent.spawnMax = int.Parse(node2.Attributes.GetNamedItem("spawnCount").Value);
				levelEvent.spawnDelay = float.Parse(node2.Attributes.GetNamedItem("spawnDelay").Value, CultureInfo.InvariantCulture);
				// The value is compared as a float, so "1" and "1.0" both turn the warning on and
				// any other number turns it off.
				if (float.Parse(node2.Attributes.GetNamedItem("announce").Value, CultureInfo.InvariantCulture) == 1) levelEvent.announce = true;
				else levelEvent.announce = false;
				// The attribute is an index into the enemy manager's enemyTypes table and must lie
				// within its range; the same index is stored as enemyID below.
				levelEvent.enemyType = GameManager.getInstance().enemyManager.enemyTypes[int.Parse(node2.Attributes.GetNamedItem("enemyType").Value)];
	             
				// Two spawn layouts exist: spawnX/Y/Z give a point and an optional target point,
				// while spawnA/B fill only the x component of position and target and are tagged
				// "spawnR".
				if (node2.FirstChild.Attributes.GetNamedItem("spawnX") != null) { 
					//spawn x,y
					levelEvent.enemyParams.spawnType = "spawnX";
					levelEvent.enemyParams.spawnPosition = new Vector3(float.Parse(node2.FirstChild.Attributes.GetNamedItem("spawnX").Value, CultureInfo.InvariantCulture), float.Parse(node2.FirstChild.Attributes.GetNamedItem("spawnY").Value, CultureInfo.InvariantCulture), float.Parse(node2.FirstChild.Attributes.GetNamedItem("spawnZ").Value, CultureInfo.InvariantCulture));
					if (node2.FirstChild.Attributes.GetNamedItem("spawnTX") != null) { 
						//target x,y
						levelEvent.enemyParams.spawnPositionTarget = new Vector3(float.Parse(node2.FirstChild.Attributes.GetNamedItem("spawnTX").Value, CultureInfo.InvariantCulture), float.Parse(node2.FirstChild.Attributes.GetNamedItem("spawnTY").Value, CultureInfo.InvariantCulture), float.Parse(node2.FirstChild.Attributes.GetNamedItem("spawnTZ").Value, CultureInfo.InvariantCulture));
					} else {
						// Without explicit target coordinates the target is the spawn point
						// itself.
						levelEvent.enemyParams.spawnPositionTarget = levelEvent.enemyParams.spawnPosition;
					}

				} else if (node2.FirstChild.Attributes.GetNamedItem("spawnA") != null) { 

					levelEvent.enemyParams.spawnType = "spawnR";
					levelEvent.enemyParams.spawnPosition = new Vector3(float.Parse(node2.FirstChild.Attributes.GetNamedItem("spawnA").Value, CultureInfo.InvariantCulture), 0, 0);
					if (node2.FirstChild.Attributes.GetNamedItem("spawnB") != null) { 
						levelEvent.enemyParams.spawnPositionTarget = new Vector3(float.Parse(node2.FirstChild.Attributes.GetNamedItem("spawnB").Value, CultureInfo.InvariantCulture), 0, 0);

					} 

				} 

				if (node2.FirstChild.Attributes.GetNamedItem("transition") != null) { 
					levelEvent.enemyParams.transition = node2.FirstChild.Attributes.GetNamedItem("transition").Value;
				
				} 

	            levelEvent.enemyParams.enemyID = int.Parse(node2.Attributes.GetNamedItem("enemyType").Value);
				levelEvent.enemyParams.spawnRadius = float.Parse(node2.FirstChild.Attributes.GetNamedItem("spawnRadius").Value, CultureInfo.InvariantCulture);
				levelEvent.enemyParams.health = float.Parse(node2.FirstChild.Attributes.GetNamedItem("health").Value, CultureInfo.InvariantCulture);
				levelEvent.enemyParams.healthRange = float.Parse(node2.FirstChild.Attributes.GetNamedItem("healthRange").Value, CultureInfo.InvariantCulture);
				levelEvent.enemyParams.speedMax = float.Parse(node2.FirstChild.Attributes.GetNamedItem("speedmax").Value, CultureInfo.InvariantCulture);
				levelEvent.enemyParams.speedMin = float.Parse(node2.FirstChild.Attributes.GetNamedItem("speedmin").Value, CultureInfo.InvariantCulture);
				levelEvent.enemyParams.speedAcc = float.Parse(node2.FirstChild.Attributes.GetNamedItem("speedacc").Value, CultureInfo.InvariantCulture);
	            
	            // Params are pushed in order of presence, so if only param2 exists it lands at
	            // index 0 of the list.
	            if (node2.ChildNodes[1].Attributes.GetNamedItem("param1") != null) {
					levelEvent.enemyParams.@params.Push(float.Parse(node2.ChildNodes[1].Attributes.GetNamedItem("param1").Value, CultureInfo.InvariantCulture));
				} 
				if (node2.ChildNodes[1].Attributes.GetNamedItem("param2") != null) {
					levelEvent.enemyParams.@params.Push(float.Parse(node2.ChildNodes[1].Attributes.GetNamedItem("param2").Value, CultureInfo.InvariantCulture));
				} 
				
				if (node2.ChildNodes[1].Attributes.GetNamedItem("param3") != null) {
					levelEvent.enemyParams.@params.Push(float.Parse(node2.ChildNodes[1].Attributes.GetNamedItem("param3").Value, CultureInfo.InvariantCulture));
				} 
			}
		}
	}

	/// <summary>
	/// Reloading from XML also draws a new random rotation for every level.
	/// </summary>
	public virtual void  Reset (){
		iCurrentLevel = 0;
		levelTimer = 0;  
		bLevelEndReached = false;
		levelList = new UnityScript.Lang.Array();
		InitLevels ();
	}


	//called when a new level starts
	public virtual void  LoadLevel ( int piIndex ){
			
	 		// The index is capped at the last level: with 12 levels, a request for 15 loads index
	 		// 11.
	 		this.iCurrentLevel = Mathf.Min(piIndex, levelList.length-1);
			levelTimer = 0;
			activeEvents = new UnityScript.Lang.Array();
			Level level = (Level)levelList[this.iCurrentLevel];
			LevelEvent levelEvent;
			
			//scan all levelEvents for current level and reset the state so we can restart
			for(int i=0; i<level.events.length; i++) 
			{
				levelEvent = (LevelEvent)level.events[i];
		        // Restoring spawnCount and both flags lets the same level be replayed after its
		        // events have run.
		        levelEvent.spawnCount = levelEvent.spawnMax;
				levelEvent.isTriggered = false;
				levelEvent.isDone = false;
			}
			
			bLevelEndReached = false;
			
			// Needs at least one object with the MainCamera tag; the first one found gets the
			// level's banner and world settings.
			GameObject camera = GameObject.FindGameObjectsWithTag("MainCamera")[0];
			camera.GetComponent<scriptCamera>().showIndicator(false, Vector3.zero);
			camera.GetComponent<scriptCamera>().showBossHealth(false, 0);
			camera.GetComponent<scriptCamera>().initCamera(level.type);
			camera.GetComponent<scriptCamera>().showWorld(level.world, level.speed);
			camera.GetComponent<scriptCamera>().showText("LEVEL " + (iCurrentLevel+1), 5);
	}

	public virtual void  Update (){
		if(bLevelDone) return;
		// Nothing runs until Reset has filled the list.
		if(this.levelList.length == 0) return;

		Transform player = GameManager.getInstance().player;

		 bool playing = true;
		         
	   // The clock pauses while the player is dead or respawning, except in the first 5 seconds of
	   // a level, when it always runs.
	   if(!player.GetComponent<scriptPlayer>().isAlive || player.GetComponent<scriptPlayer>().isRespawning) playing = false;
       if(levelTimer < 5) playing = true;
       if(playing) levelTimer += Time.deltaTime;

		GameObject camera = GameObject.FindGameObjectsWithTag("MainCamera")[0];
		Level level = (Level)levelList[this.iCurrentLevel];
		LevelEvent levelEvent;

		
		//go through all events in the current level and look for events that should be triggered
		for(int i=0; i<level.events.length; i++) 
		{
			// The trigger test is strict, so an event with time 0 fires on the first frame whose
			// timer is above 0.
			levelEvent = (LevelEvent)level.events[i];
			//look for events that should start
			if(!levelEvent.isTriggered && levelEvent.time < levelTimer)
			{
				levelEvent.isTriggered = true;
				// Starting eventTimer at spawnDelay makes the first spawn happen in the same frame
				// the event triggers, because the timer only grows before the check below.
				levelEvent.eventTimer = levelEvent.spawnDelay;
			
				//stick the level event on the active eventlist
				activeEvents.Push(levelEvent);
				//display warning
				if(levelEvent.announce) camera.GetComponent<scriptCamera>().showText("WAVE INCOMING", 5);
			}
		}

		//go through all the active events
		for(int j=0; j<activeEvents.length; j++) 
		{
			levelEvent = (LevelEvent)activeEvents[j];
			// Event timers pause together with the level clock.
			if(playing) levelEvent.eventTimer += Time.deltaTime;

			//look for events that should spawn
			if(levelEvent.type == "spawn")
			{
				// With spawnDelay 2 and a frame pushing the timer to 2.05, one enemy spawns and
				// 0.05 carries into the next interval; each event spawns at most one enemy per
				// frame.
				if(levelEvent.eventTimer >= levelEvent.spawnDelay)
				{
					SpawnEnemy(levelEvent.enemyType, levelEvent.enemyParams, levelEvent, level.rotation);
					//substract instead of reset 0, acts like a delay.
					levelEvent.eventTimer -= levelEvent.spawnDelay;
					levelEvent.spawnCount--;
				}
			}		

			//spawn ze bosses
			if(levelEvent.type == "boss")
			{
				// This branch does not wait on eventTimer, so a boss spawns on each frame the
				// event is active until spawnCount reaches 0; a spawnCount of 1 gives one boss.
				SpawnBoss(levelEvent.enemyType, levelEvent.enemyParams);
				//substract instead of reset 0, acts like a delay.
				levelEvent.eventTimer -= levelEvent.spawnDelay;
				levelEvent.spawnCount--;
			}


			//stop event when it's done
			if(levelEvent.spawnCount <= 0)
			{
				levelEvent.isDone = true;
				// Stepping j back after RemoveAt keeps the loop from skipping the event that slid
				// into the freed slot.
				activeEvents.RemoveAt(j);
				j--;
			}
		}
		
		
		//if all events are done, end level
		bool allEventsDone = true;
		// An event is marked done only when its spawns run out, so events not yet triggered keep
		// the level going.
		for(int k=0; k<level.events.length;k++)
		{
			levelEvent = (LevelEvent)level.events[k];
			if(!levelEvent.isDone) allEventsDone = false;
		}
		
		// bLevelEndReached is never cleared here; only LoadLevel and Reset clear it.
		if (allEventsDone) bLevelEndReached = true;
		// The level completes only after the last event has spawned everything and the enemy
		// manager reports no enemies left.
		if(this.bLevelEndReached && GameManager.getInstance().enemyManager.GetEnemiesLeft() <= 0){
			//no more enemies left = level finished
			GameManager.getInstance().LevelComplete();
		    bLevelDone = true;
		}
	}
	
	public virtual void SpawnEnemy(Transform enemyType, EnemyParams enemyParams, LevelEvent @event, float rotation) {
      GameManager.getInstance().enemyManager.SpawnEnemy(enemyType, enemyParams, @event, rotation);
	}
	
	public virtual void SpawnBoss(Transform enemyType, EnemyParams enemyParams) {
	  GameManager.getInstance().enemyManager.SpawnBoss(enemyType, enemyParams);
	  GameObject camera = GameObject.FindGameObjectsWithTag("MainCamera")[0];
	  // Each boss spawn also shows a banner on the camera.
	  camera.GetComponent<scriptCamera>().showText("BOSS INCOMING", 5);
	}
	
	public virtual Level GetCurrentLevel() {
		// Returns the level chosen by the last LoadLevel, or index 0 after Reset.
		return (Level)levelList[this.iCurrentLevel];
	}
}

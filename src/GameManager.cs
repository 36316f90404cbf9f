/*
 * Runs one play session of a level-based shooter. It tracks score, lives, gold, kill streaks and
 * the score multiplier, updates the HUD text each frame, and moves through the states "game",
 * "pause", "complete", "levelend" and "gameover". Run-wide progress is kept in static fields so it
 * survives scene loads, while per-level counters are instance fields that start fresh with each
 * loaded scene. Finishing a level starts a chain of timed Invoke calls that fills the results
 * window step by step and ends in "levelend", where Update sends the player to the shop or to the
 * next level. Progress can also be packed into a comma-separated string and parsed back to resume
 * a suspended game.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

/// <summary>
/// Scene component that owns the session. Static members are shared through getInstance and by
/// other scripts, and Start must run before the instance is reachable.
/// </summary>
[System.Serializable]
public class GameManager : MonoBehaviour
{
	
	/// <summary>
	/// Static fields such as this keep their values across Application.LoadLevel, so a run can
	/// carry score, lives and level from one scene to the next until Reset clears them.
	/// </summary>
	[System.NonSerialized] public static int score = 0;
	[System.NonSerialized] public static GameManager instance = null;
	[System.NonSerialized] public static int gold = 0;
	[System.NonSerialized] public static int currentLevel = 0;
	/// <summary>
	/// Lives start at 3 and grow in addScore each time the score passes scoreneeded.
	/// </summary>
	[System.NonSerialized] public static int lives = 3;
	[System.NonSerialized] public static int shipType = 1;
	/// <summary>
	/// Current score multiplier, always at least 1. addKill recomputes it from multiplierStreak,
	/// and resetKills lowers or clears it.
	/// </summary>
	[System.NonSerialized] public static int multiplier = 1;
	[System.NonSerialized] public static int difficulty = 1;
	/// <summary>
	/// Next score threshold for an extra life. addScore raises it each time it is crossed, and
	/// Reset and loadSuspendedGame set it.
	/// </summary>
	[System.NonSerialized] public static int scoreneeded = 2000;
	[System.NonSerialized] 	public static string uuid = "";
	[System.NonSerialized] 	public static bool firstTime = true;
	[System.NonSerialized] 	public static float playTime = 0;
	public LevelManager levelManager;
	public EnemyManager enemyManager;
	public MaterialManager materialManager;
	public LootManager lootManager;
	public Transform[] pickupType;
	public Transform player;
	public Font font;
	/// <summary>
	/// Gold gathered in this level only, shown in the results window beside the run total in gold.
	/// </summary>
	public int collected = 0;
	public int killStreak = 0;
	/// <summary>
	/// Kills counted toward the next multiplier step. Unlike killStreak, a resetKills(-1) rewinds
	/// it only to the start of the lowered tier.
	/// </summary>
	public int multiplierStreak = 0;
	/// <summary>
	/// Kills needed per multiplier step. Start fills it from multiplierArray by tens of levels.
	/// </summary>
	public int multiplierNeeded = 30;
	public int[] multiplierArray = new int[] { 30, 25, 25, 20};
	/// <summary>
	/// Seconds since the last kill. Once it reaches 2 it stops growing and the nearest-enemy
	/// indicator may show, until addKill sets it back to 0.
	/// </summary>
	public float indicatorTimer = 0;
	/// <summary>
	/// Seconds spent in this level while in the "game" state. It feeds the time bonus, and ShowEnd
	/// adds it to the stored play time.
	/// </summary>
	public float gameTimer = 0;
	/// <summary>
	/// Update compares this string to choose the input handling. The values set here are "game",
	/// "pause", "complete", "levelend" and "gameover".
	/// </summary>
	public string state = "game";
	public GameObject textScore;
	public GameObject textLives;
	public GameObject textMultiplier;
	public GameObject textGold;
	private scriptCamera cameraScript;
	private Ray ray;
	private RaycastHit hit;

	public void Start()
	{
		// Sets the shared instance first, so the other scripts that call getInstance reach this
		// scene's manager.
		instance = this;
		multiplier = 1;
		collected = 0;
		state = "game";
		
		levelManager.Reset();
		// currentLevel is zero-based: 0 is the first level and 39 the last one of the full game.
		levelManager.LoadLevel(currentLevel);
		
		// Logs the start of a run only on the first level, not on each later level.
		if (currentLevel == 0) StartCoroutine( Log ("singleplayer"));
		
		// Picks the per-level kill requirement by tens of levels. For example, level 0–9 gives
		// index 0 (30 kills), 10–19 index 1 (25), 20–29 index 2 (25) and 30–39 index 3 (20).
		multiplierNeeded = multiplierArray[(int)Mathf.Floor(currentLevel/10f)];
		
		// Marks a game as suspended and stores its data at each level start, so the run can be
		// resumed from here even if the player leaves without choosing suspend.
		StatsManager.getInstance().setSuspendedGame(1);
		StatsManager.getInstance().setSuspendedData();
		
		GameObject camera =	GameObject.FindGameObjectsWithTag ("MainCamera")[0];
		// The camera script is cached only when the component exists. Later code in this class
		// calls into it without checking.
		if (camera.GetComponent(typeof(scriptCamera))) cameraScript = (scriptCamera)camera.GetComponent(typeof(scriptCamera));
		
		AchievementManager.getInstance().checkAchievements("upgrade");
	}

	/// Use Update for per-frame logic processing.
	public void Update()
	{
		if (state == "game")
		{
			// Both timers stop while paused or on the results screen. playTime is static, so it
			// keeps adding across levels for the whole run.
			gameTimer += Time.deltaTime;
			playTime += Time.deltaTime;
		}
		
		
		// The camera script is looked up again every frame, so cameraScript stays current if the
		// main camera changes.
		GameObject camera =	GameObject.FindGameObjectsWithTag ("MainCamera")[0];
		if (camera.GetComponent(typeof(scriptCamera))) cameraScript = (scriptCamera)camera.GetComponent(typeof(scriptCamera));
		
		
		LorraraInputManager inputManager = LorraraInputManager.getInstance();
		
		// Input flags can also be set by mouse clicks on named colliders below, so a click and a
		// button press lead to the same action.
		bool okPressed = inputManager.GetButtonO();
		bool goDown = inputManager.GetButtonA();
		bool suspend = inputManager.GetButtonY();
		bool menu = inputManager.GetButtonSYS();

		//check for indicator for the nearest enemy		
		if (indicatorTimer >= 2)
		{ 
			Transform nearestEnemy = enemyManager.getNearestEnemy();
			// The indicator is shown only after the level end has been reached and at least one
			// enemy remains, pointing at the nearest one.
			if (nearestEnemy && levelManager.bLevelEndReached) ((scriptCamera)cameraScript.GetComponent(typeof(scriptCamera))).showIndicator(true, nearestEnemy.position, 15);
				
		}else indicatorTimer += Time.deltaTime;		

		if (state == "levelend")
		{
			// On the results window, a ray is cast from the window camera through the mouse so
			// that clicks on the ShopText and ContinueText colliders work like the O and A
			// buttons.
			ray = ((scriptCamera)cameraScript.GetComponent(typeof(scriptCamera))).windowCam.GetComponent<Camera>().ScreenPointToRay (Input.mousePosition);
			
			if (Physics.Raycast (ray, out hit)) 
			{
				Debug.Log(hit.collider.name);
				if (hit.collider.name == "ShopText")
				{
					inputManager.CursorOn();
					if (Input.GetMouseButtonDown(0)) okPressed = true;
				}
				if (hit.collider.name == "ContinueText")
				{
					inputManager.CursorOn();
					if (Input.GetMouseButtonDown(0)) goDown = true;
				}
			}

			// O goes to the upgrade shop and A skips it. Both move on through EndLevel, which
			// advances currentLevel.
			if (okPressed) EndLevel(true);
			if (goDown) EndLevel(false);
		}

		if (state == "gameover")
		{
			// Slows the game a little each frame down to a floor. ShowGameOver starts it at 0.8,
			// and about 50 frames later it settles near 0.3.
			if(Time.timeScale > 0.3f) Time.timeScale -= 0.01f;
			if (Input.GetMouseButtonDown(0)) okPressed = true;
			
			if (okPressed) 
			{
				((scriptPlayer)(scriptPlayer)player.GetComponent(typeof(scriptPlayer))).Reset();
				// The player script is reset before the static run state, then the main menu scene
				// is loaded.
				Reset("sceneMainMenu");
			}
		}


		// The system button toggles between "game" and "pause". It has no effect in the other
		// states.
		if (menu)
		{
			if (state == "game") pauseGame();
			else if (state == "pause") unPauseGame();			
		}else
		if (state == "pause")
		{
			// In the pause menu, clicks on ExitText and SuspendText act like the A and Y buttons.
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			
			if (Physics.Raycast (ray, out hit)) 
			{
				if (hit.collider.name == "ExitText")
				{
					inputManager.CursorOn();
					if (Input.GetMouseButtonDown(0)) goDown = true;
				}
				if (hit.collider.name == "SuspendText")
				{
					inputManager.CursorOn();
					if (Input.GetMouseButtonDown(0)) suspend = true;
				}
			}
			
			if (goDown)
			{
				// Exiting clears the suspended flag so the run can't be resumed. Suspending below
				// keeps the flag at 1 so it can be.
				StatsManager.getInstance().setSuspendedGame(0);
				Reset("sceneMainMenu");
			}
			if (suspend)
			{
					StatsManager.getInstance().setSuspendedGame(1);
					Reset("sceneMainMenu");				
			}
			
	

		}
		
		((TextMesh)textLives.GetComponent(typeof(TextMesh))).text = "lives " + lives.ToString();		
		// HUD text is rewritten and recoloured every frame from the static counters, so any change
		// made elsewhere shows up on the next frame.
		textLives.GetComponent<Renderer>().material.color = new Color(0.784313725490196f, 0.784313725490196f, 0.784313725490196f, 1);
		((TextMesh)textScore.GetComponent(typeof(TextMesh))).text = score.ToString();
		textScore.GetComponent<Renderer>().material.color = new Color(0.623529411764706f, 0.760784313725490f, 0.890196078431373f, 1);
		((TextMesh)textMultiplier.GetComponent(typeof(TextMesh))).text = "X " + multiplier;
		textMultiplier.GetComponent<Renderer>().material.color = Color.white;
		((TextMesh)textGold.GetComponent(typeof(TextMesh))).text = gold.ToString();
		textGold.GetComponent<Renderer>().material.color = new Color(0.901960784313726f, 0.784313725490196f, 0.305882352941176f, 1);
		
	}
	
	public void pauseGame()
	{
		state = "pause";
		// A time scale of 0 freezes physics, scaled timers and pending Invoke calls. Update still
		// runs, so input keeps working while paused.
		Time.timeScale = 0;
		GameObject camera = GameObject.FindGameObjectsWithTag ("MainCamera")[0];
		((scriptCamera)camera.GetComponent(typeof(scriptCamera))).showInstantText("PAUSE");
		((scriptCamera)camera.GetComponent(typeof(scriptCamera))).showPauseMenu();

	}
	public void unPauseGame()
	{
		state = "game";
		// Restores normal speed. The slowed game-over time scale is undone only by Reset.
		Time.timeScale = 1;
		
		GameObject camera = GameObject.FindGameObjectsWithTag ("MainCamera")[0];
		((scriptCamera)camera.GetComponent(typeof(scriptCamera))).hideText();
		((scriptCamera)camera.GetComponent(typeof(scriptCamera))).hidePauseMenu();
		
	}

	//get the one and only instance of GameManager.
	public static GameManager getInstance()
	{
		return instance;
	}

	/// <summary>
	/// Clears all run-wide static state and the other managers, restores normal time and loads the
	/// given scene. firstTime becomes false, so it stays false for the rest of the application's
	/// life.
	/// </summary>
	public void Reset(string gotoScene)
	{
		lives = 3;
		score = 0;
		gold = 0;
		currentLevel = 0;
		scoreneeded = 2000;
		gameTimer = 0;
		playTime = 0;
		
		firstTime = false;
		
		// Passing 1 clears the multiplier and its streak as well as the kill streak.
		resetKills(1);
		
		levelManager.Reset();
		enemyManager.Reset();
		Time.timeScale = 1;
		scriptPlayerUpgrades.Reset();

		Application.LoadLevel(gotoScene);				
	}

	public void addScore(int piScore, bool fromPickup)
	{
		score += piScore;

		if (score >= scoreneeded)
		{
			// The sound and the text play once per call, even when one large addition crosses
			// several thresholds.
			AudioClip soundclip =  Resources.Load("ExtraLife") as AudioClip;
			this.GetComponent<AudioSource>().PlayOneShot(soundclip, AudioListener.volume);

			GameObject camera =	GameObject.FindGameObjectsWithTag ("MainCamera")[0];

			if (camera.GetComponent(typeof(scriptCamera))) ((scriptCamera)camera.GetComponent(typeof(scriptCamera))).showSpeechText("EXTRA LIFE");

		}

		// Each loop pass raises the threshold and grants one life, so one big score gain can give
		// several lives. Thresholds run 2000, 4000, 8000, 16000, 32000, then 50000, then 25000
		// more each time (75000, 100000 and on).
		while (score >= scoreneeded )
		{
			if (scoreneeded == 32000) scoreneeded = 50000;
			else if (scoreneeded >= 50000) scoreneeded += 25000;
			else scoreneeded = scoreneeded * 2;
				
			lives++;
		}
		
		// Stats and achievements are updated only when difficulty is above 0.
		if (difficulty > 0)
		{
			if (fromPickup)
			{
				StatsManager.getInstance().scorePickups = StatsManager.getInstance().scorePickups + piScore;
				AchievementManager.getInstance().checkAchievements("scorepickup");
			}
			
			StatsManager.getInstance().highestScore = Mathf.Max(score, StatsManager.getInstance().highestScore);
			AchievementManager.getInstance().checkAchievements("totalscore");
		}
	}
	
	public int getScore()
	{
		return score;
	}
	
	/// <summary>
	/// Each kill adds to both streaks, recomputes the multiplier, charges the player's hypermeter
	/// by 0.3 per call and resets the nearest-enemy indicator.
	/// </summary>
	public void addKill(int piKills)
	{
		killStreak += piKills;
		
		multiplierStreak += piKills;
		int oldMultiplier = multiplier;

		GameObject camera =	GameObject.FindGameObjectsWithTag ("MainCamera")[0];
		
		// Integer division gives whole tiers. For example, with 30 needed, a streak of 29 gives 0
		// + 1 = 1, and a streak of 59 gives 1 + 1 = 2.
		multiplier = (int)(Mathf.Max(Mathf.Ceil(multiplierStreak/multiplierNeeded), 0) + 1);
		
		if (multiplier > oldMultiplier)
		{
			AudioClip soundclip =  Resources.Load("Multiplier") as AudioClip;
			this.GetComponent<AudioSource>().PlayOneShot(soundclip, AudioListener.volume);

			if (camera.GetComponent(typeof(scriptCamera)))((scriptCamera)camera.GetComponent(typeof(scriptCamera))).showSpeechText("MULTIPLIER X " + multiplier);
		}
		
		
		((scriptPlayer)(scriptPlayer)player.GetComponent(typeof(scriptPlayer))).addHypermeter(0.3f); 				
		indicatorTimer = 0;
		((scriptCamera)camera.GetComponent(typeof(scriptCamera))).showIndicator(false, Vector3.zero);

		if (difficulty > 0)
		{
			StatsManager.getInstance().enemiesKilled = StatsManager.getInstance().enemiesKilled + 1;
			StatsManager.getInstance().highestKillStreak = Mathf.Max(killStreak, StatsManager.getInstance().highestKillStreak);
			StatsManager.getInstance().highestMultiplier = Mathf.Max(multiplier, StatsManager.getInstance().highestMultiplier);
			AchievementManager.getInstance().checkAchievements("killStreak");
			AchievementManager.getInstance().checkAchievements("enemiesKilled");
			AchievementManager.getInstance().checkAchievements("multiplier");
	
		}
	}
	
	/// <summary>
	/// 1 resets the multiplier to 1. -1 drops it one step but not below 1 and rewinds the streak to
	/// the start of that tier. Any other value clears only killStreak.
	/// </summary>
	public void resetKills(int piMultiplierReset)
	{
		killStreak = 0;
		
		if (piMultiplierReset == 1)
		{
			multiplier = 1;
			multiplierStreak = 0;
		}else if (piMultiplierReset == -1)
		{
			multiplier = Mathf.Max(multiplier - 1 , 1);
			// Example: multiplier 3 with 30 needed becomes 2 and the streak becomes 30, so the
			// next kill gives 31/30 + 1 = 2.
			multiplierStreak = (multiplier - 1) * multiplierNeeded;
		}
		
		
	}

	public void addGold(int piGold)
	{
		gold += piGold;
		// gold is the run total and collected is this level's share. Both grow by the same amount.
		collected += piGold;
		
		if (difficulty > 0)
		{
			StatsManager.getInstance().crystalsCollected = StatsManager.getInstance().crystalsCollected + piGold;
			StatsManager.getInstance().highestCrystals = Mathf.Max(gold, StatsManager.getInstance().highestCrystals);
			AchievementManager.getInstance().checkAchievements("gold");
		}
		
	}

	/// <summary>
	/// Advances to the next level index before deciding where to go. The full game ends once index
	/// 40 is reached (after level 39), and the demo ends at index 5.
	/// </summary>
	public void EndLevel(bool gotoShop)
	{
		currentLevel++;
		
		if (StatsManager.getInstance().isFullGame) {
			if (currentLevel >= 40)	{
				EndGame();
			}else{
				if (gotoShop) Application.LoadLevel("sceneUpgrade");
				else Application.LoadLevel("sceneGame");
			}
		}else{
			if (currentLevel >= 5)	{
				EndDemo();
			}else{
				if (gotoShop) Application.LoadLevel("sceneUpgrade");
				else Application.LoadLevel("sceneGame");
			}
		}
		

	}

	public void ShowEnd()
	{
		((scriptPlayer)(scriptPlayer)player.GetComponent(typeof(scriptPlayer))).EnterBlackhole();
		// Only whole seconds of this level's time are added to the stored total.
		StatsManager.getInstance().inGameTime = StatsManager.getInstance().inGameTime + Mathf.FloorToInt(gameTimer);
	}
	

	/// <summary>
	/// Step one of the results window. It opens the window camera, hides all nine label and text
	/// pairs, and shows only the title. The rest of the window appears over the next Invoke steps.
	/// </summary>
	public void ShowWindow()
	{

		GameObject camera = GameObject.FindGameObjectsWithTag ("MainCamera")[0];
		scriptCamera cameraScript = (scriptCamera)camera.GetComponent(typeof(scriptCamera));

		Level level = levelManager.GetCurrentLevel();

		((Camera)cameraScript.windowCam.GetComponent(typeof(Camera))).enabled = true;
		camera.GetComponent<AudioSource>().Play();

		int i;
		for (i = 0; i < 9; i++)
		{
			cameraScript.labels[i].GetComponent<Renderer>().enabled = false;
			cameraScript.texts[i].GetComponent<Renderer>().enabled = false;
		}

		((TextMesh)cameraScript.texts[8].GetComponent(typeof(TextMesh))).text = "LEVEL " + (currentLevel + 1).ToString() + " COMPlETED";
		cameraScript.texts[8].GetComponent<Renderer>().enabled = true;
		
		// Invoke delays run on scaled time, so the chain would stall if the game were paused.
		Invoke ("ShowWindowCompleteBonus", 0.5f);
	}

	public void ShowWindowCompleteBonus()
	{
		GameObject camera = GameObject.FindGameObjectsWithTag ("MainCamera")[0];
		scriptCamera cameraScript = (scriptCamera)camera.GetComponent(typeof(scriptCamera));

		// In these window methods this local Level shadows the static level index.
		Level currentLevel = levelManager.GetCurrentLevel();
		camera.GetComponent<AudioSource>().Play();

		((Renderer)cameraScript.labels[0].GetComponent(typeof(Renderer))).enabled = true;
		((Renderer)cameraScript.texts[0].GetComponent(typeof(Renderer))).enabled = true;
		((TextMesh)cameraScript.texts[0].GetComponent(typeof(TextMesh))).text = currentLevel.completebonus.ToString();

		int completebonus = currentLevel.completebonus;

		// The bonus goes through addScore, so it can also grant extra lives and update the score
		// stats.
		addScore(completebonus, false);

		Invoke("ShowWindowTime", 0.5f);
	}

	public void ShowWindowTime()
	{
		GameObject camera = GameObject.FindGameObjectsWithTag ("MainCamera")[0];
		scriptCamera cameraScript = (scriptCamera)camera.GetComponent(typeof(scriptCamera));
		Level currentLevel = levelManager.GetCurrentLevel();

		camera.GetComponent<AudioSource>().Play();
		
		((Renderer)cameraScript.labels[2].GetComponent(typeof(Renderer))).enabled = true;
		((Renderer)cameraScript.texts[2].GetComponent(typeof(Renderer))).enabled = true;
		((TextMesh)cameraScript.texts[2].GetComponent(typeof(TextMesh))).text = Mathf.Round(gameTimer).ToString() + " sec";

		((Renderer)cameraScript.labels[3].GetComponent(typeof(Renderer))).enabled = true;
		((Renderer)cameraScript.texts[3].GetComponent(typeof(Renderer))).enabled = true;
		((TextMesh)cameraScript.texts[3].GetComponent(typeof(TextMesh))).text = currentLevel.timebonusto.ToString() + " sec";

		// The bonus is paid per second under the target time. For example, with a target of 120,
		// gameTimer 95.4 rounds to 95, and a rate of 10 gives 25 × 10 = 250. Finishing after the
		// target gives 0.
		int timebonus = (int)(Mathf.Max (currentLevel.timebonusto - Mathf.Round(gameTimer), 0) * currentLevel.timebonus);

		((Renderer)cameraScript.labels[4].GetComponent(typeof(Renderer))).enabled = true;
		((Renderer)cameraScript.texts[4].GetComponent(typeof(Renderer))).enabled = true;
		((TextMesh)cameraScript.texts[4].GetComponent(typeof(TextMesh))).text = timebonus.ToString();

		addScore (timebonus, false);

		Invoke("ShowWindowScore", 0.5f);
	}

	public void ShowWindowScore()
	{
		GameObject camera = GameObject.FindGameObjectsWithTag ("MainCamera")[0];
		scriptCamera cameraScript = (scriptCamera)camera.GetComponent(typeof(scriptCamera));
		Level currentLevel = levelManager.GetCurrentLevel();

		camera.GetComponent<AudioSource>().Play();

		((Renderer)cameraScript.labels[5].GetComponent(typeof(Renderer))).enabled = true;
		((Renderer)cameraScript.texts[5].GetComponent(typeof(Renderer))).enabled = true;

		((Renderer)cameraScript.labels[6].GetComponent(typeof(Renderer))).enabled = true;
		((Renderer)cameraScript.texts[6].GetComponent(typeof(Renderer))).enabled = true;

		((Renderer)cameraScript.labels[1].GetComponent(typeof(Renderer))).enabled = true;
		((Renderer)cameraScript.texts[1].GetComponent(typeof(Renderer))).enabled = true;

		((Renderer)cameraScript.labels[7].GetComponent(typeof(Renderer))).enabled = true;
		((Renderer)cameraScript.texts[7].GetComponent(typeof(Renderer))).enabled = true;

		((TextMesh)cameraScript.texts[6].GetComponent(typeof(TextMesh))).text = score.ToString();
		((TextMesh)cameraScript.texts[5].GetComponent(typeof(TextMesh))).text = gold.ToString();
		((TextMesh)cameraScript.texts[1].GetComponent(typeof(TextMesh))).text = collected.ToString();
		((TextMesh)cameraScript.texts[7].GetComponent(typeof(TextMesh))).text = scoreneeded.ToString();
		
		// Runs after the bonuses have been added, so score achievements see the final level score.
		if (difficulty > 0) AchievementManager.getInstance().checkAchievements("score");
		
		// Setting this state lets Update take shop and continue input. It is the last step of the
		// window chain.
		state = "levelend";
	}
	

	
	public void EndDemo()
	{
		// Each end-of-run method clears the suspended flag so the finished run can't be resumed,
		// then loads its end scene.
		StartCoroutine( Log ("demoend"));
		StatsManager.getInstance().setSuspendedGame(0);
		Application.LoadLevel("sceneDemoEnd");
	}

	public void EndGame()
	{
		StartCoroutine( Log ("gameend"));
		StatsManager.getInstance().setSuspendedGame(0);
		Application.LoadLevel("sceneGameEnd");
	}

	/// <summary>
	/// Sets a state other than "game", which stops both timers before the results sequence. At 5
	/// seconds the player enters the black hole, and at 6 seconds the results window opens.
	/// </summary>
	public void LevelComplete()
	{
		state = "complete";
		
		if (difficulty > 0) 
		{
			AchievementManager.getInstance().checkAchievements("score");
			AchievementManager.getInstance().checkAchievements("world");
			AchievementManager.getInstance().checkAchievements("difficulty");
		}
		
		// Index 39 is the last level of the full game. A stored best time of 0 counts as no best
		// time yet, so the first finish always sets it.
		if (StatsManager.getInstance().isFullGame && currentLevel == 39 && difficulty > 0)
		{
			if (playTime < StatsManager.getInstance().bestGameTime || StatsManager.getInstance().bestGameTime == 0) StatsManager.getInstance().bestGameTime = (int)playTime;
			AchievementManager.getInstance().checkAchievements("time");
		}
		
		StatsManager.getInstance().saveData();
		
		GameObject camera = GameObject.FindGameObjectsWithTag ("MainCamera")[0];
		((scriptCamera)camera.GetComponent(typeof(scriptCamera))).showText("LEVEL COMPLETE", 4);
		if (MusicManager.getInstance()) MusicManager.getInstance().PlayLevelend();
		
		
		Invoke("ShowEnd", 5);
		Invoke("ShowWindow", 6);
		
	}

	public void ShowGameOver()
	{
		// An empty key is passed to checkAchievements here.
		AchievementManager.getInstance().checkAchievements("");
		StatsManager.getInstance().saveData();

		// The "gameover" state makes Update slow time further and wait for a click or the O button
		// to return to the menu.
		state = "gameover";
		Time.timeScale = 0.8f;

		MusicManager.getInstance().PlayGameover();

		GameObject camera = GameObject.FindGameObjectsWithTag ("MainCamera")[0];
		((scriptCamera)camera.GetComponent(typeof(scriptCamera))).showText("GAME OVER", 4);
		
		StatsManager.getInstance().setSuspendedGame(0);
		
		StartCoroutine( Log ("gameover"));

	}
	
	/// <summary>
	/// Packs run state and upgrade levels into 17 comma-separated fields. loadSuspendedGame reads
	/// them back by position, so the order must match in both methods.
	/// </summary>
	public string getSuspendedData()
	{
		string vsSuspendedData = "";
		
											vsSuspendedData = vsSuspendedData + shipType+ ",";
		 										vsSuspendedData = vsSuspendedData + difficulty+ ",";
		 										vsSuspendedData = vsSuspendedData + currentLevel+ ",";
		 										vsSuspendedData = vsSuspendedData + lives+ ",";
		 										vsSuspendedData = vsSuspendedData + gold+ ",";
		 										vsSuspendedData = vsSuspendedData + score+ ",";
		 										vsSuspendedData = vsSuspendedData + scoreneeded+ ",";
		 										// Invariant culture keeps the decimal point a '.',
		 										// because a comma decimal separator would break the
		 										// comma split when loading.
		 										vsSuspendedData = vsSuspendedData + playTime.ToString(CultureInfo.InvariantCulture)+ ",";
		 										vsSuspendedData = vsSuspendedData + scriptPlayerUpgrades.shotPrimaryAmountLevel+ ",";
		 										vsSuspendedData = vsSuspendedData + scriptPlayerUpgrades.shotPrimaryDamageLevel+ ",";
		 										vsSuspendedData = vsSuspendedData + scriptPlayerUpgrades.shotPrimarySpeedLevel+ ",";
		 										vsSuspendedData = vsSuspendedData + scriptPlayerUpgrades.shotSecondaryAmountLevel+ ",";
		 										vsSuspendedData = vsSuspendedData + scriptPlayerUpgrades.shotSecondaryDamageLevel+ ",";
		 										vsSuspendedData = vsSuspendedData + scriptPlayerUpgrades.shotSecondarySpeedLevel+ ",";
		 										vsSuspendedData = vsSuspendedData + scriptPlayerUpgrades.shipSpeedLevel+ ",";
		 										vsSuspendedData = vsSuspendedData + scriptPlayerUpgrades.shipHealthLevel+ ",";
		 										vsSuspendedData = vsSuspendedData + scriptPlayerUpgrades.hyperAttackLevel;

		return vsSuspendedData;

	}
	
	/// <summary>
	/// Restores static run state from the stored string. An empty string returns without changing
	/// anything. int.Parse throws on a malformed field, while a bad playTime field leaves playTime
	/// at 0.
	/// </summary>
	static public void loadSuspendedGame()
	{
		string suspendData = StatsManager.getInstance().getSuspendedData();
		
		if (suspendData.Length == 0) return;
		// ","[0] is the comma character, so this splits on single commas.
		string[] values = suspendData.Split(","[0]);
		
		shipType = int.Parse(values[0]);
		difficulty = int.Parse(values[1]);
		currentLevel = int.Parse(values[2]);
		lives = int.Parse(values[3]);
		gold = int.Parse(values[4]);
		score = int.Parse(values[5]);
		scoreneeded = int.Parse(values[6]);
		float.TryParse(values[7], NumberStyles.Float, CultureInfo.InvariantCulture, out playTime);
		
		scriptPlayerUpgrades.shotPrimaryAmountLevel = int.Parse(values[8]);
		scriptPlayerUpgrades.shotPrimaryDamageLevel = int.Parse(values[9]);
		scriptPlayerUpgrades.shotPrimarySpeedLevel = int.Parse(values[10]);
		scriptPlayerUpgrades.shotSecondaryAmountLevel = int.Parse(values[11]);
		scriptPlayerUpgrades.shotSecondaryDamageLevel = int.Parse(values[12]);
		scriptPlayerUpgrades.shotSecondarySpeedLevel = int.Parse(values[13]);
		scriptPlayerUpgrades.shipSpeedLevel = int.Parse(values[14]);
		scriptPlayerUpgrades.shipHealthLevel = int.Parse(values[15]);
		scriptPlayerUpgrades.hyperAttackLevel = int.Parse(values[16]);
		
		
	}
	
	public void LogState(string ptState)
	{
		StartCoroutine( Log (ptState));
	}
	
	/// <summary>
	/// Posts a session event with the player id, difficulty, version, ship and level as form
	/// fields. It returns at once when statistics are turned off in the options, and it prints any
	/// request error.
	/// </summary>
	public IEnumerator Log(string ptState)
	{
		//some statistic data
			if (OptionManager.getInstance().iStatistics == 0) yield break;
		
	   	    string url = "http://www.stats.example/blackhole/log.php";
		    string key = "YOUR_LOG_KEY";
		    int version = StatsManager.getInstance().version;
		    string uuid = StatsManager.getInstance().playerUUID;
		    WWWForm form = new WWWForm();
		    form.AddField("uuid", uuid);
		    form.AddField("mode", difficulty);
		    form.AddField("version", version);
		    form.AddField("key", key);
		    form.AddField("value", ptState);
		    form.AddField("ship", shipType);
		    form.AddField("level", currentLevel);
		    WWW www = new WWW(url, form);
		    // Yielding the request lets the coroutine wait for the response without blocking the
		    // frame.
		    yield return www;
		    if (!string.IsNullOrEmpty(www.error)) print (www.error); 

	}

}

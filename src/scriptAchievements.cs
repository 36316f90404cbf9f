/*
 * Shows the player's statistics and a three-row window onto the achievement list. Start formats
 * the StatsManager values into rows spawned from statsRow and fills the first three achievements.
 * Update turns the stick, the arrows and the back text into a fractional yScroll, and calls
 * displayAchievements only when its rounded value changes. resetAchievements clears both managers
 * and redraws from the top.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class scriptAchievements : MonoBehaviour
{
	public GameObject statsRow;

	/// <summary>
	/// Keeps the spawned rows so resetAchievements can zero their values.
	/// </summary>
	private Transform[] statsRows;

	public Transform[] achievementRows;

	private float yScroll;

	private int currentIndex;

	/// <summary>
	/// Holds the highest first index the window may show, the count minus three; it is set by
	/// displayAchievements, which Start calls before the first Update scrolls.
	/// </summary>
	private int maxLength;

	public Transform arrowUp;

	public Transform arrowDown;

	private Ray ray;

	private RaycastHit hit;

	public virtual void Start()
	{
		int seconds = StatsManager.getInstance().inGameTime;
		string playTimeText = string.Empty;
		// Whole seconds are split into hours, minutes and seconds, so 3725 seconds gives "1h 2m
		// 5s".
		playTimeText = playTimeText + seconds / 3600 + "h ";
		playTimeText = playTimeText + seconds / 60 % 60 + "m ";
		playTimeText = playTimeText + seconds % 60 + "s";
		seconds = StatsManager.getInstance().bestGameTime;
		Debug.Log(seconds);
		string bestTimeText = string.Empty;
		bestTimeText = bestTimeText + seconds / 3600 + "h ";
		bestTimeText = bestTimeText + seconds / 60 % 60 + "m ";
		bestTimeText = bestTimeText + seconds % 60 + "s";
		// Zero means no finished run yet, shown as dashes.
		if (seconds == 0)
		{
			bestTimeText = "---";
		}
		string[][] stats = new string[12][]
		{
			new string[2] { "Total Enemies Killed", StatsManager.getInstance().enemiesKilled.ToString() },
			new string[2] { "Kills with hyper attack", StatsManager.getInstance().hyperKills.ToString() },
			new string[2] { "Enemy shots destroyed", StatsManager.getInstance().enemyShots.ToString() },
			new string[2] { "Highest Killstreak", StatsManager.getInstance().highestKillStreak.ToString() },
			new string[2] { "Highest Score", StatsManager.getInstance().highestScore.ToString() },
			new string[2] { "Score through pickups", StatsManager.getInstance().scorePickups.ToString() },
			new string[2] { "Highest Multiplier", StatsManager.getInstance().highestMultiplier.ToString() },
			new string[2] { "Total Crystals Collected", StatsManager.getInstance().crystalsCollected.ToString() },
			new string[2] { "Most Crystals Unspent", StatsManager.getInstance().highestCrystals.ToString() },
			new string[2] { "Number of Deaths", StatsManager.getInstance().numberOfDeaths.ToString() },
			new string[2] { "Active Play time", playTimeText },
			new string[2] { "Best playthrough time", bestTimeText }
		};
		statsRows = new Transform[stats.Length];
		for (int i = 0; i < stats.Length; i++)
		{
			// Rows step 0.5 units down from y 3.85, so the twelfth sits at -1.65; child TextMesh 1
			// takes the label and 0 the value.
			GameObject row = (GameObject)UnityEngine.Object.Instantiate(statsRow, new Vector3(7.6f, 3.85f - 0.5f * (float)i, -3.58f), Quaternion.identity);
			((TextMesh)row.GetComponentsInChildren(typeof(TextMesh))[1]).text = stats[i][0];
			((TextMesh)row.GetComponentsInChildren(typeof(TextMesh))[0]).text = stats[i][1];
			statsRows[i] = row.transform;
		}
		displayAchievements(0);
	}

	public virtual void Update()
	{
		LorraraInputManager instance = LorraraInputManager.getInstance();
		bool backPressed = instance.GetButtonA();
		bool buttonODown = instance.GetButtonO();
		bool ybuttonDown = instance.GetButtonY();
		int stickX = instance.GetLX() + instance.GetDX();
		float stickY = instance.GetLStickY();
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(ray, out hit))
		{
			if (hit.collider.name == "ArrowUp")
			{
				instance.CursorOn();
			}
			if (hit.collider.name == "ArrowDown")
			{
				instance.CursorOn();
			}
			if (hit.collider.name == "Backtext")
			{
				instance.CursorOn();
			}
			// Holding the left button on an arrow acts as a full stick push on each frame it is
			// held.
			if (Input.GetMouseButton(0))
			{
				if (hit.collider.name == "ArrowUp")
				{
					stickY += 1f;
				}
				if (hit.collider.name == "ArrowDown")
				{
					stickY -= 1f;
				}
				if (hit.collider.name == "Backtext")
				{
					backPressed = true;
				}
			}
		}
		if (backPressed)
		{
			Application.LoadLevel("sceneMainMenu");
		}
		// Six rows per second at full stick. yScroll is clamped to 0..maxLength (0 when the list
		// fits the window) and only ever grows or shrinks in the input's direction.
		float dt = (0f - stickY) * Time.deltaTime * 6f;
		if (dt < 0f)
		{
			yScroll = Mathf.Max(yScroll + dt, 0f);
		}
		else if (dt > 0f)
		{
			yScroll = Mathf.Min(yScroll + dt, Mathf.Max(maxLength, 0));
		}
		arrowUp.GetComponent<Renderer>().enabled = yScroll != 0f;
		arrowDown.GetComponent<Renderer>().enabled = yScroll != (float)maxLength;
		// With fewer than six achievements both arrows stay hidden.
		if (maxLength < 3)
		{
			arrowUp.GetComponent<Renderer>().enabled = false;
			arrowDown.GetComponent<Renderer>().enabled = false;
		}
		// The rows are rebuilt only when the rounded scroll crosses to a new index.
		if (Mathf.Round(yScroll) != (float)currentIndex)
		{
			currentIndex = (int)Mathf.Round(yScroll);
			displayAchievements(currentIndex);
		}
	}

	public virtual void displayAchievements(int piStart)
	{
		UnityScript.Lang.Array achievementList = AchievementManager.getInstance().achievementList;
		maxLength = achievementList.length - 3;
		Achievement achievement = null;
		int i = 0;
		int row = 0;
		// Fills at most three rows starting at piStart; with ten achievements maxLength is 7, and
		// piStart 7 shows entries 7, 8 and 9.
		for (i = piStart; i < achievementList.length; i++)
		{
			object entry = achievementList[i];
			// Array elements are untyped, so values that aren't Achievement instances are
			// converted through the Boo runtime before the cast.
			if (!(entry is Achievement))
			{
				entry = RuntimeServices.Coerce(entry, typeof(Achievement));
			}
			achievement = (Achievement)entry;
			((scriptAchievementRow)achievementRows[row].GetComponent(typeof(scriptAchievementRow))).Set(achievement.tIcon, achievement.tTitle, achievement.tDesc, achievement.bEarned);
			row++;
			if (row == 3)
			{
				break;
			}
		}
	}

	public virtual void saveChanges()
	{
	}

	public virtual void resetAchievements()
	{
		AchievementManager.getInstance().resetAchievements();
		StatsManager.getInstance().resetAchievements();
		// Writes 0 into the first TextMesh found under each stats row, which Start filled with the
		// value.
		for (int i = 0; i < statsRows.Length; i++)
		{
			((TextMesh)statsRows[i].GetComponentInChildren(typeof(TextMesh))).text = "0";
		}
		currentIndex = 0;
		yScroll = 0f;
		displayAchievements(0);
	}

	public virtual void Main()
	{
	}
}

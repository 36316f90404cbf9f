/*
 * Drives the title screen through three phases held in iPhase: 0 waits for a first confirm, 1
 * shows the main list, and 2 shows the difficulty list. Each frame, Update merges controller
 * buttons with mouse hover and release, moves iSelectedMenu, and either loads the chosen scene or
 * switches phase through showMenu and showSubMenu. Those two methods toggle renderers and
 * colliders so that only the current list can be hovered. Start hides everything, plays the intro
 * music, and downloads a news text that Update shows in a scrollable twelve-line window. Highlight
 * and pointer position are recomputed every frame from iSelectedMenu.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class mainMenuScript : MonoBehaviour
{
	public GameObject pointer;

	public GameObject textPress;

	public GameObject[] menuTexts;

	public GameObject button;

	public int iPhase;

	/// <summary>
	/// Stays -1 until showMenu or showSubMenu sets an index; in phases 1 and 2 Update indexes
	/// menuTexts or subMenuTexts with it, so it must stay inside the current list.
	/// </summary>
	public int iSelectedMenu = -1;

	public GameObject oActiveMenu;

	public Transform backgroundHint;

	[NonSerialized]
	private static bool firstTime = true;

	public Transform newsText;

	public Transform newsArrow;

	public string fullText = string.Empty;

	public float iScroll;

	public Transform errorText;

	public GameObject[] buyTexts;

	public GameObject[] subMenuTexts;

	private Ray ray;

	private RaycastHit hit;

	private bool buttonVDown;

	private bool buttonDown;

	/// <summary>
	/// Every entry starts hidden and dimmed to half alpha so phase 0 shows only the press prompt;
	/// showMenu turns the list back on.
	/// </summary>
	public virtual System.Collections.IEnumerator Start()
	{
		int i = 0;
		i = 0;
		while (i < menuTexts.Length)
		{
			menuTexts[i].GetComponent<Renderer>().enabled = false;
			menuTexts[i].GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
			i++;
		}
		i = 0;
		while (i < subMenuTexts.Length)
		{
			subMenuTexts[i].GetComponent<Renderer>().enabled = false;
			subMenuTexts[i].GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
			i++;
		}
		pointer.GetComponent<Renderer>().enabled = false;
		backgroundHint.GetComponent<Renderer>().enabled = false;
		backgroundHint.parent.GetComponent<Renderer>().enabled = false;
		Component[] renderers = pointer.GetComponentsInChildren(typeof(Renderer));
		int rendererIndex = 0;
		Component[] rendererArray = renderers;
		for (int rendererCount = rendererArray.Length; rendererIndex < rendererCount; rendererIndex++)
		{
			((Renderer)rendererArray[rendererIndex]).enabled = false;
		}
		MusicManager.getInstance().PlayIntro();
		if (firstTime)
		{
			firstTime = false;
			StatsManager.getInstance().loadData();
			AchievementManager.getInstance().loadData();
		}
		else
		{
			showMenu();
		}
		string url = "http://news.example/blackhole/getNews.php";
		WWW www = new WWW(url);
		// The coroutine pauses here until the request ends; on failure the error is only logged
		// and fullText stays empty, so Update never draws news.
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log(www.error);
		}
		else
		{
			// On success the placeholder text is cleared, and Update rebuilds it each frame from
			// fullText.
			fullText = www.text;
			((TextMesh)newsText.GetComponent(typeof(TextMesh))).text = string.Empty;
		}
	}

	public virtual void Update()
	{
		LorraraInputManager instance = LorraraInputManager.getInstance();
		int i = 0;
		bool buttonODown = instance.GetButtonO();
		bool abuttonDown = instance.GetButtonA();
		bool ybuttonDown = instance.GetButtonY();
		bool ubuttonDown = instance.GetButtonU();
		AudioClip audioClip = null;
		// A nonzero value means a saved run exists; it limits how far down the difficulty list can
		// be walked.
		int hasSuspendedGame = StatsManager.getInstance().hasSuspendedGame;
		// The label and the buy prompts are set every frame, so a purchase made while on this
		// screen shows at once.
		if (StatsManager.getInstance().isFullGame)
		{
			((TextMesh)menuTexts[0].GetComponent(typeof(TextMesh))).text = "SINGLE PLAYER";
			buyTexts[0].GetComponent<Renderer>().enabled = false;
			buyTexts[1].GetComponent<Renderer>().enabled = false;
		}
		else
		{
			((TextMesh)menuTexts[0].GetComponent(typeof(TextMesh))).text = "SINGLE PLAYER (DEMO)";
			buyTexts[0].GetComponent<Renderer>().enabled = true;
			buyTexts[1].GetComponent<Renderer>().enabled = true;
		}
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		// Hovering a text of the current list selects it by matching collider names; the hidden
		// list has its colliders off, so only visible entries can be hit.
		if (Physics.Raycast(ray, out hit))
		{
			if (iPhase == 1)
			{
				i = 0;
				while (i < menuTexts.Length)
				{
					if (menuTexts[i].name == hit.collider.name)
					{
						iSelectedMenu = i;
						oActiveMenu = menuTexts[iSelectedMenu];
						instance.CursorOn();
						break;
					}
					i++;
				}
			}
			if (iPhase == 2)
			{
				i = 0;
				while (i < subMenuTexts.Length)
				{
					if (subMenuTexts[i].name == hit.collider.name)
					{
						iSelectedMenu = i;
						oActiveMenu = subMenuTexts[iSelectedMenu];
						instance.CursorOn();
						break;
					}
					i++;
				}
			}
			// A left-button release over any collider counts as the confirm button for the rest of
			// this frame.
			if (Input.GetMouseButtonUp(0))
			{
				buttonODown = true;
			}
		}
		if (buttonODown)
		{
			if (iPhase == 0)
			{
				showMenu();
			}
			else if (iPhase == 1)
			{
				// Indexes follow the order of menuTexts: 0 opens the difficulty list, 1 to 5 load
				// their scenes, and 6 is handled further down.
				if (iSelectedMenu == 0)
				{
					showSubMenu();
					iPhase = 2;
				}
				else if (iSelectedMenu == 1)
				{
					Application.LoadLevel("sceneHighscore");
				}
				else if (iSelectedMenu == 2)
				{
					Application.LoadLevel("sceneOptions");
				}
				else if (iSelectedMenu == 3)
				{
					Application.LoadLevel("sceneInstructions");
				}
				else if (iSelectedMenu == 4)
				{
					Application.LoadLevel("sceneAchievements");
				}
				else if (iSelectedMenu == 5)
				{
					Application.LoadLevel("sceneCredits");
				}
			}
			else if (iPhase == 2)
			{
				// Indexes 0 to 3 set the difficulty read by the selection scene; 4 resumes the
				// saved run.
				if (iSelectedMenu == 0)
				{
					GameManager.difficulty = 0;
					Application.LoadLevel("sceneSelect");
				}
				else if (iSelectedMenu == 1)
				{
					GameManager.difficulty = 1;
					Application.LoadLevel("sceneSelect");
				}
				else if (iSelectedMenu == 2)
				{
					GameManager.difficulty = 2;
					Application.LoadLevel("sceneSelect");
				}
				else if (iSelectedMenu == 3)
				{
					GameManager.difficulty = 3;
					Application.LoadLevel("sceneSelect");
				}
				else if (iSelectedMenu == 4)
				{
					GameManager.loadSuspendedGame();
					Application.LoadLevel("sceneGame");
				}
			}
			audioClip = (Resources.Load("menu_yes") as AudioClip);
			this.GetComponent<AudioSource>().PlayOneShot(audioClip, AudioListener.volume);
		}
		if (abuttonDown)
		{
			// Back only matters in phase 2, where showMenu returns to the first main entry; the no
			// sound plays in every phase.
			if (iPhase == 2)
			{
				iPhase = 1;
				showMenu();
			}
			audioClip = (Resources.Load("menu_no") as AudioClip);
			this.GetComponent<AudioSource>().PlayOneShot(audioClip, AudioListener.volume);
		}
		// Confirm is handled a second time here for the quit entry, index 6, which the branch
		// above does not cover; the yes sound was already played there.
		if (iPhase != 0 && buttonODown)
		{
			if (iSelectedMenu == 6)
			{
				StartCoroutine("QuitAfterSeconds");
			}
		}
		// Any negative vertical input moves the selection one step down and any positive input one
		// step up, on each frame it is present.
		float stickY = instance.GetLY() + instance.GetDY();
		if (stickY < 0f)
		{
			if (iPhase == 1 && iSelectedMenu < menuTexts.Length - 1)
			{
				iSelectedMenu++;
			}
			if (iPhase == 2 && iSelectedMenu < subMenuTexts.Length - 1)
			{
				// Without a saved run the walk stops at index 3, so the hidden resume entry at 4
				// can't be reached; from 3 with hasSuspendedGame 0 nothing changes.
				if (hasSuspendedGame != 0 || iSelectedMenu < 3)
				{
					iSelectedMenu++;
				}
			}
			audioClip = (Resources.Load("menu_move") as AudioClip);
			this.GetComponent<AudioSource>().PlayOneShot(audioClip, AudioListener.volume);
		}
		else if (stickY > 0f)
		{
			if (iPhase == 1 && iSelectedMenu > 0)
			{
				iSelectedMenu--;
			}
			if (iPhase == 2 && iSelectedMenu > 0)
			{
				iSelectedMenu--;
			}
			audioClip = (Resources.Load("menu_move") as AudioClip);
			this.GetComponent<AudioSource>().PlayOneShot(audioClip, AudioListener.volume);
		}
		// All entries drop to half alpha before the active one is set to full, so the highlight
		// follows iSelectedMenu whether it came from the stick or the mouse.
		if (iPhase == 1)
		{
			i = 0;
			while (i < menuTexts.Length)
			{
				menuTexts[i].GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
				i++;
			}
			oActiveMenu = menuTexts[iSelectedMenu];
			oActiveMenu.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 1f);
		}
		else if (iPhase == 2)
		{
			i = 0;
			while (i < subMenuTexts.Length)
			{
				subMenuTexts[i].GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
				i++;
			}
			oActiveMenu = subMenuTexts[iSelectedMenu];
			oActiveMenu.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 1f);
		}
		// The feedback scene can be opened from either list but not from the press prompt.
		if (iPhase > 0 && ubuttonDown)
		{
			audioClip = (Resources.Load("menu_yes") as AudioClip);
			this.GetComponent<AudioSource>().PlayOneShot(audioClip, AudioListener.volume);
			Application.LoadLevel("sceneFeedback");
		}
		if (ybuttonDown && !StatsManager.getInstance().isFullGame)
		{
			((scriptPurchase)this.GetComponent(typeof(scriptPurchase))).Buy();
		}
		// The pointer slides at most 0.1 units per frame toward a point 0.3 below the active
		// entry, keeping its own x and z, and turns one degree per frame.
		if (iPhase == 1 || iPhase == 2)
		{
			float x = pointer.transform.position.x;
			float y = oActiveMenu.transform.position.y - 0.3f;
			Vector3 position = pointer.transform.position;
			Vector3 target = new Vector3(x, y, position.z);
			pointer.transform.position = Vector3.MoveTowards(pointer.transform.position, target, 0.1f);
			pointer.transform.Rotate(0f, 0f, 1f);
		}
		if (fullText.Length != 0)
		{
			string displayText = string.Empty;
			string[] newsLines = fullText.Split('\n');
			int firstLine = (int)Mathf.Round(iScroll);
			int endLine = Mathf.Min(firstLine + 12, newsLines.Length);
			stickY = instance.GetRStickY();
			iScroll -= stickY;
			iScroll = Mathf.Clamp(iScroll, 0f, Mathf.Max(0, newsLines.Length - 12));
			i = firstLine;
			while (i < endLine)
			{
				displayText = displayText + newsLines[i] + "\r\n";
				i++;
			}
			((TextMesh)newsText.GetComponent(typeof(TextMesh))).text = displayText;
		}
	}

	public virtual System.Collections.IEnumerator QuitAfterSeconds()
	{
		// The half-second wait lets the confirm sound play before the application closes.
		yield return new WaitForSeconds(0.5f);
		Application.Quit();
	}

	/// <summary>
	/// Resets to the first main entry, hides the prompt, and shows the pointer with its children;
	/// the background hint appears only while GameManager.firstTime is set.
	/// </summary>
	public virtual void showMenu()
	{
		iPhase = 1;
		iSelectedMenu = 0;
		textPress.GetComponent<Renderer>().enabled = false;
		button.GetComponent<Renderer>().enabled = false;
		Component[] componentsInChildren = pointer.GetComponentsInChildren(typeof(Renderer));
		int i = 0;
		for (int length = componentsInChildren.Length; i < length; i++)
		{
			((Renderer)componentsInChildren[i]).enabled = true;
		}
		pointer.GetComponent<Renderer>().enabled = true;
		oActiveMenu = menuTexts[0];
		if (GameManager.firstTime)
		{
			backgroundHint.GetComponent<Renderer>().enabled = true;
			backgroundHint.parent.GetComponent<Renderer>().enabled = true;
			((TextMesh)backgroundHint.GetComponent(typeof(TextMesh))).text = "If the swirling background in the game \nmakes you feel nauseated you can \nturn it off in the options menu";
			backgroundHint.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 0.7f);
		}
		i = 0;
		while (i < menuTexts.Length)
		{
			menuTexts[i].GetComponent<Renderer>().enabled = true;
			menuTexts[i].GetComponent<Collider>().enabled = true;
			i++;
		}
		menuTexts[0].GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 1f);
		i = 0;
		while (i < subMenuTexts.Length)
		{
			subMenuTexts[i].GetComponent<Renderer>().enabled = false;
			subMenuTexts[i].GetComponent<Collider>().enabled = false;
			i++;
		}
		newsText.parent.gameObject.SetActive(true);
	}

	/// <summary>
	/// Starts on index 2 of the difficulty list; the resume entry at index 4 is shown and clickable
	/// only when hasSuspendedGame equals 1.
	/// </summary>
	public virtual void showSubMenu()
	{
		int i = 0;
		oActiveMenu = subMenuTexts[2];
		iSelectedMenu = 2;
		i = 0;
		while (i < menuTexts.Length)
		{
			menuTexts[i].GetComponent<Renderer>().enabled = false;
			menuTexts[i].GetComponent<Collider>().enabled = false;
			i++;
		}
		i = 0;
		while (i < subMenuTexts.Length)
		{
			subMenuTexts[i].GetComponent<Renderer>().enabled = true;
			subMenuTexts[i].GetComponent<Collider>().enabled = true;
			i++;
		}
		subMenuTexts[1].GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 1f);
		int hasSuspendedGame = StatsManager.getInstance().hasSuspendedGame;
		subMenuTexts[4].GetComponent<Renderer>().enabled = hasSuspendedGame == 1;
		subMenuTexts[4].GetComponent<Collider>().enabled = hasSuspendedGame == 1;
	}

	public virtual void showErrorText()
	{
		// Changes only the renderer, leaving the text as it is; hideErrorText turns it off again.
		errorText.GetComponent<Renderer>().enabled = true;
	}

	public virtual void hideErrorText()
	{
		errorText.GetComponent<Renderer>().enabled = false;
	}

	public virtual void Main()
	{
	}
}

/*
 * Runs the between-levels upgrade shop as a 3×3 grid of upgrade icons plus a Continue button at
 * index 9. Start labels the icons, sets their level caps and picks a random tip. Each frame,
 * Update reads gamepad or keyboard axes and mouse raycasts to move the selection, highlights the
 * chosen entry and calls BuyItem on fire or left click. BuyItem reads and writes the static
 * upgrade levels in scriptPlayerUpgrades and the static GameManager.gold. After each purchase
 * UpdateLevels redraws every icon's level and next cost, the locked or unlocked labels and the
 * crystal count.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;
[Serializable]
public class scriptUpgradeScreen : MonoBehaviour
{
    	static bool firstTime = true;
	/// <summary>
	/// Must hold at least nine icons in row-major grid order: row 0 is primary shots, secondary
	/// shots, ship speed; row 1 is primary damage, secondary damage, armor; row 2 is primary rate,
	/// secondary rate, hypercharge. Each GameObject's name must match its collider name for mouse
	/// picking to work.
	/// </summary>
	public GameObject[] Icons;
	public Transform crystalsNameText;
	public Transform crystalsText;
	
	/// <summary>
	/// 0–8 index the icon grid (column is index % 3, row is index / 3) and 9 is the Continue button
	/// below the grid.
	/// </summary>
	public int  selectedItem = 0;
	
	public Transform continueGlow;
	public Transform tipText;
	
	public Transform hintWindow;
	public Transform hintText;
	
	public Transform infoText;
	
	public Transform BG;
	/// <summary>
	/// Time accumulator for the background bobbing; it grows without bound and only feeds Cos and
	/// Sin.
	/// </summary>
	public float t = 0;
	public string[] tips;
	/// <summary>
	/// Two hint arrows whose renderers UpdateLevels turns off once the secondary weapon is
	/// unlocked.
	/// </summary>
	public Transform[] arrows;
	/// <summary>
	/// Reused every frame for the mouse-over raycast in Update.
	/// </summary>
	private Ray ray ;
	private RaycastHit hit;
	public virtual void  Start()
	{
		if (MusicManager.getInstance() != null)
			MusicManager.getInstance().PlayUpgrade();
		crystalsNameText.GetComponent<Renderer>().material.color = new Color(0.6941177f,0.6078432f,0.3098039f,1f);
		crystalsText.GetComponent<Renderer>().material.color = new Color(0.9490196f,0.9254902f,0.5882353f,1f);
		crystalsNameText.GetComponent<TextMesh>().text = "STARDUST\nCRYSTALS";
		
		// Init runs on icons 0–8 before any name, info or image is set, so it cannot overwrite
		// those values.
		for (int  i = 0; i <= 8; i++)
		{
			Icons[i].GetComponent<scriptUpgradeIcon>().Init();
		}
		
		Icons[0].GetComponent<scriptUpgradeIcon>().SetName("INCREASE\nSHOTS");
		Icons[0].GetComponent<scriptUpgradeIcon>().SetInfo("INCREASES THE NUMBER\nOF SHOTS");
		Icons[0].GetComponent<scriptUpgradeIcon>().SetImage("upgrade_icon_prim_shots");
		
		// These caps (5, 3, 3, 5, 3, 5, 5, 3, 3 for icons 0–8) match the level limits BuyItem
		// enforces.
		Icons[0].GetComponent<scriptUpgradeIcon>().maxLevel = 5;
		
		
		Icons[1].GetComponent<scriptUpgradeIcon>().SetName("INCREASE\nSHOTS");
		Icons[1].GetComponent<scriptUpgradeIcon>().SetInfo("INCREASES THE NUMBER\nOF SHOTS");
		Icons[1].GetComponent<scriptUpgradeIcon>().SetImage("upgrade_icon_sec_shots");
		
		Icons[1].GetComponent<scriptUpgradeIcon>().maxLevel = 3;
		
		
		Icons[2].GetComponent<scriptUpgradeIcon>().SetName("INCREASE\nSPEED");
		Icons[2].GetComponent<scriptUpgradeIcon>().SetInfo("BOOTS THE\nSPEED OF\nYOUR SHIP");
		Icons[2].GetComponent<scriptUpgradeIcon>().SetImage("upgrade_icon_ship_speed");
		
		Icons[2].GetComponent<scriptUpgradeIcon>().maxLevel = 3;
		
		
		Icons[3].GetComponent<scriptUpgradeIcon>().SetName("INCREASE\nDAMAGE");
		Icons[3].GetComponent<scriptUpgradeIcon>().SetInfo("INCREASES THE\nDAMAGE DEALT\nTO ENEMIES");
		Icons[3].GetComponent<scriptUpgradeIcon>().SetImage("upgrade_icon_prim_dmg");
		
		Icons[3].GetComponent<scriptUpgradeIcon>().maxLevel = 5;
		
		
		Icons[4].GetComponent<scriptUpgradeIcon>().SetName("INCREASE\nDAMAGE");
		Icons[4].GetComponent<scriptUpgradeIcon>().SetInfo("INCREASES THE\nDAMAGE DEALT\nTO ENEMIES");
		Icons[4].GetComponent<scriptUpgradeIcon>().SetImage("upgrade_icon_sec_dmg");
		
		Icons[4].GetComponent<scriptUpgradeIcon>().maxLevel = 3;
		
		
		Icons[5].GetComponent<scriptUpgradeIcon>().SetName("INCREASE\nARMOR");
		Icons[5].GetComponent<scriptUpgradeIcon>().SetInfo("INCREASES THE\nMAXIMUM ARMOR\nOF YOUR SHIP");
		Icons[5].GetComponent<scriptUpgradeIcon>().SetImage("upgrade_icon_ship_armor");
		
		Icons[5].GetComponent<scriptUpgradeIcon>().maxLevel = 5;
		
		
		Icons[6].GetComponent<scriptUpgradeIcon>().SetName("INCREASE\nRATE OF FIRE");
		Icons[6].GetComponent<scriptUpgradeIcon>().SetInfo("INCREASES THE\nRATE OF FIRE");
		Icons[6].GetComponent<scriptUpgradeIcon>().SetImage("upgrade_icon_prim_cd");
		
		Icons[6].GetComponent<scriptUpgradeIcon>().maxLevel = 5;
		
		
		Icons[7].GetComponent<scriptUpgradeIcon>().SetName("INCREASE\nRATE OF FIRE");
		Icons[7].GetComponent<scriptUpgradeIcon>().SetInfo("INCREASES THE\nRATE OF FIRE");
		Icons[7].GetComponent<scriptUpgradeIcon>().SetImage("upgrade_icon_sec_cd");
		
		Icons[7].GetComponent<scriptUpgradeIcon>().maxLevel = 3;
		
		
		Icons[8].GetComponent<scriptUpgradeIcon>().SetName("INCREASE\nHYPERCHARGE");
		Icons[8].GetComponent<scriptUpgradeIcon>().SetInfo("INCREASES THE STRENGTH AND \nCHARGE SPEED OF YOUR\nHYPERCHARGE");
		Icons[8].GetComponent<scriptUpgradeIcon>().SetImage("upgrade_icon_ship_hyper");
		
		Icons[8].GetComponent<scriptUpgradeIcon>().maxLevel = 3;
		
		// Must run after the names above, because it replaces the labels of icons 1 and 8 with
		// unlock text while those upgrades are at level 0.
		UpdateLevels();
		
		
		SetGold(GameManager.gold);
		
		// Assigned before showTip, which picks one entry from this array.
		tips = new []{"Did you know: Your score multiplier increases when you kill enough enemies without getting hit.", 
					"Did you know: Increasing your armor also increases your shield strength.", 
					"Did you know: When your hypercharge is full (orange) you can use it to fire your hyperattack.", 
					"Did you know: Increasing your rate of fire also increases the shot speed a little.", 
					"Did you know: If you have trouble with enemies following you try to outmaneuver them.", 
					"Did you know: Your secondary weapon can destroy most enemy shots.", 
					"Did you know: The Hunter's rockets have a small area of effect.", 
					"Did you know: The Eagle's bolson shot blasts right through enemy shots.", 
					"Did you know: The Falchion is smaller than the other ships and is more difficult to hit.", 
					"Did you know: Frozen enemies and attacks decrease your movement speed briefly.", 
					"Did you know: Slime enemies and attacks decrease your rate of fire briefly.", 
					"Did you know: You can turn off the swirling black hole in the background in the options menu.", 
					"Did you know: Your hypercharge charges over time and also by killing enemies.", 
					"Did you know: Some enemies are better attacked from behind.", 
					"Did you know: You can briefly enable your hyperdefense, even without a full hypercharge."};
		
		showTip();
		
	}
	/// <summary>
	/// Every cost array must have an entry at the current level, including the capped level,
	/// because the cost label indexes it with the level directly.
	/// </summary>
	public virtual void  UpdateLevels()
	{
		Icons[0].GetComponent<scriptUpgradeIcon>().SetLevel(scriptPlayerUpgrades.shotPrimaryAmountLevel);
		// Concatenation turns the cost entry into a display string, for example 300 becomes "300
		// SC".
		Icons[0].GetComponent<scriptUpgradeIcon>().SetCost(scriptPlayerUpgrades.shotPrimaryAmountCost[scriptPlayerUpgrades.shotPrimaryAmountLevel] + " SC");
		
		Icons[1].GetComponent<scriptUpgradeIcon>().SetLevel(scriptPlayerUpgrades.shotSecondaryAmountLevel);
		Icons[1].GetComponent<scriptUpgradeIcon>().SetCost(scriptPlayerUpgrades.shotSecondaryAmountCost[scriptPlayerUpgrades.shotSecondaryAmountLevel] + " SC");
		
		Icons[2].GetComponent<scriptUpgradeIcon>().SetLevel(scriptPlayerUpgrades.shipSpeedLevel);
		Icons[2].GetComponent<scriptUpgradeIcon>().SetCost(scriptPlayerUpgrades.shipSpeedCost[scriptPlayerUpgrades.shipSpeedLevel] + " SC");
		
		Icons[3].GetComponent<scriptUpgradeIcon>().SetLevel(scriptPlayerUpgrades.shotPrimaryDamageLevel);
		Icons[3].GetComponent<scriptUpgradeIcon>().SetCost(scriptPlayerUpgrades.shotPrimaryDamageCost[scriptPlayerUpgrades.shotPrimaryDamageLevel] + " SC");
		
		Icons[4].GetComponent<scriptUpgradeIcon>().SetLevel(scriptPlayerUpgrades.shotSecondaryDamageLevel);
		Icons[4].GetComponent<scriptUpgradeIcon>().SetCost(scriptPlayerUpgrades.shotSecondaryDamageCost[scriptPlayerUpgrades.shotSecondaryDamageLevel] + " SC");
		
		Icons[5].GetComponent<scriptUpgradeIcon>().SetLevel(scriptPlayerUpgrades.shipHealthLevel);
		Icons[5].GetComponent<scriptUpgradeIcon>().SetCost(scriptPlayerUpgrades.shipHealthCost[scriptPlayerUpgrades.shipHealthLevel] + " SC");
		
		Icons[6].GetComponent<scriptUpgradeIcon>().SetLevel(scriptPlayerUpgrades.shotPrimarySpeedLevel);
		Icons[6].GetComponent<scriptUpgradeIcon>().SetCost(scriptPlayerUpgrades.shotPrimarySpeedCost[scriptPlayerUpgrades.shotPrimarySpeedLevel] + " SC");
		
		Icons[7].GetComponent<scriptUpgradeIcon>().SetLevel(scriptPlayerUpgrades.shotSecondarySpeedLevel);
		Icons[7].GetComponent<scriptUpgradeIcon>().SetCost(scriptPlayerUpgrades.shotSecondarySpeedCost[scriptPlayerUpgrades.shotSecondarySpeedLevel] + " SC");
		
		Icons[8].GetComponent<scriptUpgradeIcon>().SetLevel(scriptPlayerUpgrades.hyperAttackLevel);
		Icons[8].GetComponent<scriptUpgradeIcon>().SetCost(scriptPlayerUpgrades.hyperAttackCost[scriptPlayerUpgrades.hyperAttackLevel] + " SC");
		
		// Secondary level 0 means the secondary weapon is still locked. Its damage (4) and rate
		// (7) icons are disabled, and icon 1 becomes the unlock button.
		if (scriptPlayerUpgrades.shotSecondaryAmountLevel == 0)
		{
			Icons[4].GetComponent<scriptUpgradeIcon>().Disable();
			Icons[7].GetComponent<scriptUpgradeIcon>().Disable();
			Icons[1].GetComponent<scriptUpgradeIcon>().SetName("UNLOCK\nSECONDARY\nWEAPON");
		}
		else
		{
			Icons[4].GetComponent<scriptUpgradeIcon>().Enable();
			Icons[7].GetComponent<scriptUpgradeIcon>().Enable();
			Icons[1].GetComponent<scriptUpgradeIcon>().SetName("INCREASE\nSHOTS");
			// The arrows are only hidden here and never re-enabled in this class.
			arrows[0].GetComponent<Renderer>().enabled = false;
			arrows[1].GetComponent<Renderer>().enabled = false;
		}
		
		if (scriptPlayerUpgrades.hyperAttackLevel == 0)
			Icons[8].GetComponent<scriptUpgradeIcon>().SetName("UNLOCK\nHYPERCHARGE");
		else
			Icons[8].GetComponent<scriptUpgradeIcon>().SetName("INCREASE\nHYPERCHARGE");
		
		// Refreshes the description because the selected item's label can change after a purchase,
		// for example from unlock text to upgrade text.
		updateInfoText();
		
		SetGold(GameManager.gold);
	}
	
	public virtual void  Update()
	{
		//******************** INPUT ********************
		LorraraInputManager inputManager = LorraraInputManager.getInstance() ;
		
		bool fire = inputManager.GetButtonO() ;

		// Stick and d-pad are summed, so only the sign matters: any positive value moves right or
		// up, and a stick and d-pad pushing opposite ways can cancel out.
		int  X = inputManager.GetLX() + inputManager.GetDX() ;
		int Y = inputManager.GetLY() + inputManager.GetDY();

		AudioClip  beep = null;
		int  i = 0;
		
		// True while the secondary weapon is locked. Navigation and mouse picking then skip icons
		// 4 and 7.
		bool isSec = (scriptPlayerUpgrades.shotSecondaryAmountLevel == 0) ? true : false;
		
		
		// The mouse can override keyboard or pad selection every frame. Hovering an icon's
		// collider selects it, and a left click in the same frame counts as fire.
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		//raycast hit
		if (Physics.Raycast(ray, out hit)) 
		{
			for (i = 0; i < Icons.Length; i++)
			{
				// Locked secondary icons cannot be hovered or clicked.
				if (isSec && (i == 4 || i == 7))
				{continue;}
				if (hit.collider.name == Icons[i].name)
				{
					inputManager.CursorOn();
					selectedItem=i;
					updateInfoText();
					if (Input.GetMouseButtonDown(0))
						fire =  true ;
				}
			}
			// The Continue button is matched by the collider name "Continue" and maps to index 9.
			if (hit.collider.name == "Continue")
			{
				inputManager.CursorOn();
				selectedItem=9;
				updateInfoText();
				if (Input.GetMouseButtonDown(0))
					fire =  true ;
			}
		}
		
		// Only the selected icon fades in and all others fade out, so exactly one grid entry is
		// highlighted, or none when Continue (9) is selected.
		for (i = 0; i < Icons.Length; i++)
			if (selectedItem == i) Icons[i].GetComponent<scriptUpgradeIcon>().FadeIn();
			else Icons[i].GetComponent<scriptUpgradeIcon>().FadeOut();
			
		if (selectedItem == 9) continueGlow.GetComponent<scriptUpgradeContinue>().FadeIn();
		else continueGlow.GetComponent<scriptUpgradeContinue>().FadeOut();
		
		//Right
		if (X > 0 && selectedItem % 3 != 2)
		{
			// Runs only when the column is not 2. From Continue (9 % 3 == 0) it moves to min(10,
			// 8) = 8, the hypercharge icon.
			selectedItem = Mathf.Min(selectedItem + 1, 8);
			
			// With the secondary weapon locked, moving right from 3 jumps over 4 to 5, and from 6
			// over 7 to 8.
			if (isSec && selectedItem == 4) selectedItem = 5;
			if (isSec && selectedItem == 7) selectedItem = 8;
			
			beep = Resources.Load("menu_move") as AudioClip;
			this.GetComponent<AudioSource>().PlayOneShot(beep, AudioListener.volume);
			
			updateInfoText();
		}
		//Left
		else if (X < 0 && selectedItem % 3 != 0)
		{
			// With the secondary weapon locked, moving left from 5 lands on 3 and from 8 on 6.
			// Continue (9) is column 0, so left does nothing there.
			selectedItem = Mathf.Max(selectedItem - 1, 0);
			
			if (isSec && selectedItem == 4) selectedItem = 3;
			if (isSec && selectedItem == 7) selectedItem = 6;
			
			beep = Resources.Load("menu_move") as AudioClip;
			this.GetComponent<AudioSource>().PlayOneShot(beep, AudioListener.volume);
			
			updateInfoText();
		}
		//Down
		if (Y < 0 && selectedItem < 9)
		{
			// Runs independently of the horizontal branch, so a diagonal can move both ways in one
			// frame. Any bottom-row icon moves down to min(x + 3, 9) = 9, Continue.
			selectedItem = Mathf.Min(selectedItem + 3, 9);
			
			// With the secondary weapon locked, moving down from 1 would land on 4 and is sent
			// back to 1, so the selection stays put but the move sound still plays.
			if (isSec && selectedItem == 4) selectedItem = 1;
			
			beep = Resources.Load("menu_move") as AudioClip;
			this.GetComponent<AudioSource>().PlayOneShot(beep, AudioListener.volume);
			
			updateInfoText();
		}
		//Up
		else if (Y > 0 && selectedItem > 2)
		{
			// From Continue, 9 − 3 = 6 selects the primary rate-of-fire icon. The top row (0–2)
			// cannot move up.
			selectedItem = Mathf.Max(selectedItem - 3, 0);
			
			beep = Resources.Load("menu_move") as AudioClip;
			this.GetComponent<AudioSource>().PlayOneShot(beep, AudioListener.volume);
			
			updateInfoText();
		}
		
		//Fire Input
		if (fire) BuyItem();
		
		
		//******************** BACKGROUND ANIMATION ********************
		t += Time.deltaTime * 2;
		// Bobs the background by ±0.05 around (0, 1) at z 3.95. Because t grows at twice real
		// time, x repeats about every 10.5 s (2π / 0.6) and y about every 7.9 s (2π / 0.8).
		BG.position = new  Vector3(0 + Mathf.Cos(t * 0.3f) * 0.05f, 1 + Mathf.Sin(t*0.4f) * 0.05f, 3.95f );
	}
	
	
	/// <summary>
	/// Sets the bottom description for the current selection. Items 1 and 8 show unlock text while
	/// their level is 0.
	/// </summary>
	public virtual void  updateInfoText()
	{
		if (selectedItem == 0) infoText.GetComponent<TextMesh>().text = "Adds one additional shot.";
		if (selectedItem == 1)
		{
			if (scriptPlayerUpgrades.shotSecondaryAmountLevel == 0)
				infoText.GetComponent<TextMesh>().text = "Unlocks your secondary weapon.\nSlower but more powerful.";
			else 
				infoText.GetComponent<TextMesh>().text = "Adds one additional shot.";
		}
		if (selectedItem == 2) infoText.GetComponent<TextMesh>().text = "Increases your movement \nand turning speed.";
		if (selectedItem == 3) infoText.GetComponent<TextMesh>().text = "Increases primary damage.\nAlso increases shot size slightly.";
		if (selectedItem == 4) infoText.GetComponent<TextMesh>().text = "Increases secondary damage.\nAlso increases shot size slightly.";
		if (selectedItem == 5) infoText.GetComponent<TextMesh>().text = "Increases maximum hit points\nand shield capacity slightly.";
		if (selectedItem == 6) infoText.GetComponent<TextMesh>().text = "Increases rate of fire.\nAlso increases shot speed slightly.";
		if (selectedItem == 7) infoText.GetComponent<TextMesh>().text = "Increases rate of fire.\nAlso increases shot speed slightly.";
		if (selectedItem == 8) 
		{
			if (scriptPlayerUpgrades.hyperAttackLevel == 0)
				infoText.GetComponent<TextMesh>().text = "Unlocks your hypercharge.\nUse offensively or defensively.";
			else 
				infoText.GetComponent<TextMesh>().text = "Increases charge rate and strength.";
		}
		if (selectedItem == 9) infoText.GetComponent<TextMesh>().text = "Continue to next level";
	}
	
	/// <summary>
	/// Handles the fire action for the current selection. Continue (9) loads "sceneGame". Icons 0–8
	/// buy one level of their upgrade if they are under the cap and the gold covers the cost.
	/// </summary>
	public virtual void  BuyItem()
	{
		AudioClip beep = null;
		int cost = 0;
		// The selection is not reset here, so the checks below still run for this call.
		if (selectedItem == 9) Application.LoadLevel("sceneGame");
		if (selectedItem == 0)
		{
			// The cost is read for the current level before the cap check, so the cost array needs
			// an entry at the capped level too. The value is converted to a string and parsed back
			// to int.
			cost = Int32.Parse(Convert.ToString(scriptPlayerUpgrades.shotPrimaryAmountCost[scriptPlayerUpgrades.shotPrimaryAmountLevel]));
			// Example: with gold 500 and a cost of 300 at level 2, the level becomes 3 and gold
			// becomes 200. If gold is below the cost, nothing changes and no sound plays.
			if (scriptPlayerUpgrades.shotPrimaryAmountLevel < 5 && GameManager.gold >= cost)
			{
				scriptPlayerUpgrades.shotPrimaryAmountLevel++;
				GameManager.gold-=cost;
				
				// Redraws every icon and the gold readout, and moves this icon's cost label to the
				// next level's price.
				UpdateLevels();
				beep = Resources.Load("menu_yes") as AudioClip;
				this.GetComponent<AudioSource>().PlayOneShot(beep, AudioListener.volume);
			}
		}
		if (selectedItem == 1)
		{
			cost = Int32.Parse(Convert.ToString(scriptPlayerUpgrades.shotSecondaryAmountCost[scriptPlayerUpgrades.shotSecondaryAmountLevel]));
			if (scriptPlayerUpgrades.shotSecondaryAmountLevel < 3 && GameManager.gold >= cost)
			{
				scriptPlayerUpgrades.shotSecondaryAmountLevel++;
				GameManager.gold-=cost;
				
				UpdateLevels();
				beep = Resources.Load("menu_yes") as AudioClip;
				this.GetComponent<AudioSource>().PlayOneShot(beep, AudioListener.volume);
			}
		}
		if (selectedItem == 2)
		{
			cost = Int32.Parse(Convert.ToString(scriptPlayerUpgrades.shipSpeedCost[scriptPlayerUpgrades.shipSpeedLevel]));
			if (scriptPlayerUpgrades.shipSpeedLevel < 3 && GameManager.gold >= cost)
			{
				scriptPlayerUpgrades.shipSpeedLevel++;
				GameManager.gold-=cost;
				
				UpdateLevels();
				beep = Resources.Load("menu_yes") as AudioClip;
				this.GetComponent<AudioSource>().PlayOneShot(beep, AudioListener.volume);
			}
		}
		if (selectedItem == 3)
		{
			cost = Int32.Parse(Convert.ToString(scriptPlayerUpgrades.shotPrimaryDamageCost[scriptPlayerUpgrades.shotPrimaryDamageLevel]));
			if (scriptPlayerUpgrades.shotPrimaryDamageLevel < 5 && GameManager.gold >= cost)
			{
				scriptPlayerUpgrades.shotPrimaryDamageLevel++;
				GameManager.gold-=cost;
				
				UpdateLevels();
				beep = Resources.Load("menu_yes") as AudioClip;
				this.GetComponent<AudioSource>().PlayOneShot(beep, AudioListener.volume);
			}
		}
		if (selectedItem == 4)
		{
			cost = Int32.Parse(Convert.ToString(scriptPlayerUpgrades.shotSecondaryDamageCost[scriptPlayerUpgrades.shotSecondaryDamageLevel]));
			if (scriptPlayerUpgrades.shotSecondaryDamageLevel < 3 && GameManager.gold >= cost)
			{
				scriptPlayerUpgrades.shotSecondaryDamageLevel++;
				GameManager.gold-=cost;
				
				UpdateLevels();
				beep = Resources.Load("menu_yes") as AudioClip;
				this.GetComponent<AudioSource>().PlayOneShot(beep, AudioListener.volume);
			}
		}
		if (selectedItem == 5)
		{
			cost = Int32.Parse(Convert.ToString(scriptPlayerUpgrades.shipHealthCost[scriptPlayerUpgrades.shipHealthLevel]));
			if (scriptPlayerUpgrades.shipHealthLevel < 5 && GameManager.gold >= cost)
			{
				scriptPlayerUpgrades.shipHealthLevel++;
				GameManager.gold-=cost;
				
				UpdateLevels();
				beep = Resources.Load("menu_yes") as AudioClip;
				this.GetComponent<AudioSource>().PlayOneShot(beep, AudioListener.volume);
			}
		}
		if (selectedItem == 6)
		{
			cost = Int32.Parse(Convert.ToString(scriptPlayerUpgrades.shotPrimarySpeedCost[scriptPlayerUpgrades.shotPrimarySpeedLevel]));
			if (scriptPlayerUpgrades.shotPrimarySpeedLevel < 5 && GameManager.gold >= cost)
			{
				scriptPlayerUpgrades.shotPrimarySpeedLevel++;
				GameManager.gold-=cost;
				
				UpdateLevels();
				beep = Resources.Load("menu_yes") as AudioClip;
				this.GetComponent<AudioSource>().PlayOneShot(beep, AudioListener.volume);
			}
		}
		if (selectedItem == 7)
		{
			cost = Int32.Parse(Convert.ToString(scriptPlayerUpgrades.shotSecondarySpeedCost[scriptPlayerUpgrades.shotSecondarySpeedLevel]));
			if (scriptPlayerUpgrades.shotSecondarySpeedLevel < 3 && GameManager.gold >= cost)
			{
				scriptPlayerUpgrades.shotSecondarySpeedLevel++;
				GameManager.gold-=cost;
				
				UpdateLevels();
				beep = Resources.Load("menu_yes") as AudioClip;
				this.GetComponent<AudioSource>().PlayOneShot(beep, AudioListener.volume);
			}
		}
		if (selectedItem == 8)
		{
			cost = Int32.Parse(Convert.ToString(scriptPlayerUpgrades.hyperAttackCost[scriptPlayerUpgrades.hyperAttackLevel]));
			if (scriptPlayerUpgrades.hyperAttackLevel < 3 && GameManager.gold >= cost)
			{
				scriptPlayerUpgrades.hyperAttackLevel++;
				GameManager.gold-=cost;
				
				UpdateLevels();
				beep = Resources.Load("menu_yes") as AudioClip;
				this.GetComponent<AudioSource>().PlayOneShot(beep, AudioListener.volume);
			}
		}

	}
	
	/// <summary>
	/// The value is shown through string concatenation, so any type works. A null value shows an
	/// empty string.
	/// </summary>
	public virtual void  SetGold(object piValue)
	{
		crystalsText.GetComponent<TextMesh>().text = ""+piValue;
	}
	
	public virtual void  showTip()
	{
		// Random.Range with int arguments excludes the upper bound, so any index from 0 to
		// tips.Length − 1 can be chosen.
		string tip = tips[UnityEngine.Random.Range(0, tips.Length)];
		tipText.GetComponent<TextMesh>().text = tip;
	}
	

}

/*
 * Runs the ship selection screen, where the player picks one of three ships by mouse hover, stick
 * or d-pad. The choice drives the stat bars, the icon highlights and the description texts.
 * changeShipType stores the selection in iSelectedShip along with the target bar values, and
 * Update eases the bars toward those targets every frame. Confirming stores the 1-based ship
 * number in GameManager.shipType and loads the game scene, while button A goes back to the main
 * menu.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class selectMenuScript : MonoBehaviour {
	public Font textFont;
	public TextMesh[] texts;
	public Transform[] bars;
	public float[] barValues;
	public GameObject[] Icons;
	public int iSelectedShip;
	private Ray ray;
	private RaycastHit hit;

	public selectMenuScript() {
		this.iSelectedShip = 1;
		return;
	}

	public virtual void Start() {
		var index = 0;
		var textMesh = default(TextMesh);
		index = 0;
		// Every text starts dim grey. Later steps need texts to hold at least 11 entries and Icons
		// and bars to hold at least 3.
		while (index < ((Array) this.texts).Length) {
			textMesh = this.texts[index];
			((Renderer) textMesh.GetComponent<Renderer>()).material.color = new Color(0.6f, 0.6f, 0.6f, 1f);
			index++;
		}
		// barValues must exist before changeShipType(1) writes into it, and selecting ship 1 here
		// also starts its icon fading in.
		this.barValues = new float[3];
		this.barValues[0] = 0;
		this.barValues[1] = 0;
		this.barValues[2] = 0;
		this.changeShipType(1);
		return;
	}

	public virtual void Update() {
		var inputManager = LorraraInputManager.getInstance();
		// Button A cancels and button O confirms.
		var canceled = inputManager.GetButtonA();
		var button = inputManager.GetButtonO();
		// Stick and d-pad are added together, and only the sign of the sum steers the selection.
		var x = inputManager.GetLX() + inputManager.GetDX();
		var audio = default(AudioClip);
		this.ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		// Hovering over one of the three glow colliders selects that ship on every frame the mouse
		// is over it. A left click confirms while the ray hits any collider.
		if (Physics.Raycast(this.ray, out this.hit)) {
			if (this.hit.collider.name == "glowHunter") {
				this.changeShipType(1);
				inputManager.CursorOn();
			}
			if (this.hit.collider.name == "glowFalchion") {
				this.changeShipType(2);
				inputManager.CursorOn();
			}
			if (this.hit.collider.name == "glowEagle") {
				this.changeShipType(3);
				inputManager.CursorOn();
			}
			if (Input.GetMouseButtonDown(0)) {
				button = true;
			}
		}
		// x is read every frame, so holding a direction moves the selection one ship per frame
		// until it stops at ship 3 or ship 1. The move sound plays only when the selection
		// changes.
		if (x > 0 && this.iSelectedShip < 3) {
			this.changeShipType(this.iSelectedShip + 1);
			audio = Resources.Load("menu_move") as AudioClip;
			((AudioSource) this.GetComponent<AudioSource>()).PlayOneShot(audio, AudioListener.volume);
		} else {
			if (x < 0 && this.iSelectedShip > 1) {
				this.changeShipType(this.iSelectedShip - 1);
				audio = Resources.Load("menu_move") as AudioClip;
				((AudioSource) this.GetComponent<AudioSource>()).PlayOneShot(audio, AudioListener.volume);
			}
		}
		if (button) {
			this.SelectShip();
		}
		if (canceled) {
			Debug.Log("cancel?");
			Application.LoadLevel("sceneMainMenu");
		}
		// Each bar moves a quarter of the remaining way toward barValue × 3.71 every frame.
		// Starting from 0 toward 0.8, it becomes 0.742, then about 1.30.
		var length = this.bars[0].localScale.x - (this.bars[0].localScale.x - this.barValues[0] * 3.71f) / 4f;
		var scale = this.bars[0].localScale;
		scale.x = length;
		this.bars[0].localScale = scale;
		length = this.bars[1].localScale.x - (this.bars[1].localScale.x - this.barValues[1] * 3.71f) / 4f;
		scale = this.bars[1].localScale;
		scale.x = length;
		this.bars[1].localScale = scale;
		length = this.bars[2].localScale.x - (this.bars[2].localScale.x - this.barValues[2] * 3.71f) / 4f;
		scale = this.bars[2].localScale;
		scale.x = length;
		this.bars[2].localScale = scale;
		return;
	}

	/// <summary>
	/// Only 1, 2 and 3 change bars, icons and texts; any other value is still stored in
	/// iSelectedShip and nothing else is updated.
	/// </summary>
	public virtual void changeShipType(int piIndex) {
		if (piIndex == 1) {
			this.barValues[0] = 0.8f;
			this.barValues[1] = 0.55f;
			this.barValues[2] = 0.45f;
			((scriptSelectBG) this.Icons[0].GetComponent(typeof(scriptSelectBG))).FadeIn();
			((scriptSelectBG) this.Icons[1].GetComponent(typeof(scriptSelectBG))).FadeOut();
			((scriptSelectBG) this.Icons[2].GetComponent(typeof(scriptSelectBG))).FadeOut();
			// texts[8] and texts[9] name the ship's weapons, and texts[10] holds its description.
			this.texts[8].text = "SPREAD SHOT\nROCKETS";
			this.texts[9].text = "SWARM ROCKETS\nOMEGA BARRIER";
			this.texts[10].text = "The Hunter is a good allround ship. It has \nmedium speed and great fire power. \nA good choice for beginners.\n\nThe swarm rockets are launched in a ring and \nfly around looking for targets.\n\nThe Omega Barrier recharges your shield and\nreduces damage taken from enemies.";
		}
		else if (piIndex == 2) {
			this.barValues[0] = 0.3f;
			this.barValues[1] = 0.3f;
			this.barValues[2] = 0.9f;
			((scriptSelectBG) this.Icons[0].GetComponent(typeof(scriptSelectBG))).FadeOut();
			((scriptSelectBG) this.Icons[1].GetComponent(typeof(scriptSelectBG))).FadeIn();
			((scriptSelectBG) this.Icons[2].GetComponent(typeof(scriptSelectBG))).FadeOut();
			this.texts[8].text = "LASER\nDEFLECTOR WAVE";
			this.texts[9].text = "ENERGY BEAM\nTIMEWARP SHIELD";
			this.texts[10].text = "The Falchion is quick and dangerous like a\nsharp sword. It deals moderate damage and\nattacks very fast. \n\nThe energy beam hits all enemies in a line.\n\nThe time warp shield slows down all enemies \nand enemy shots within range.";
		}
		else if (piIndex == 3) {
			this.barValues[0] = 0.5f;
			this.barValues[1] = 0.8f;
			this.barValues[2] = 0.3f;
			((scriptSelectBG) this.Icons[0].GetComponent(typeof(scriptSelectBG))).FadeOut();
			((scriptSelectBG) this.Icons[1].GetComponent(typeof(scriptSelectBG))).FadeOut();
			((scriptSelectBG) this.Icons[2].GetComponent(typeof(scriptSelectBG))).FadeIn();
			this.texts[8].text = "PLASMA BOLT\nBOLSON SHOT";
			this.texts[9].text = "PROXIMITY BOMBS\nNANO-REPAIR";
			this.texts[10].text = "The Eagle is heavily armored.\nIt deals a good amount of damage but is very\nslow and sluggish.\n\nThe proximity bombs are laid in a circle around \nyou and explode when enemies come too close.\n\nNano-repair replenishes your health slowly \nover time.";
		}
		this.iSelectedShip = piIndex;
		return;
	}

	public virtual void SelectShip() {
		// The 1-based number is read elsewhere as GameManager.shipType; pickups, for example,
		// index their radius with shipType - 1.
		GameManager.shipType = this.iSelectedShip;
		Application.LoadLevel("sceneGame");
		return;
	}

	public virtual void Main() {}
}

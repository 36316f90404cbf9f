/*
 * Drives one upgrade icon: its name, info, cost and completion texts, a level bar texture, a lock
 * state and a glow that fades. Callers fill the texts and image with the setters, and SetLevel
 * picks the level bar and, at maxLevel, swaps cost and info for the complete text. Init sets the
 * text colors and calls Enable, while Disable and Enable toggle between the locked and normal
 * looks. FadeIn and FadeOut only set a direction that Update follows.
 */
using UnityEngine;

[System.Serializable]
public class scriptUpgradeIcon : MonoBehaviour {
    public Transform costText;
    public Transform glow;
    public Transform infoText;
    public Transform nameText;
	public float alpha;
	public float fade;
	public int maxLevel = 5;
	public int curLevel;
    public Transform completeText;
    public Transform lockIcon;
    public Transform level;
	public string textureName;

    public virtual void Init() {
		nameText.GetComponent<Renderer>().material.color = new Color(0.9f, 0.9f, 0.9f, 1.0f);
		infoText.GetComponent<Renderer>().material.color = new Color(0.7f, 0.7f, 0.7f, 1.0f);
		costText.GetComponent<Renderer>().material.color  = new Color(0.9490196f, 0.9254902f, 0.5882353f, 1.0f);
		completeText.GetComponent<Renderer>().material.color = new Color(0.75686276f, 0.8745098f, 0.20392157f, 1.0f);
		
		
		((TextMesh)completeText.GetComponent(typeof(TextMesh))).text = "UPGRADE\nCOMPLETE";

		// At maxLevel the complete text is left visible, matching what SetLevel shows at the cap.
		if (curLevel < maxLevel) {
	       completeText.GetComponent<Renderer>().enabled = false;
		}

		glow.GetComponent<Renderer>().material.color =  new Color(1, 1, 1, 0);

        Enable();
    }

    public virtual void Start() {
	}

	public virtual void SetName(string ptText) {
		((TextMesh)nameText.GetComponent(typeof(TextMesh))).text = ptText;
	}

	public virtual void SetInfo(string ptText) {
		((TextMesh)infoText.GetComponent(typeof(TextMesh))).text = ptText;
	}

	public virtual void SetCost(string ptText) {
		((TextMesh)costText.GetComponent(typeof(TextMesh))).text = ptText;
	}

	public virtual void SetImage(string ptName) {
		textureName = ptName;
		GetComponent<Renderer>().material.mainTexture = Resources.Load(textureName) as Texture;
	}

	public virtual void SetLevel(int piLevel) {
		curLevel = piLevel;

		// With curLevel 3 and the default maxLevel 5 this loads "upgrade_level_3of5".
		level.GetComponent<Renderer>().material.mainTexture = Resources.Load("upgrade_level_" + curLevel.ToString() + "of" + maxLevel.ToString()) as Texture;

		// Only an exact match counts; a level above maxLevel changes no visibility.
		if (curLevel == maxLevel) {
	       costText.GetComponent<Renderer>().enabled = false;
	       infoText.GetComponent<Renderer>().enabled = false;
	       completeText.GetComponent<Renderer>().enabled = true;
		}
	}

	public virtual void FadeIn() {
		fade = 1.0f;
	}

	public virtual void FadeOut() {
		fade = -1.0f;
	}

	public virtual void Disable() {
        lockIcon.GetComponent<Renderer>().enabled = true;

        GetComponent<Renderer>().material.color = new Color(0.4f, 0.4f, 0.4f, 0.5f);
		nameText.GetComponent<Renderer>().material.color = new Color(0.4f, 0.4f, 0.4f, 1.0f);

		// textureName is left untouched so Enable can restore the real image.
		GetComponent<Renderer>().material.mainTexture = Resources.Load("upgrade_icon_black") as Texture;
		costText.GetComponent<Renderer>().enabled = false;
	}

	public virtual void Enable() {
        lockIcon.GetComponent<Renderer>().enabled = false;

		GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		nameText.GetComponent<Renderer>().material.color = new Color(0.9f, 0.9f, 0.9f, 1.0f);

		// Restores the image stored by SetImage; cost reappears only below maxLevel, so a maxed
		// icon stays without a price.
		GetComponent<Renderer>().material.mainTexture = Resources.Load(textureName) as Texture;

		if (curLevel < maxLevel) {
       		costText.GetComponent<Renderer>().enabled = true;
		}
	}

	public virtual void Update() {
		// Glow fades in at 8 per second (0.125 s) and out at 4 (0.25 s), then fade resets to 0 so
		// Update does nothing more.
		if ((fade == 1.0f) && (alpha < 1.0f)) {
			alpha = Mathf.Min( (alpha + (8.0f * Time.deltaTime)), 1.0f);

			glow.GetComponent<Renderer>().material.color = new Color(1, 1, 1, alpha);

			if (alpha >= 1.0f) {
				fade = 0;
			}
		}
		else if ((fade == -1.0f) && (alpha > 0.0f)) {
			alpha = Mathf.Max( (alpha - (4.0f * Time.deltaTime)), 0.0f);

			glow.GetComponent<Renderer>().material.color = new Color(1, 1, 1, alpha);

			if (alpha <= 0.0f) {
				fade = 0;
			}
		}
	}
}

/*
 * Fades the renderer's white tint: FadeIn or FadeOut sets a direction, and Update moves alpha each
 * frame until it reaches its limit.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class scriptUpgradeContinue : MonoBehaviour {
    public float alpha;
	public float fade;

    public virtual void Start() {
		GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
    }

	public virtual void FadeIn() {
		fade = 1.0f;
	}

	public virtual void FadeOut() {
		fade = -1.0f;
	}

	public virtual void Update() {
		// In takes 0.125 s at 8 per second, out 0.25 s at 4; resetting fade to 0 at the limit
		// stops further recoloring.
		if ((fade == 1.0f) && (alpha < 1.0f)) {
			alpha = Mathf.Min( (alpha + (8.0f * Time.deltaTime)), 1.0f);
			GetComponent<Renderer>().material.color = new Color(1, 1, 1, alpha);

			if (alpha >= 1.0f) {
				fade = 0;
			}
		}
		else if ((fade == -1.0f) && (alpha > 0.0f)) {
			alpha = Mathf.Max( (alpha - (4.0f * Time.deltaTime)), 0.0f);
			GetComponent<Renderer>().material.color = new Color(1, 1, 1, alpha);

			if (alpha <= 0.0f) {
				fade = 0;
			}
		}
	}
}

/*
 * Fades a ship icon, its glow and its label between hidden and highlighted. FadeIn and FadeOut
 * only set a direction. Update steps alpha each frame and sets fade back to 0 when alpha reaches 1
 * or 0, so a finished fade makes no further material updates.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class scriptSelectBG : MonoBehaviour {
	public float alpha;
	public float fade;
	public TextMesh text;
	public Transform glow;

	public virtual void Start() {
		((Renderer) this.GetComponent<Renderer>()).material.color = new Color(1f, 1f, 1f, 0f);
		return;
	}

	public virtual void FadeIn() {
		this.fade = 1;
		return;
	}

	public virtual void FadeOut() {
		this.fade = -1;
		return;
	}

	public virtual void Update() {
		if (this.fade == 1 && (!(this.alpha >= 1))) {
			// Fading in runs at 8 per second, about 0.125 s in all, and fading out at 4 per
			// second. The label's grey goes from 0.7 at alpha 0 to about 1.03 at alpha 1, and the
			// label stays opaque throughout.
			this.alpha = Mathf.Min(this.alpha + 8 * Time.deltaTime, 1f);
			((Renderer) this.GetComponent<Renderer>()).material.color = new Color(1f, 1f, 1f, (float) this.alpha);
			((Renderer) this.glow.GetComponent<Renderer>()).material.color = new Color(1f, 1f, 1f, (float) this.alpha);
			((Renderer) this.text.GetComponent<Renderer>()).material.color = new Color(
				(float) (0.7f + this.alpha / 3f),
				(float) (0.7f + this.alpha / 3f),
				(float) (0.7f + this.alpha / 3f),
				1f
			);
			if (!(this.alpha < 1)) {
				this.fade = 0;
			}
		}
		else {
			if (this.fade == -1 && (!(this.alpha <= 0))) {
				this.alpha = Mathf.Max(this.alpha - 4 * Time.deltaTime, 0f);
				((Renderer) this.GetComponent<Renderer>()).material.color = new Color(1f, 1f, 1f, (float) this.alpha);
				((Renderer) this.glow.GetComponent<Renderer>()).material.color = new Color(1f, 1f, 1f, (float) this.alpha);
				((Renderer) this.text.GetComponent<Renderer>()).material.color = new Color(
					(float) (0.7f + this.alpha / 3f),
					(float) (0.7f + this.alpha / 3f),
					(float) (0.7f + this.alpha / 3f),
					1f
				);
				if (!(this.alpha > 0)) {
					this.fade = 0;
				}
			}
		}
		return;
	}

	public virtual void Main() {}
}

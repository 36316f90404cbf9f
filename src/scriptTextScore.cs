/*
 * Shows a pale cyan score label and black shadow that rise along world Z, fade, and are destroyed
 * one second after Start; setValue puts the value's text in both.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class scriptTextScore : MonoBehaviour {
	public GameObject shadow;
	private float alpha = 2;
	
	/// <summary>
	/// No color is set here; the first Update assigns it, with alpha clamped to full.
	/// </summary>
	public virtual void Start() {
		Invoke("Die", 1.0f);
	}

	public virtual void Update() {
		transform.Translate(0, 0, 1.5f * Time.deltaTime, Space.World);
		alpha -= Time.deltaTime * 2;

		float localAlpha = Mathf.Min(alpha, 1.0f);

		GetComponent<Renderer>().material.color = new Color(0.8f, 1.0f, 1.0f, 1.0f * localAlpha);
		shadow.GetComponent<Renderer>().material.color = new Color(0, 0, 0, 0.5f * localAlpha);
	}

	public virtual void setValue(object ptValue) {
		TextMesh tm;
		tm = (TextMesh)gameObject.GetComponent(typeof (TextMesh));
		tm.text = ptValue.ToString();

		tm = (TextMesh)shadow.GetComponent(typeof (TextMesh));
		tm.text = ptValue.ToString();
	}

	public virtual void Die() {
		Destroy(gameObject);
	}
}

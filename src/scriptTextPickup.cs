/*
 * Shows a yellow "+ value" label and black shadow that rise along world Z, fade out and are
 * destroyed one second after Start.
 */
using UnityEngine;

[System.Serializable]
public class scriptTextPickup : MonoBehaviour {
	public GameObject shadow;
	private float alpha = 2;
	
	public virtual void Start() {
		GetComponent<Renderer>().material.color = new Color(1.0f, 0.9f, 0.2f, 1.0f);
		Invoke("Die", 1.0f);
	}

	public virtual void Update() {
		transform.Translate(0, 0, 1.5f * Time.deltaTime, Space.World);
		// Alpha falls 2 per second from 2, so after clamping the label stays opaque for 0.5 s and
		// reaches 0 as Die runs.
		alpha -= Time.deltaTime * 2;

		float localAlpha = Mathf.Min(alpha, 1.0f);

		GetComponent<Renderer>().material.color = new Color(1.0f, 0.9f, 0.2f, 1.0f * localAlpha);
		shadow.GetComponent<Renderer>().material.color = new Color(0, 0, 0, 0.5f * localAlpha);
	}

	public virtual void setValue(object ptValue) {
		TextMesh tm;
		tm = (TextMesh)gameObject.GetComponent(typeof (TextMesh));
		tm.text = "+ " + ptValue;

		tm = (TextMesh)shadow.GetComponent(typeof (TextMesh));
		tm.text = "+ " + ptValue;
	}

	public virtual void Die() {
		Destroy(gameObject);
	}
}

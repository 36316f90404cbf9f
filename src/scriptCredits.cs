/*
 * Plays the credits music and shows the version as the stored integer divided by 100, so 105 reads
 * "v. 1.05". It returns to the main menu on the back button, or while the left mouse button is
 * held over the back text.
 */
using System;
using UnityEngine;

[Serializable]
public class scriptCredits : MonoBehaviour
{
	public Transform VersionText;

	private Ray ray;

	private RaycastHit hit;

	public virtual void Start()
	{
		MusicManager.getInstance().PlayCredits();
		int version = StatsManager.getInstance().version;
		((TextMesh)VersionText.GetComponent(typeof(TextMesh))).text = "BLACK HOLE (v. " + version / 100f + ")";
	}

	public virtual void Update()
	{
		LorraraInputManager instance = LorraraInputManager.getInstance();
		bool backPressed = instance.GetButtonA();
		bool confirmPressed = instance.GetButtonO();
		int stickX = instance.GetLX() + instance.GetDX();
		int stickY = instance.GetLY() + instance.GetDY();
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(ray, out hit) && hit.collider.name == "Backtext")
		{
			instance.CursorOn();
			if (Input.GetMouseButton(0))
			{
				backPressed = true;
			}
		}
		if (backPressed)
		{
			Application.LoadLevel("sceneMainMenu");
		}
	}

	public virtual void Main()
	{
	}
}

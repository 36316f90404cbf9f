/*
 * Shows the final score from GameManager at the end of a demo run. On the back button or a click
 * on the back text, it hands control to GameManager.Reset with the main menu scene.
 */
using System;
using UnityEngine;

[Serializable]
public class scriptDemoEnd : MonoBehaviour
{
	public Transform scoreText;

	public string nameString = string.Empty;

	public TouchScreenKeyboard keyboard;

	public Transform nameText;

	public string state = "none";

	public Transform textSubmit;

	public Transform textName;

	public Transform buttonY;

	public Transform buttonU;

	public Transform textSent;

	public Transform textError;

	public Transform[] texts;

	private Ray ray;

	private RaycastHit hit;

	public virtual void Start()
	{
		((TextMesh)scoreText.GetComponent(typeof(TextMesh))).text = GameManager.score.ToString();
	}

	public virtual void Update()
	{
		LorraraInputManager instance = LorraraInputManager.getInstance();
		bool buttonODown = instance.GetButtonO();
		bool backPressed = instance.GetButtonA();
		bool ubuttonDown = instance.GetButtonU();
		instance.GetButtonY();
		instance.GetLX();
		instance.GetDX();
		instance.GetLY();
		instance.GetDY();
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(ray, out hit) && hit.collider.name == "Backtext")
		{
			instance.CursorOn();
			// This reacts on the frame the mouse button goes down, not on every frame it is held.
			if (Input.GetMouseButtonDown(0))
			{
				backPressed = true;
			}
		}
		if (backPressed)
		{
			GameManager.getInstance().Reset("sceneMainMenu");
		}
	}

	public virtual void Main()
	{
	}
}

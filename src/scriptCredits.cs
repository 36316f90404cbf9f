using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class scriptCredits : MonoBehaviour
{
	public Transform VersionText;

	private Ray ray;

	private RaycastHit hit;

	/// <summary>
	/// The stored version is an integer of hundredths; 123 shows as "BLACK HOLE (v. 1.23)".
	/// </summary>
	public virtual void Start()
	{
		MusicManager.getInstance().PlayCredits();
		int num = StatsManager.getInstance().version;
		((TextMesh)VersionText.GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("BLACK HOLE (v. ", num / 100f), ")");
	}

	public virtual void Update()
	{
		LorraraInputManager instance = LorraraInputManager.getInstance();
		bool backPressed = instance.GetButtonA();
		bool confirmPressed = instance.GetButtonO();
		int num = instance.GetLX() + instance.GetDX();
		int num2 = instance.GetLY() + instance.GetDY();
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(ray, out hit) && hit.collider.name == "Backtext")
		{
			instance.CursorOn();
			// A held button counts, not just a fresh press, so the scene changes on the first
			// frame the mouse is down over "Backtext".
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

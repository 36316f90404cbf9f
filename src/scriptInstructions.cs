/*
 * Shows a two-page instruction screen. Clicking the background or the next text, or the GetButtonO
 * input, flips pages, and the back text or A returns to the main menu.
 */
using UnityEngine;

[System.Serializable]
public  class scriptInstructions : MonoBehaviour {
	public Transform screen1;
	public Transform screen2;
	
	private Ray ray;
	private RaycastHit hit;
	
	public virtual void  Start (){
		// Hiding screen2 here leaves one page up. Toggling both renderers together then swaps
		// which page shows.
		screen2.GetComponent<Renderer>().enabled = false;
	}
	
	public virtual void  Update (){
		LorraraInputManager lcInputMgr = LorraraInputManager.getInstance();
		bool bButtonA = lcInputMgr.GetButtonA();
		bool bButtonF = lcInputMgr.GetButtonO();
		int iHorizontal = lcInputMgr.GetLX() + lcInputMgr.GetDX();
		int iVertical = lcInputMgr.GetLY() + lcInputMgr.GetDY();
		
		ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		if(Physics.Raycast (ray, out hit)){
			if(hit.collider.name=="Backtext") {
				lcInputMgr.CursorOn();
				if (Input.GetMouseButtonDown(0) ) {
					bButtonA = true;
				}
			}
			
			// The background planes flip pages too, but unlike the text buttons they do not turn
			// the cursor on.
			if(hit.collider.name=="BGPlane" || hit.collider.name=="BGPlane2" ) {
				if (Input.GetMouseButtonDown(0) ) {
					bButtonF = true;
				}
			}
			if(hit.collider.name=="Nexttext") {
				lcInputMgr.CursorOn();
				if (Input.GetMouseButtonDown(0) ) {
					bButtonF = true;
				}
			}
			
		}
				
		if (bButtonA) {
			Application.LoadLevel("sceneMainMenu");
		} 
		
		if (bButtonF) {
			screen1.GetComponent<Renderer>().enabled = !screen1.GetComponent<Renderer>().enabled;
			screen2.GetComponent<Renderer>().enabled = !screen2.GetComponent<Renderer>().enabled;
		} 
		
		
	}
}

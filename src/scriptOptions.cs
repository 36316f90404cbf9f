/*
 * Runs the options menu, which edits resolution (1 to 3), background mode (0 to 3), volume (0 to
 * 100 in steps of ten) and statistics (0 or 1). These values are written to the option manager
 * only on accept. Hovering a named collider selects its row and clicking it sets a value.
 * Horizontal input steps the value of the selected row, while vertical input moves the selection.
 * Every frame the colours are redrawn from these values and the volume is applied to the audio
 * listener, so changes are heard before they are saved; cancel restores the saved volume.
 */
using UnityEngine;

[System.Serializable]
public  class scriptOptions : MonoBehaviour {
	public Transform[] optionResolution;
	public Transform[] optionBackground;
	public Transform[] optionVolume;
	public Transform[] optionStatistics;
	
	public int iResolution = 2;
	public int iBackground;
	public int iSelectedOption;
	public int iVolume = 100;
	public int iStatistics = 1;
	
	private Ray ray;
	private RaycastHit hit;
	
	public virtual void  Start (){
		OptionManager lcOptMgr = OptionManager.getInstance();
		
		iResolution = lcOptMgr.iResolution;
		iBackground = lcOptMgr.iBackgroundMode;
		iStatistics = lcOptMgr.iStatistics;
		// The listener volume is rounded to a multiple of ten so the steps below stay on the 0 to
		// 100 grid: 0.73 becomes 7.3, then 7, then 70.
		iVolume = (int) Mathf.Round(AudioListener.volume*10) * 10;
	}
	
	public virtual void  Update (){
		LorraraInputManager lcInputMgr = LorraraInputManager.getInstance();
		bool bButtonA = lcInputMgr.GetButtonA();
		bool bButtonF = lcInputMgr.GetButtonO();
		int iHorizontal = lcInputMgr.GetLX() + lcInputMgr.GetDX();
		int iVertical = lcInputMgr.GetLY() + lcInputMgr.GetDY();
		
		//test for mouse-button
		ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		if(Physics.Raycast (ray, out hit)){
			
			if(hit.collider.name=="textResolution1") {
				iSelectedOption = 0;
				lcInputMgr.CursorOn();
			}
			
			if(hit.collider.name=="textResolution2") {
				iSelectedOption = 0;
				lcInputMgr.CursorOn();
			}
			
			if(hit.collider.name=="textResolution3") {
				iSelectedOption = 0;
				lcInputMgr.CursorOn();
			}
			
			if(hit.collider.name=="textBackground0") {
				iSelectedOption = 1;
				lcInputMgr.CursorOn();
			}
			
			if(hit.collider.name=="textBackground1") {
				iSelectedOption = 1;
				lcInputMgr.CursorOn();
			}
			
			if(hit.collider.name=="textBackground2") {
				iSelectedOption = 1;
				lcInputMgr.CursorOn();
			}
			
			if(hit.collider.name=="textBackground3") {
				iSelectedOption = 1;
				lcInputMgr.CursorOn();
			}
			
			if(hit.collider.name=="ArrowLeft") {
				iSelectedOption = 2;
				lcInputMgr.CursorOn();
			}
			
			if(hit.collider.name=="ArrowRight") {
				iSelectedOption = 2;
				lcInputMgr.CursorOn();
			}
			
			if(hit.collider.name=="textVolume1") {
				iSelectedOption = 2;
				lcInputMgr.CursorOn();
			}
			
			if(hit.collider.name=="textStatistics1") {
				iSelectedOption = 3;
				lcInputMgr.CursorOn();
			}
			
			if(hit.collider.name=="textStatistics2") {
				iSelectedOption = 3;
				lcInputMgr.CursorOn();
			}
			
			// Hovering only selects a row. Values change on the frame the button is pressed, and
			// the volume arrows respect the 0 and 100 bounds.
			if (Input.GetMouseButtonDown(0)) {
				if(hit.collider.name=="textResolution1") {
					iResolution = 1;
				}
				if(hit.collider.name=="textResolution2") {
					iResolution = 2;
				}
				if(hit.collider.name=="textResolution3") {
					iResolution = 3;
				}
				if(hit.collider.name=="textBackground0") {
					iBackground = 0;
				}
				if(hit.collider.name=="textBackground1") {
					iBackground = 1;
				}
				if(hit.collider.name=="textBackground2") {
					iBackground = 2;
				}
				if(hit.collider.name=="textBackground3") {
					iBackground = 3;
				}
				if(hit.collider.name=="ArrowLeft" && iVolume>0) {
					iVolume -= 10;
				}
				if(hit.collider.name=="ArrowRight" && iVolume<100) {
					iVolume += 10;
				}
				if(hit.collider.name=="textStatistics1") {
					iStatistics = 0;
				}
				
				if(hit.collider.name=="textStatistics2") {
					iStatistics = 1;
				}
			}
			
			if(hit.collider.name=="Accept") {
				lcInputMgr.CursorOn();
				if (Input.GetMouseButtonDown(0) ) {
					bButtonF = true;
				}
			}
			
			if(hit.collider.name=="Cancel") {
				lcInputMgr.CursorOn();
				if (Input.GetMouseButtonDown(0) ) {
					bButtonA = true;
				}
			}
			
		}
		
		if (bButtonA) {
			// The saved volume comes back; the end of Update applies it to the listener.
			iVolume = (int) Mathf.Round(OptionManager.getInstance().iSoundVolume*100);
			Application.LoadLevel("sceneMainMenu");
		} 
		
		if (bButtonF) {
			saveChanges();
		}
		
		// Move Option - Right
		if (iHorizontal>0) { 
			// Each frame with positive horizontal input steps the selected value once, stopping at
			// its upper bound.
			if (iSelectedOption == 0 && iResolution<3) {
				iResolution ++;
			}
			if (iSelectedOption == 1 && iBackground<3) {
				iBackground ++;
			}
			if (iSelectedOption == 2 && iVolume<100) {
				iVolume += 10;
			}
			if (iSelectedOption == 3 && iStatistics<1) {
				iStatistics ++;
			}
		}
		
		// Move Option - Left
		if (iHorizontal<0) { 
			if (iSelectedOption == 0 && iResolution>1) {
				iResolution --;
			}
			if (iSelectedOption == 1 && iBackground>0) {
				iBackground --;
			}
			if (iSelectedOption == 2 && iVolume>0) {
				iVolume -= 10;
			}
			if (iSelectedOption == 3 && iStatistics>0) {
				iStatistics --;
			}
		}
		
		//Select next option
		if (iVertical<0 && iSelectedOption<3) { 
			// Negative vertical input moves the selection down one row, stopping at row 3,
			// statistics.
			iSelectedOption ++;
		}
		
		//Select prev Option
		if (iVertical>0 && iSelectedOption>0) { 
			// Positive vertical input moves the selection back up, stopping at row 0, resolution.
			iSelectedOption --;
		}
		
		//Reset all colors
		int i;
		// Every option element is first greyed. Then the label at index 0 of each array and the
		// current choice are set to white.
		for (i=0; i<optionResolution.Length; i++) {
			optionResolution[i].GetComponent<Renderer>().material.color =  new Color(0.5f, 0.5f, 0.5f, 1f);
		}
		
		for (i=0; i<optionBackground.Length; i++) {
			optionBackground[i].GetComponent<Renderer>().material.color =  new Color(0.5f, 0.5f, 0.5f, 1f);
		}
		
		for (i=0; i<optionVolume.Length; i++) {
			optionVolume[i].GetComponent<Renderer>().material.color =  new Color(0.5f, 0.5f, 0.5f, 1f);
		}
		
		for (i=0; i<optionStatistics.Length; i++) {
			optionStatistics[i].GetComponent<Renderer>().material.color =  new Color(0.5f, 0.5f, 0.5f, 1f);
		}
		
		
		//Hilight text and selection
		optionResolution[0].GetComponent<Renderer>().material.color = new Color( 1f, 1f, 1f, 1f);
		// Resolution values start at 1, so they index the array directly. Background and
		// statistics start at 0, so they are offset by one to skip the label. The arrays therefore
		// need at least 4, 5, 2 and 3 entries for resolution, background, volume and statistics.
		optionResolution[iResolution].GetComponent<Renderer>().material.color = new Color( 1f, 1f, 1f, 1f);
		
		optionBackground[0].GetComponent<Renderer>().material.color = new Color( 1f, 1f, 1f, 1f);
		optionBackground[iBackground+1].GetComponent<Renderer>().material.color = new Color( 1f, 1f, 1f, 1f);
		
		optionBackground[0].GetComponent<Renderer>().material.color = new Color( 1f, 1f, 1f, 1f);
		optionBackground[iBackground+1].GetComponent<Renderer>().material.color = new Color( 1f, 1f, 1f, 1f);
		
		optionVolume[0].GetComponent<Renderer>().material.color = new Color( 1f, 1f, 1f, 1f);
		optionVolume[1].GetComponent<Renderer>().material.color = new Color( 1f, 1f, 1f, 1f);
		
		optionStatistics[0].GetComponent<Renderer>().material.color = new Color( 1f, 1f, 1f, 1f);
		optionStatistics[iStatistics+1].GetComponent<Renderer>().material.color = new Color( 1f, 1f, 1f, 1f);
		
		((TextMesh)optionVolume[1].GetComponent(typeof(TextMesh))).text = iVolume.ToString();
		// Setting the listener only when it differs still applies every volume step or cancel
		// restore in the same frame.
		if (AudioListener.volume != iVolume/100.0f ) {
			AudioListener.volume = iVolume/100.0f;
		}
		
	}
	
	/// <summary>
	/// Applies and stores all four values, asks the option manager to save them, switches to the
	/// chosen full-screen resolution and returns to the main menu.
	/// </summary>
	public virtual void  saveChanges (){
		AudioListener.volume = iVolume/100.0f;
		OptionManager.getInstance().iResolution = iResolution;
		OptionManager.getInstance().iBackgroundMode = iBackground;
		OptionManager.getInstance().iStatistics = iStatistics;
		OptionManager.getInstance().iSoundVolume = iVolume/100.0f;
		OptionManager.getInstance().saveOptions();
		// Resolutions 1, 2 and 3 map to 960x540, 1280x720 and 1920x1080; the true argument
		// requests full screen.
		if (OptionManager.getInstance().iResolution == 1) Screen.SetResolution(960,540,true);
		if (OptionManager.getInstance().iResolution == 2) Screen.SetResolution(1280,720,true);
		if (OptionManager.getInstance().iResolution == 3) Screen.SetResolution(1920,1080,true);
		Application.LoadLevel("sceneMainMenu");
	}
}

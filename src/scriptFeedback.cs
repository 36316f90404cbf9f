/*
 * Runs a feedback screen. One button opens the touch keyboard, the keyboard text is copied into a
 * text mesh every frame, and a submit button posts that text to a server. A string state moves
 * from "none" to "name", where text entry is allowed and the submit prompt shows once text exists,
 * and then to "submit". In "submit" the keyboard cannot be reopened, so the text is sent once. The
 * coroutine then reports the result by revealing one of two text objects.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public  class scriptFeedback : MonoBehaviour
{
	public string textString = string.Empty;
	public TouchScreenKeyboard keyboard;
	public Transform feedbackText;
	public string state = "none";
	public Transform textSubmit;
	public Transform textName;
	public Transform buttonY;
	public Transform buttonU;
	public Transform textSent;
	public Transform textError;
	private Ray ray;
	private RaycastHit hit;
	
	/// <summary>
	/// The display starts blank, and Update overwrites it with textString every frame.
	/// </summary>
	public virtual void  Start (){
		((TextMesh)feedbackText.GetComponent(typeof(TextMesh))).text = string.Empty;
	}
	
	
	public virtual void  Update (){
		LorraraInputManager lcInputMgr = LorraraInputManager.getInstance();
		bool bButtonF = lcInputMgr.GetButtonO();
		bool bButtonA = lcInputMgr.GetButtonA();
		bool bButtonU = lcInputMgr.GetButtonU();
		bool bButtonY = lcInputMgr.GetButtonY();
		int iHorizontal = lcInputMgr.GetLX() + lcInputMgr.GetDX();
		int iVertical = lcInputMgr.GetLY() + lcInputMgr.GetDY();
		
		if (bButtonA) {
			Application.LoadLevel("sceneMainMenu");
		}
		
		if ((state=="none" || state=="name") && bButtonU ) {
			keyboard = TouchScreenKeyboard.Open(string.Empty);
			state = "name";
		}
		
		
		// Any non-empty text moves entry into the name state, so the submit prompt can appear
		// without pressing the keyboard button.
		if (state=="none" && textString.Length>0 ) {
			state = "name";
		}
		
		
		// The keyboard text is copied before the visibility and submit checks, so both checks see
		// this frame's input.
		if (keyboard!=null) {
			textString = keyboard.text;
		}
		
		if (state == "name") {
			if (textString.Length>0) {
				textSubmit.GetComponent<Renderer>().enabled = true;
				buttonY.GetComponent<Renderer>().enabled = true;
				
			} else {
				textSubmit.GetComponent<Renderer>().enabled = false;
				buttonY.GetComponent<Renderer>().enabled = false;
			}
		} else {
			textSubmit.GetComponent<Renderer>().enabled = false;
			buttonY.GetComponent<Renderer>().enabled = false;
			
		}
		
		if (state == "name") {
			if (bButtonY) {
				if (textString.Length > 0) {
					// StartCoroutine runs SendFeedback up to its first yield at once, so the form
					// holds the text as it is now. Switching to submit blocks a second send.
					StartCoroutine(SendFeedback());
					state = "submit";
					buttonU.GetComponent<Renderer>().enabled = false;
					buttonY.GetComponent<Renderer>().enabled = false;
					textName.GetComponent<Renderer>().enabled = false;
					textSubmit.GetComponent<Renderer>().enabled = false;
				}
			}
		}
		
		((TextMesh)feedbackText.GetComponent(typeof(TextMesh))).text = textString;
		
		
	}
	
	
	public virtual IEnumerator SendFeedback (){
		string url = "http://scores.example/blackhole/addFeedback.php";
		string key = "YOUR_SCORE_API_KEY";
		int version = StatsManager.getInstance().version;
		
		WWWForm form = new WWWForm();
		form.AddField("text", textString);
		form.AddField("version", version);
		form.AddField("key", key);
		
		WWW www = new WWW(url, form);
		
		// Suspends until the request finishes; error is non-empty when the request failed.
		yield return www;
		
		
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.Log(www.error);
			textError.GetComponent<Renderer>().enabled = true;
		} else {
			textSent.GetComponent<Renderer>().enabled = true;
		}
		Debug.Log(www.text);
	}
}

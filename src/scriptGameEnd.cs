/*
 * Drives the end-of-game screen: it shows the final score, lets the player type a name and posts
 * the score with its run details to a server once. Each frame, mouse clicks on named colliders are
 * folded into the same button flags the input manager reports, so mouse and controller share one
 * path. The string state moves from "none" to "name" and, on submit, to "submit". That last state
 * hides the entry prompts and stops the keyboard from reopening, and the coroutine then reveals a
 * sent or error text.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public  class scriptGameEnd : MonoBehaviour {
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
	
	public virtual void  Start (){
		((TextMesh)scoreText.GetComponent(typeof(TextMesh))).text = GameManager.score.ToString();
		// Prefilling the stored name makes state jump from none to name on the first Update, so a
		// returning player can submit without typing.
		nameString = StatsManager.getInstance().playerName ;
	}
	
	public virtual void  Update (){
		LorraraInputManager lcInputMgr = LorraraInputManager.getInstance();
		bool bButtonF = lcInputMgr.GetButtonO();
		bool bButtonA = lcInputMgr.GetButtonA();
		bool bButtonU = lcInputMgr.GetButtonU();
		bool bButtonY = lcInputMgr.GetButtonY();
		int iHorizontal = lcInputMgr.GetLX() + lcInputMgr.GetDX();
		int iVertical = lcInputMgr.GetLY() + lcInputMgr.GetDY();
		
		//test for mouse-button
		ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		// Raycast reports only the nearest collider under the pointer, so at most one of the
		// branches below fires per frame. GetMouseButtonDown is true only on the frame of the
		// press, so one click gives one action.
		if(Physics.Raycast (ray, out hit)){
			
			if(hit.collider.name=="SubmitText") {
				lcInputMgr.CursorOn();
				if (Input.GetMouseButtonDown(0) ) {
					bButtonY = true;
				}
			}
			
			if(hit.collider.name=="EnterText" || hit.collider.name=="textNameInput") {
				lcInputMgr.CursorOn();
				if (Input.GetMouseButtonDown(0) ) {
					bButtonU = true;
				}
			}
			
			if(hit.collider.name=="Backtext") {
				lcInputMgr.CursorOn();
				if (Input.GetMouseButtonDown(0) ) {
					bButtonA = true;
				}
			}
		}
		
		
		if (bButtonA) {
			// Leaving goes through the game manager's Reset with the credits scene name.
			GameManager.getInstance().Reset("sceneCredits");
		} 
		
		if ((state=="none" || state=="name") && bButtonU ) {
			keyboard = TouchScreenKeyboard.Open(string.Empty);
			state = "name";
		}
		
		if (state=="none" && nameString.Length>0 ) {
			state = "name";
		}
		
		if (keyboard!=null) {
			nameString = keyboard.text;
		}
		
		if (state == "name") {
			if (nameString.Length>0) {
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
				if (nameString.Length > 0) {
					StartCoroutine(SendScore());
					// The submitted name is kept for the next end screen. The coroutine has
					// already built its form from nameString before this line runs.
					StatsManager.getInstance().playerName = nameString;
					state = "submit";
					buttonU.GetComponent<Renderer>().enabled = false;
					buttonY.GetComponent<Renderer>().enabled = false;
					textName.GetComponent<Renderer>().enabled = false;
					textSubmit.GetComponent<Renderer>().enabled = false;
				}
			}
		}
		
		((TextMesh)nameText.GetComponent(typeof(TextMesh))).text = nameString;
	}
	
	
	public virtual IEnumerator SendScore (){
		string url = "http://scores.example/blackhole/addScore.php";
		string key = "YOUR_SCORE_API_KEY";
		int version = StatsManager.getInstance().version;
		string uuid = StatsManager.getInstance().playerUUID;
		
		WWWForm form = new WWWForm();
		form.AddField("score", GameManager.score);
		form.AddField("name", nameString);
		form.AddField("uuid", uuid);
		form.AddField("mode", GameManager.difficulty);
		form.AddField("version", version);
		form.AddField("key", key);
		form.AddField("level", GameManager.currentLevel);
		
		form.AddField("ship", GameManager.shipType);
		
		WWW www = new WWW(url, form);
		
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

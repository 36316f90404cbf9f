/*
 * Downloads a score list as XML, then shows a ten-row window of it that the stick or held arrow
 * clicks scroll. yScroll is a float row offset clamped to the range 0 to maxLength. Whenever its
 * rounded value changes, that value becomes the first row passed to displayScores. Before the
 * download ends maxLength is 0, so the clamp pins yScroll at 0 and displayScores is never reached
 * without data.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

[System.Serializable]
public  class scriptHighscore : MonoBehaviour {
	public Transform[] scoreField;
	private XmlDocument scoreData;
	private float yScroll = 0;
	private int currentIndex = 0;
	private int maxLength = 0; 
	public Transform arrowUp;
	public Transform arrowDown;
	public Transform error;
	public Transform loading;
	
	private Ray ray;
	private RaycastHit hit;
	public virtual IEnumerator  Start (){
		string url = "http://scores.example/blackhole/getScore.php";
		WWW www = new WWW(url);
		yield return www; 
		
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.Log(www.error);
			error.GetComponent<Renderer>().enabled = true;
		} else {
			scoreData = new XmlDocument();
			// With no resolver, XmlDocument does not fetch external DTDs or entities named in the
			// downloaded text.
			scoreData.XmlResolver = null;
			scoreData.LoadXml(www.text);
			displayScores(0);
		}
		loading.GetComponent<Renderer>().enabled = false;
		Debug.Log(www.text);
			
	}
	
	
	public virtual void  Update (){
		LorraraInputManager lcInputMgr = LorraraInputManager.getInstance();
		bool bButtonF = lcInputMgr.GetButtonO();
		bool bButtonA = lcInputMgr.GetButtonA();
		int iHorizontal = lcInputMgr.GetLX() + lcInputMgr.GetDX();
		float iVertical = lcInputMgr.GetLStickY();
		
		ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		if(Physics.Raycast (ray, out hit)){
			
			if(hit.collider.name=="ArrowUp") {
				lcInputMgr.CursorOn();
				if (Input.GetMouseButton(0) ) {
					iVertical += 1;
				}
			}
			
			if(hit.collider.name=="ArrowDown") {
				lcInputMgr.CursorOn();
				if (Input.GetMouseButton(0) ) {
					iVertical -= 1;
				}
			}
			
			if(hit.collider.name=="Backtext") {
				lcInputMgr.CursorOn();
				if (Input.GetMouseButton(0) ) {
					bButtonA = true;
				}
			}
			
		}
		
		
		
		if (bButtonA) {
			Application.LoadLevel("sceneMainMenu");
		} 
		
		// Stick up scrolls toward the top. With iVertical at 1 and a 0.02 s frame, yDistance is
		// -0.16, which is about eight rows per second.
		float yDistance = -1*iVertical*Time.deltaTime*8.0f;
		if (yDistance < 0) {
			yScroll = Mathf.Max(yScroll+yDistance, 0);
		} else if (yDistance > 0){
			// maxLength is negative when there are fewer than ten scores, so the upper bound is
			// floored at 0.
			yScroll = Mathf.Min(yScroll+yDistance, Mathf.Max(maxLength, 0));
		}
		
		arrowUp.GetComponent<Renderer>().enabled = (yScroll != 0);
		arrowDown.GetComponent<Renderer>().enabled = (yScroll != maxLength);
		
		if (maxLength<1) {
			arrowUp.GetComponent<Renderer>().enabled = false;
			arrowDown.GetComponent<Renderer>().enabled = false;
		}
		
		if (Mathf.Round(yScroll) != currentIndex) {
			currentIndex =  (int) Mathf.Round(yScroll);
			displayScores(currentIndex);
		}
	}
	
	
	public virtual void  displayScores (int piStart){
		XmlNodeList pcScores = scoreData.GetElementsByTagName("score");
		// maxLength is the last start row that still fills all ten fields. With 25 scores it is
		// 15, which shows ranks 16 to 25.
		maxLength = (pcScores.Count - 10);
		XmlNode pcScore = null;
		
		int i;
		int y = 0;
		
		for (i=piStart; i<pcScores.Count; i++){
			pcScore = pcScores.Item(i);
			((scriptHighscoreField)scoreField[y].GetComponent(typeof(scriptHighscoreField))).setScore(i + 1, pcScore.Attributes["name"].Value , int.Parse(pcScore.Attributes["value"].Value), int.Parse(pcScore.Attributes["ship"].Value), int.Parse(pcScore.Attributes["mode"].Value));
			y++;
			if (y==10) {
				break;
			}
		}
		
		// Fields past the last score are hidden; with 4 scores, fields 4 to 9 are hidden.
		// scoreField needs at least ten entries.
		for (;y<10;y++){
			((scriptHighscoreField)scoreField[y].GetComponent(typeof(scriptHighscoreField))).Hide();
		}
	}
}

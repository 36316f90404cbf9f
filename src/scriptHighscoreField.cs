/*
 * Fills one highscore row: a rank on its own text mesh, plus name, score, ship and mode text
 * meshes. Hide and Show switch all five renderers together. Rows start hidden and become visible
 * only when setScore gives them data.
 */
using UnityEngine;

[System.Serializable]
public  class scriptHighscoreField : MonoBehaviour {
	public Transform nameField;
	public Transform scoreField;
	public Transform modeField;
	public Transform shipField;
	
	
	public virtual void  Start (){
		Hide();
	}
	
	public virtual void  Update (){

	}
	
	public virtual void  setScore (int piPosition, string ptName, int piScore, int piShip, int piMode){
		((TextMesh)GetComponent(typeof(TextMesh))).text = piPosition.ToString();
		((TextMesh)nameField.GetComponent(typeof(TextMesh))).text = ptName;
		((TextMesh)scoreField.GetComponent(typeof(TextMesh))).text = piScore.ToString();
		
		// Ship and mode codes outside 1 to 3 change nothing, so the label from the row's previous
		// score stays.
		if (piShip==1) {
			((TextMesh)shipField.GetComponent(typeof(TextMesh))).text = "HUNTER";
		} else if (piShip==2) {
			((TextMesh)shipField.GetComponent(typeof(TextMesh))).text = "FALCHION";
		} else if (piShip==3) {
			((TextMesh)shipField.GetComponent(typeof(TextMesh))).text = "EAGLE";
		}
		
		if (piMode==1) {
			((TextMesh)modeField.GetComponent(typeof(TextMesh))).text = "EASY";
		} else if (piMode==2) {
			((TextMesh)modeField.GetComponent(typeof(TextMesh))).text = "NORMAL";
		} else if (piMode==3) {
			((TextMesh)modeField.GetComponent(typeof(TextMesh))).text = "HARD";
		}
		
		Show();
	}
	
	/// <summary>
	/// Hides the rank and all four child fields in one call; displayScores uses this for empty
	/// rows.
	/// </summary>
	public virtual void  Hide (){
		GetComponent<Renderer>().enabled = false;
		nameField.GetComponent<Renderer>().enabled = false;
		scoreField.GetComponent<Renderer>().enabled = false;
		shipField.GetComponent<Renderer>().enabled = false;
		modeField.GetComponent<Renderer>().enabled = false;
	}
	
	public virtual void  Show (){
		GetComponent<Renderer>().enabled = true;
		nameField.GetComponent<Renderer>().enabled = true;
		scoreField.GetComponent<Renderer>().enabled = true;
		shipField.GetComponent<Renderer>().enabled = true;
		modeField.GetComponent<Renderer>().enabled = true;
	}
}

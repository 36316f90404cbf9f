using UnityEngine;

[System.Serializable]
/// A simple implementation of the built in AudioListener.

public class AudioListenerScript : MonoBehaviour {
	/// Called on start up.
	public virtual void Start () {
	}

	/// Called once per frame.
	public virtual void Update () {
		// Follows the player every frame, and throws while the game manager has no player.
		Transform tPlayer = GameManager.getInstance ().player;
		transform.position = tPlayer.transform.position;
	}

	/// Main function.
	public virtual void Main () {
	}
}

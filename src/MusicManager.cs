/*
 * Plays the game's music through one AudioSource on this object, which is kept alive across scene
 * loads. Start stores the component in a static field that getInstance returns, so callers get
 * null until this object's Start has run. Each Play method swaps the source's clip and starts it
 * from the beginning. PlayIntro alone skips the restart when the intro is already the current
 * clip.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class MusicManager : MonoBehaviour {
	[NonSerialized]
	public static MusicManager instance;
	public AudioClip[] WorldMusic;
	public AudioClip IntroMusic;
	public AudioClip UpgradeMusic;
	public AudioClip LevelendMusic;
	public AudioClip CreditsMusic;
	public AudioClip BossMusic;
	public AudioClip GameoverMusic;

	public virtual void Start() {
		instance = this;
		return;
	}

	public virtual void Awake() {
		// Keeps the music object, and with it the playing clip, when a new scene loads.
		UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
		return;
	}

	public static MusicManager getInstance() {
		return instance;
	}

	public virtual void Update() {
		return;
	}

	public virtual void StopMusic() {
		((AudioSource) this.GetComponent<AudioSource>()).Stop();
		return;
	}

	public virtual void PlayIntro() {
		// Repeated calls leave an intro that is already playing running instead of starting it
		// over.
		if (((AudioSource) this.GetComponent<AudioSource>()).clip != this.IntroMusic) {
			((AudioSource) this.GetComponent<AudioSource>()).clip = this.IntroMusic;
			((AudioSource) this.GetComponent<AudioSource>()).Play();
		}
		return;
	}

	/// <summary>
	/// World numbers are 1-based: world 1 plays WorldMusic[0] and world 3 plays WorldMusic[2].
	/// </summary>
	public virtual void PlayWorld(int piWorld) {
		((AudioSource) this.GetComponent<AudioSource>()).clip = this.WorldMusic[piWorld - 1];
		((AudioSource) this.GetComponent<AudioSource>()).Play();
		return;
	}

	public virtual void PlayUpgrade() {
		((AudioSource) this.GetComponent<AudioSource>()).clip = this.UpgradeMusic;
		((AudioSource) this.GetComponent<AudioSource>()).Play();
		return;
	}

	public virtual void PlayLevelend() {
		((AudioSource) this.GetComponent<AudioSource>()).clip = this.LevelendMusic;
		((AudioSource) this.GetComponent<AudioSource>()).Play();
		return;
	}

	public virtual void PlayCredits() {
		((AudioSource) this.GetComponent<AudioSource>()).clip = this.CreditsMusic;
		((AudioSource) this.GetComponent<AudioSource>()).Play();
		return;
	}

	public virtual void PlayBoss() {
		((AudioSource) this.GetComponent<AudioSource>()).clip = this.BossMusic;
		((AudioSource) this.GetComponent<AudioSource>()).Play();
		return;
	}

	public virtual void PlayGameover() {
		((AudioSource) this.GetComponent<AudioSource>()).clip = this.GameoverMusic;
		((AudioSource) this.GetComponent<AudioSource>()).Play();
		return;
	}

	public virtual void Main() {}
}

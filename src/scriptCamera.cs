/*
 * Runs the in-game camera and the overlays in its view. LateUpdate follows the target on x and z
 * within fixed bounds, eases the height toward distance, adds a decaying shake and moves the
 * background for parallax. It follows only while the player is alive or respawning, and otherwise
 * holds lastPosition. showWorld sets up the music, background and black hole for a level,
 * initCamera picks the height, and the other methods toggle the arrow, boss bar, texts,
 * achievement box and pause menu.
 */
using System;

[Serializable]
public class scriptCamera : UnityEngine.MonoBehaviour {
	public UnityEngine.Transform target;
	public UnityEngine.Transform bg;
	public UnityEngine.Material[] bgmaterials;
	public UnityEngine.GameObject blackhole;
	public UnityEngine.GameObject indicator;
	public UnityEngine.GameObject health;
	public UnityEngine.GameObject healthBG;
	public UnityEngine.Vector3 indicatorPosition;
	/// <summary>
	/// Target height that LateUpdate eases toward: 12 for "kill" and 20 for "boss".
	/// </summary>
	public float distance;
	public UnityEngine.Transform text;
	public UnityEngine.Transform speechText;
	public UnityEngine.Transform bossName;
	public UnityEngine.GameObject windowCam;
	public UnityEngine.GameObject pauseMenu;
	UnityEngine.Vector3 playerLastPos;
	public float rubberEffect;
	public float rubberMax;
	public UnityEngine.Vector3 cameraOffset;
	/// <summary>
	/// The clamped follow point from the last frame the player was alive or respawning. The
	/// camera's final x and z come from it.
	/// </summary>
	public UnityEngine.Vector3 lastPosition;
	/// <summary>
	/// Sets both the shake strength and its remaining time: the offset range is half its value, and
	/// it drops by one per second.
	/// </summary>
	public float rumbleTimer;
	public UnityEngine.Transform[] labels;
	public UnityEngine.Transform[] texts;
	public UnityEngine.Transform secondsText;
	public UnityEngine.Transform completeText;
	public UnityEngine.Transform timeBonusText;
	public UnityEngine.Transform scoreText;
	public UnityEngine.Transform crystalsText;
	public UnityEngine.Transform secondsLabel;
	public UnityEngine.Transform completeLabel;
	public UnityEngine.Transform timeBonusLabel;
	public UnityEngine.Transform scoreLabel;
	public UnityEngine.Transform crystalsLabel;
	public UnityEngine.GameObject achievementBox;

	public scriptCamera() {
		this.distance = 12;
		this.playerLastPos = UnityEngine.Vector3.zero;
		this.rubberEffect = 0.95f;
		this.rubberMax = 1;
		this.cameraOffset = UnityEngine.Vector3.zero;
		this.lastPosition = UnityEngine.Vector3.zero;
	}
	public virtual void  Start () {}
	public virtual void  showWorld (int piWorld, float pfSpeed) {
		// The check uses the next level number, so currentLevel 9, 19, 29 and so on play boss
		// music.
		if (MusicManager.getInstance()) if ((GameManager.currentLevel + 1) % 10 == 0) MusicManager.getInstance().PlayBoss(); else MusicManager.getInstance().PlayWorld(piWorld);
		this.bg.GetComponent<UnityEngine.Renderer>().material = this.bgmaterials[piWorld-1];
		int iLevel = GameManager.currentLevel;
		this.blackhole.GetComponent<scriptBlackhole>().setWorld(piWorld);
		this.blackhole.GetComponent<scriptBlackhole>().setSpeed(pfSpeed);
		// Size grows within each group of ten levels: level 7 gives 1 + 7/16 = 1.4375, and a
		// remainder of 9 gives the largest, 1.5625.
		this.blackhole.GetComponent<scriptBlackhole>().setSize(1.0f+((float)(iLevel % 10) / 16.0f));
	}
	public virtual void  LateUpdate() {
		if(!target) return;
		// When the player is neither alive nor respawning, following stops and the camera stays on
		// lastPosition.
		if (GameManager.getInstance().player.GetComponent<scriptPlayer>().isAlive || GameManager.getInstance().player.GetComponent<scriptPlayer>().isRespawning) {
			UnityEngine.Vector3 vec = this.target.transform.position;
			// Clamping keeps the view inside the arena: a target at x = 25 leaves the camera at x
			// = 19.
			float ptx = UnityEngine.Mathf.Clamp(vec.x * 1.0f,-19,19);
			float ptz = UnityEngine.Mathf.Clamp(vec.z * 1.0f,-21,21);
			this.transform.position = new UnityEngine.Vector3(ptx, this.transform.position.y, ptz);
			lastPosition = new UnityEngine.Vector3(ptx, vec.y, ptz);
		}
		// Above quality level 1, the background sits at 90% of the camera's x and z. A 10-unit
		// camera move shifts it by 9, so it seems to drift behind the scene. It reads the position
		// before this frame's shake.
		if (OptionManager.getInstance().iQualityLevel > 1) {
			UnityEngine.Vector3 bgPos = bg.transform.position;
			bg.transform.position = bgPos = new UnityEngine.Vector3(transform.position.x * 0.9f,bgPos.y,bgPos.z);
			UnityEngine.Vector3 bgPos2 = bg.transform.position;
			bg.transform.position = bgPos2 = new UnityEngine.Vector3(bgPos2.x,bgPos2.y,transform.position.z * 0.9f);
		}
		// zoom camera on spawn
		if (this.transform.position.y < distance) {
			// Height moves by 2 units per second, and Min/Max stop it at distance, so going from
			// 12 to 20 takes 4 seconds.
			this.transform.position = new UnityEngine.Vector3(this.transform.position.x,UnityEngine.Mathf.Min(this.transform.position.y + UnityEngine.Time.deltaTime * 2,distance),this.transform.position.z);
        } else if(this.transform.position.y > distance) {
			this.transform.position = new UnityEngine.Vector3(this.transform.position.x,UnityEngine.Mathf.Max(this.transform.position.y - UnityEngine.Time.deltaTime * 2,distance),this.transform.position.z);
        }
        if (this.rumbleTimer > 0) {
            // The offset is random within plus or minus half of rumbleTimer, so at 1.0 it spans
            // ±0.5 and it shrinks as the timer runs down.
            this.cameraOffset.x = (UnityEngine.Random.Range(-this.rumbleTimer * 0.5f, this.rumbleTimer * 0.5f));
            this.cameraOffset.z = (UnityEngine.Random.Range(-this.rumbleTimer * 0.5f, this.rumbleTimer * 0.5f));
            this.rumbleTimer -= UnityEngine.Time.deltaTime;
        } else
            this.cameraOffset = UnityEngine.Vector3.zero;
        // This line sets x and z last, so they always come from the clamped lastPosition plus
        // shake.
        this.transform.position = new UnityEngine.Vector3(lastPosition.x, this.transform.position.y, lastPosition.z) + cameraOffset;
    }
	public virtual void  initCamera (string ptType) {
		// Any other type string leaves distance unchanged.
		if (ptType == "kill") this.distance = 12;
		if (ptType == "boss") this.distance = 20;
	}
	public virtual void  showIndicator (bool pbShow, UnityEngine.Vector3 position, float minDist) {
		// This is a 3D distance that includes the camera's height. Inside minDist the arrow is
		// hidden but still placed and turned.
		if(UnityEngine.Vector3.Distance(position,this.transform.position) < minDist) {
			pbShow = false;
		}
		this.indicator.GetComponent<UnityEngine.Renderer>().enabled = pbShow;
		UnityEngine.Vector3 dir = (position-this.transform.position).normalized;
		// The arrow sits on an ellipse around the camera, 5 units out along x and 3 along z.
		this.indicator.transform.position = new UnityEngine.Vector3(this.transform.position.x+(dir.x*5),this.indicator.transform.position.y,this.transform.position.z+(dir.z*3));
		UnityEngine.Quaternion rotation = UnityEngine.Quaternion.LookRotation(dir, UnityEngine.Vector3.up);
		this.indicator.transform.rotation = rotation;
		UnityEngine.Quaternion indicatorRotation = this.indicator.transform.rotation;
		UnityEngine.Vector3 indicatorEuler = indicatorRotation.eulerAngles;
		// Zeroing the pitch keeps only the heading, so the arrow lies flat.
		indicatorEuler.x = 0;
		indicatorRotation.eulerAngles = indicatorEuler;
		this.indicator.transform.rotation = indicatorRotation;
	}
	public virtual void  showIndicator (bool pbShow, UnityEngine.Vector3 position) {
		this.showIndicator(pbShow, position, 25);
	}
	public virtual void  showBossHealth (bool pbShow, float percent) {
		// The bar mesh is rebuilt even when it is hidden.
		if (percent <= 0) pbShow = false;
		this.health.GetComponent<UnityEngine.Renderer>().enabled = pbShow;
		this.healthBG.GetComponent<UnityEngine.Renderer>().enabled = pbShow;
		UnityEngine.Vector3[] newVertices = null;
		UnityEngine.Vector2[] newUV = null;
		int[] newTriangles = null;
		UnityScript.Lang.Array unityVertices = new UnityScript.Lang.Array();
		// The quad's right edge follows percent, so 0.25 spans x from -0.5 to -0.25. The u
		// coordinates are cut to match, which crops the texture instead of squeezing it.
		unityVertices.Push(new UnityEngine.Vector3(-0.5f, -0.5f, 0), new UnityEngine.Vector3(-0.5f + (1 * percent), -0.5f, 0), new UnityEngine.Vector3(-0.5f + (1 * percent), 0.5f, 0), new UnityEngine.Vector3(-0.5f, 0.5f, 0));
		UnityScript.Lang.Array unityUV = new UnityScript.Lang.Array();
		unityUV.Push(new UnityEngine.Vector2(0, 0), new UnityEngine.Vector2(1 * percent, 0), new UnityEngine.Vector2(1 * percent, 1), new UnityEngine.Vector2(0, 1));
		UnityScript.Lang.Array unityTriangles = new UnityScript.Lang.Array();
		unityTriangles.Push(0, 3, 2, 2, 1, 0);
		newVertices = unityVertices.ToBuiltin(typeof(UnityEngine.Vector3)) as UnityEngine.Vector3[];
		newUV = unityUV.ToBuiltin(typeof(UnityEngine.Vector2)) as UnityEngine.Vector2[];
		newTriangles = unityTriangles.ToBuiltin(typeof(int)) as int[];
		UnityEngine.Mesh curMesh = this.health.GetComponent<UnityEngine.MeshFilter>().mesh;
		// Vertices are set first because the uv and triangle arrays must match the mesh's vertex
		// count.
		curMesh.vertices = newVertices;
		curMesh.uv = newUV;
		curMesh.triangles = newTriangles;
		if (pbShow) {
			this.bossName.GetComponent<UnityEngine.Renderer>().enabled = true;
			UnityEngine.Color color = this.bossName.GetComponent<UnityEngine.Renderer>().material.color;
			// Alpha is forced to 1 so a previously faded name shows fully.
			color.a = 1;
			this.bossName.GetComponent<UnityEngine.Renderer>().material.color = color;
		}
		else this.bossName.GetComponent<UnityEngine.Renderer>().enabled = false;
	}
	public virtual void  showText (string ptString, float pfTime) {
		text.GetComponent<UnityEngine.Renderer>().enabled = true;
		text.GetComponent<UnityEngine.TextMesh>().text = ptString;
		// Rewind then Play restarts the animation from its start even while it is playing.
		text.GetComponent<UnityEngine.Animation>().Rewind();
		text.GetComponent<UnityEngine.Animation>().Play();
	}
	public virtual void  showInstantText (string ptString) {
		this.text.GetComponent<UnityEngine.Renderer>().enabled = true;
		this.text.GetComponent<UnityEngine.TextMesh>().text = ptString;
		this.text.GetComponent<UnityEngine.Renderer>().material.color = new UnityEngine.Color(1,1,1,1);
	}
	public virtual void  showSpeechText (string ptString) {
		this.speechText.GetComponent<UnityEngine.Renderer>().enabled = true;
		this.speechText.GetComponent<UnityEngine.TextMesh>().text = ptString;
		this.speechText.GetComponent<UnityEngine.Animation>().Rewind();
		this.speechText.GetComponent<UnityEngine.Animation>().Play();
	}
	public virtual void  showAchievement (Achievement achievement) {
		this.achievementBox.GetComponent<scriptAchievementRow>().Set(achievement.tIcon, achievement.tTitle, achievement.tDesc, true);
		this.achievementBox.GetComponent<UnityEngine.Animation>().Rewind();
		this.achievementBox.GetComponent<UnityEngine.Animation>().Play();
		// The clip is loaded by name on each call and played at the listener's volume.
		UnityEngine.AudioClip audioClip = UnityEngine.Resources.Load("achievement") as UnityEngine.AudioClip;
		this.GetComponent<UnityEngine.AudioSource>().PlayOneShot(audioClip,UnityEngine.AudioListener.volume);
	}
	public virtual void  showPauseMenu () {
		this.pauseMenu.SetActive(true);
	}
	public virtual void  hidePauseMenu () {
		this.pauseMenu.SetActive(false);
	}
	public virtual void  hideText () {
		this.text.GetComponent<UnityEngine.Renderer>().enabled = false;
	}
	public virtual void  Main () {}
}

/*
 * Spins three vortex layers of a background object about z each frame at rates scaled from
 * rotSpeedColor. setWorld, setSpeed and setSize configure it, and the last two both read the
 * background mode from the option manager. Speed and renderer changes persist until the next call.
 */
using System;

[Serializable]
public class scriptBlackhole : UnityEngine.MonoBehaviour {
	public float rotSpeedColor;
	public float rotSpeedDust;
	public UnityEngine.Transform holeColor;
	public UnityEngine.Transform holeDust;
	public UnityEngine.Transform testCube;
	public UnityEngine.Transform vortex1;
	public UnityEngine.Transform vortex2;
	public UnityEngine.Transform vortex3;
	public UnityEngine.Material[] worldMats;
	public float particleSpeed;
	public scriptBlackhole() {
		this.rotSpeedColor = 20;
		this.rotSpeedDust = 25;
		particleSpeed = 0.001f;
	}
	public virtual void  Start () {}
	public virtual void  Update () {
		// With the default rotSpeedColor of 20, vortex1, vortex2 and vortex3 turn at 26, 24 and 20
		// degrees per second.
		this.vortex1.Rotate(new UnityEngine.Vector3(0, 0, this.rotSpeedColor * UnityEngine.Time.deltaTime * 1.3f));
		this.vortex2.Rotate(new UnityEngine.Vector3(0, 0, this.rotSpeedColor * UnityEngine.Time.deltaTime *1.2f));
		this.vortex3.Rotate(new UnityEngine.Vector3(0, 0, this.rotSpeedColor * UnityEngine.Time.deltaTime));
	}
	/// <summary>
	/// Only mode 3 uses pfSpeed. Modes 1 and 2 fix the spin at 0 and 10, and mode 0 hides all five
	/// renderers without changing the spin. No branch re-enables a vortex renderer, so one hidden
	/// earlier stays hidden.
	/// </summary>
	public virtual void  setSpeed (float pfSpeed) {
		int iBackgroundMode = OptionManager.getInstance().iBackgroundMode;
		switch (iBackgroundMode) {
		case 0:
			this.vortex1.GetComponent<UnityEngine.Renderer>().enabled = false;
			this.vortex2.GetComponent<UnityEngine.Renderer>().enabled = false;
			this.vortex3.GetComponent<UnityEngine.Renderer>().enabled = false;
			this.holeColor.GetComponent<UnityEngine.Renderer>().enabled = false;
			this.holeDust.GetComponent<UnityEngine.Renderer>().enabled = false;
			break;
		case 1:
			this.vortex2.GetComponent<UnityEngine.Renderer>().enabled = false;
			this.holeColor.GetComponent<UnityEngine.Renderer>().enabled = true;
			this.holeDust.GetComponent<UnityEngine.Renderer>().enabled = true;
			this.rotSpeedColor = 0;
			break;
		case 2:
			this.holeColor.GetComponent<UnityEngine.Renderer>().enabled = true;
			this.holeDust.GetComponent<UnityEngine.Renderer>().enabled = true;
			this.rotSpeedColor = 10;
			break;
		case 3:
			this.holeColor.GetComponent<UnityEngine.Renderer>().enabled = true;
			this.holeDust.GetComponent<UnityEngine.Renderer>().enabled = true;
			this.rotSpeedColor = pfSpeed;
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Modes 2 and 3 scale by pfSize but cap y at 1.3, so 1.4375 gives (1.4375, 1.3, 1.4375).
	/// Unknown modes leave the scale as it is.
	/// </summary>
	public virtual void  setSize (float pfSize) {
		int iBackgroundMode = OptionManager.getInstance().iBackgroundMode;
		switch (iBackgroundMode) {
		case 0:
		case 1:
			this.transform.localScale = new UnityEngine.Vector3(1,1,1);
			break;
		case 2:
		case 3:
			this.transform.localScale = new UnityEngine.Vector3(pfSize,UnityEngine.Mathf.Min(pfSize,1.3f),pfSize);
			break;
		default:
			break;
		}
	}
	public virtual void  setWorld (int piWorld) {
		// piWorld is one-based, so world 1 uses worldMats[0]. A value of 0 or one above the array
		// length throws.
		this.vortex3.GetComponent<UnityEngine.Renderer>().material = this.worldMats[piWorld-1];
	}
	public virtual void  Main () {}
}

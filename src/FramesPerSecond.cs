/*
 * Averages frame rate over each updateInterval and draws the result as a label.
 */
using System;
using UnityEngine;

[Serializable]
public class FramesPerSecond : MonoBehaviour
{
	public float updateInterval = 0.5f;

	private float accum = 0;
	private int frames = 0;
	private float timeleft = 0;
	private string @string = string.Empty;

	public virtual void Start()
	{
		timeleft = updateInterval;
	}

	public virtual void Update()
	{
		timeleft -= UnityEngine.Time.deltaTime;
		// Each frame adds timeScale/deltaTime. For example, 30 frames at 1/60 s each with
		// timeScale 1 average to 60.00.
		accum = accum + UnityEngine.Time.timeScale / UnityEngine.Time.deltaTime;
		++frames;
		if (timeleft <= 0.0)
		{
			@string = "fps " + (accum / frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}
	}

	public virtual void OnGUI()
	{
		UnityEngine.GUI.Label(new Rect(350, 50, 50, 50), @string);
	}

	public virtual void Main()
	{
	}
}

/*
 * Fills one achievement row. The title is always shown in upper case, while the coin icon from
 * Resources and the description appear only when earned; otherwise the no_coin texture and an
 * empty description are used.
 */
using System;
using UnityEngine;

[Serializable]
public class scriptAchievementRow : MonoBehaviour
{
	public GameObject title;

	public GameObject description;

	public GameObject icon;

	public GameObject white;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Set(string ptIcon, string ptTitle, string ptDesc, bool pbEarned)
	{
		((TextMesh)title.GetComponent(typeof(TextMesh))).text = ptTitle.ToUpper();
		if (pbEarned)
		{
			icon.GetComponent<Renderer>().material.mainTexture = (Resources.Load("Coins/" + ptIcon) as Texture);
			((TextMesh)description.GetComponent(typeof(TextMesh))).text = ptDesc;
		}
		else
		{
			icon.GetComponent<Renderer>().material.mainTexture = (Resources.Load("Coins/no_coin") as Texture);
			((TextMesh)description.GetComponent(typeof(TextMesh))).text = string.Empty;
		}
	}

	public virtual void Main()
	{
	}
}

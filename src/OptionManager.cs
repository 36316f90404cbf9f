using System;
using UnityEngine;

/// <summary>
/// Lazily created shared settings store; getInstance creates it on first call and every caller then
/// shares that one object.
/// </summary>
[Serializable]
public class OptionManager
{
	[NonSerialized]
	public static OptionManager instance;

	public int iBackgroundMode;

	public int iQualityLevel;

	public int iResolution;

	public int iParticles;

	public float iMusicVolume;

	public float iSoundVolume;

	public int iStatistics;

	public int player1;

	/// <summary>
	/// Particles keeps zero; player1 of -1 differs from any real index.
	/// </summary>
	public OptionManager()
	{
		this.iBackgroundMode = 3;
		this.iQualityLevel = 2;
		this.iResolution = 2;
		this.iMusicVolume = 1f;
		this.iSoundVolume = 1f;
		this.iStatistics = 1;
		this.player1 = -1;
	}

	public static OptionManager getInstance()
	{
		// Not thread-safe; concurrent first calls could create two.
		if (OptionManager.instance == null)
		{
			OptionManager.instance = new OptionManager();
			OptionManager.instance.loadOptions();
		}
		return OptionManager.instance;
	}

	/// <summary>
	/// Stores the values that the options screen sets; getInstance reads them back in a later run.
	/// </summary>
	public virtual void saveOptions()
	{
		PlayerPrefs.SetInt("optionResolution", this.iResolution);
		PlayerPrefs.SetInt("optionBackground", this.iBackgroundMode);
		PlayerPrefs.SetInt("optionStatistics", this.iStatistics);
		PlayerPrefs.SetFloat("optionSoundVolume", this.iSoundVolume);
		PlayerPrefs.Save();
	}

	public virtual void loadOptions()
	{
		this.iResolution = PlayerPrefs.GetInt("optionResolution", this.iResolution);
		this.iBackgroundMode = PlayerPrefs.GetInt("optionBackground", this.iBackgroundMode);
		this.iStatistics = PlayerPrefs.GetInt("optionStatistics", this.iStatistics);
		this.iSoundVolume = PlayerPrefs.GetFloat("optionSoundVolume", this.iSoundVolume);
	}
}

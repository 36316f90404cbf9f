using System;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>
/// Lazily created shared settings store; getInstance creates it on first call and every caller then
/// shares that one object.
/// </summary>
[Serializable]
public class OptionManager_old : object
{
	[NonSerialized]
	public static OptionManager_old instance;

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
	public OptionManager_old()
	{
		this.iBackgroundMode = 3;
		this.iQualityLevel = 2;
		this.iResolution = 2;
		this.iMusicVolume = 1f;
		this.iSoundVolume = 1f;
		this.iStatistics = 1;
		this.player1 = -1;
	}

	public static OptionManager_old getInstance()
	{
		// Not thread-safe; concurrent first calls could create two.
		if (RuntimeServices.EqualityOperator(OptionManager_old.instance, null))
		{
			OptionManager_old.instance = new OptionManager_old();
		}
		return OptionManager_old.instance;
	}
}

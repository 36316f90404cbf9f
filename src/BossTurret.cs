using UnityEngine;

/// <summary>
/// Settings and state for one boss turret. Unlike the enemy attack, its timings are floats.
/// </summary>
[System.Serializable]
public class BossTurret {
	
	/// Amount of projectiles
	public int shotAmount;
	/// Speed at which projectiles travel
	public float shotSpeed;
	/// Timer till next shoot
	public float shotTimer;
	/// Burst fire counter
	public float shotBurst;
	/// Burst fire timer
	public float shotBurstTimer;
	/// Burst fire duration limit
	public float shotBurstDuration;
	/// Time till next possible shoot
	public float shotDelay;
	/// The damage of a shot
	public float shotDamage;
	/// The angle to shoot at, if several
	public int shotAngle;
	/// Width of shoot, to split several shots
	public float shotWidth;
	/// Which shot to use
	public int shotIndex;

	public float health;

	public Transform turret;

	public Vector3 position;

	public Material mainMat;

	public int hitShown;

	public bool active;

	
	public BossTurret() {
		shotAmount = 1;
		shotSpeed = 10;
		shotBurst = 0.1f;
		shotBurstDuration = 1;
		shotDelay = 2.5f;
		shotDamage = 1;
		shotWidth = 0.2f;
		
		
		health = 1000;
		
		active = true;
	}
	public virtual void setTransform (Transform pTurret) {
		turret = pTurret;
		// sharedMaterial is shared, so any change to it affects every renderer that uses this
		// material.
		mainMat = ((Renderer)turret.GetComponent<Renderer>()).sharedMaterial;
	}

	/// <summary>
	/// Without a turret transform, position is treated as local to the object tagged "boss" and
	/// converted to world space. This throws if no such object exists.
	/// </summary>
	public virtual Vector3 getPosition () {
		if(!turret)
			return GameObject.FindGameObjectWithTag("boss").transform.TransformPoint(position);
		
		return turret.transform.position;
	}

	public virtual Quaternion getRotation () {
		if(!turret)
			return GameObject.FindGameObjectWithTag("boss").transform.rotation;

		return turret.transform.rotation;
	}
}

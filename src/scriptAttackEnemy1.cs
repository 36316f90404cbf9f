using UnityEngine;

/// <summary>
/// Fires a spread of shotAmount projectiles toward the player.
/// </summary>
[System.Serializable]
/// Makes enemies able to shot.

public class scriptAttackEnemy1 : MonoBehaviour {
	/// Type of projectile.
	public Transform shotType;
	/// Amount of projectiles.
	public int shotAmount;
	/// Speed at which projectiles travel.
	public float shotSpeed;
	/// Timer till next shoot.
	public int shotTimer;
	/// Time till next possible shoot.
	public int shotDelay;
	/// The damage of a shot.
	public int shotDamage;
	/// The angle to shoot at, if several.
	public int shotAngle;
	/// Width of shoot, to split several shots.
	public float shotWidth;
	
	/// Sets the default values.
	public scriptAttackEnemy1 () {
		shotAmount = 1;
		shotSpeed = 20;
		// Counted in Update calls, so 180 is a number of frames and the real time depends on frame
		// rate.
		shotDelay = 180;
		shotDamage = 1;
		shotWidth = 0.2f;
	}

	/// Called on startup.
	public virtual void Start () {
	}
	/// Called on every frame.
	public virtual void Update () {
		Quaternion tRotation;
		tRotation = new Quaternion();
		Vector3 tPos;
		tPos = new Vector3();
		Transform tObj = null;
		int i;
		i = 0;
		Vector3 tCurrent;
		tCurrent = new Vector3();
		// The timer resets to 0 after firing and counts up, so a delay of 180 fires on every 181st
		// frame.
		if(shotTimer >= shotDelay) {
			Transform tPlayer = GameManager.getInstance().player;

			
			//direction
			tPos = (tPlayer.transform.position-transform.position).normalized;
			tRotation = Quaternion.LookRotation(tPos, Vector3.forward);
			
			float tDX = tPos.x;
			float tDY = tPos.z;

			//get angle to focus on player
			float tAngle = Mathf.Atan2(tDY, -tDX), tShotAngle;
			
			i = 0;
			scriptEnemyShot1 tTemp2;
			for(;i<shotAmount;i++) {
				//where to shoot from
				tCurrent = transform.position;
				// Each shot spawns half a unit toward the player, spread sideways around the aim
				// line. With 3 shots and width 0.2, the offsets are -0.2, 0 and +0.2.
				tCurrent.x = tCurrent.x+(tDX*0.5f+Mathf.Sin(tAngle)*shotWidth*i-Mathf.Sin(tAngle)*(shotWidth/2)*(shotAmount-1));
				tCurrent.z = tCurrent.z+(tDY*0.5f+Mathf.Cos(tAngle)*shotWidth*i-Mathf.Cos(tAngle)*(shotWidth/2)*(shotAmount-1));
				
				//different shots
				if(shotAmount > 1)
					tShotAngle = Mathf.Atan2(tDY, -tDX)*180/Mathf.PI+shotAngle/(shotAmount-1)*i-shotAngle/2;
								
				// All shots share the rotation that faces the player.
				tObj = (Transform)Instantiate(shotType, tCurrent, tRotation);
				tTemp2 = (scriptEnemyShot1)tObj.GetComponent(typeof(scriptEnemyShot1));
				tTemp2.damage = shotDamage;
				tTemp2.shotSpeed = shotSpeed;
			}
			shotTimer = 0;
		} else {
			shotTimer ++;
		}
	}

	/// Main function.
	public virtual void Main () {
	}
}

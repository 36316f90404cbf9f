/*
 * Waits spawnTime seconds (2 by default) after Start, then creates one enemyType copy at this
 * object's position with identity rotation.
 */
using UnityEngine;

[System.Serializable]
public class scriptSpawn : MonoBehaviour
{

	public float spawnTime;
	
	public Transform enemyType;
	
	public scriptSpawn()
	{
		spawnTime = 2;
	}
	
	public void Start()
	{
		Invoke("Spawn", spawnTime);
	}
	
	public void Update()
	{
		
	}
	
	
	public void Spawn()
	{
		// spawn around here
		Transform e = (Transform)Instantiate(enemyType, transform.position, Quaternion.identity);
	}
}

/*
 * Replaces every material in the four arrays with its own runtime copy at Start, so later changes
 * made through these arrays alter the copies rather than the shared material assets.
 */
using UnityEngine;
using System;


[System.Serializable]
public class MaterialManager : MonoBehaviour
{
    public Material[] enemyMats;
    public Material[] shotMats;
    public Material[] pickupMats;
    public Material[] otherMats;

	// Use this for initialization
	public virtual void Start () {
	
     	int i;
	    for(i=0;i<enemyMats.Length;i++){
		    enemyMats[i] = Instantiate(enemyMats[i]);
		}
		for(i=0;i<shotMats.Length;i++){
		    shotMats[i] = Instantiate(shotMats[i]);
		}
		for(i=0;i<pickupMats.Length;i++){
		    pickupMats[i] = Instantiate(pickupMats[i]);
		}
		for(i=0;i<otherMats.Length;i++){
		    otherMats[i] = Instantiate(otherMats[i]);
		}
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
}

/*
 * A component whose methods are all empty; it only holds a player reference.
 */
using System;
using UnityEngine;

[Serializable]
public class scriptTimeShield : MonoBehaviour {
		public GameObject player ;

		public virtual void  Start ()
		{}

		public virtual void  LateUpdate ()
		{}

		public virtual void  Main ()
		{}
}

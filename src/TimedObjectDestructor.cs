using System;
using UnityEngine;

[Serializable]
public class TimedObjectDestructor : MonoBehaviour
{
	public float timeOut;

	public bool detachChildren;

	public TimedObjectDestructor()
	{
		// Default lifetime in seconds; a serialized Inspector value replaces it.
		this.timeOut = 1f;
	}

	public virtual void Awake()
	{
		// Invoke finds the method by name, so renaming DestroyNow silently stops the destruction.
		this.Invoke("DestroyNow", this.timeOut);
	}

	public virtual void DestroyNow()
	{
		if (this.detachChildren)
		{
			// Unparenting the children first keeps them alive.
			base.transform.DetachChildren();
		}
		UnityEngine.Object.DestroyObject(base.gameObject);
	}

	public virtual void Main()
	{
	}
}

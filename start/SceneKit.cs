using UnityEngine;

/// <summary>
/// Helpers for the scene builders: plain objects, texts with their colliders, cameras, prefabs and
/// blank placeholder art. The camera of a menu scene sits at (0, 0, -10) looking along +z.
/// </summary>
public static class SceneKit
{
	public static GameObject Obj(string name, float x, float y, Transform parent = null, float z = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>Placeholder art: an object with a renderer and a blank material.</summary>
	public static GameObject Art(string name, float x, float y, Transform parent = null, float z = 0)
	{
		var go = Obj(name, x, y, parent, z);
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = name };
		return go;
	}

	/// <summary>A text on the screen; with a collider named like the object, the mouse can point at it.</summary>
	public static GameObject Text(string name, string text, float x, float y, Transform parent = null, bool collider = false)
	{
		var go = Art(name, x, y, parent);
		go.AddComponent<TextMesh>().text = text;
		if (collider) go.AddComponent<BoxCollider>().size = new Vector3(Mathf.Max(1, text.Length) * 0.25f, 0.5f, 0.1f);
		return go;
	}

	public static TextMesh TextOf(GameObject go) => go.GetComponent<TextMesh>();

	/// <summary>An object whose renderer starts switched off; the scripts show it when needed.</summary>
	public static GameObject Hidden(GameObject go) { go.GetComponent<Renderer>().enabled = false; return go; }

	public static GameObject MainCamera(float x = 0, float y = 0, float z = -10)
	{
		var go = Obj("Main Camera", x, y, null, z);
		go.tag = "MainCamera";
		go.AddComponent<Camera>();
		go.AddComponent<AudioSource>();
		return go;
	}

	/// <summary>An inactive object that the scripts Instantiate; its clones start active.</summary>
	public static GameObject Prefab(string name) => Engine.MakePrefab(new GameObject(name));

	public static AudioClip Clip(string name) => new AudioClip { name = name };
}

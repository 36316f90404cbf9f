// Stand-in for the Unity engine's object model (UnityEngine): Object, GameObject, Component,
// Transform, Behaviour and MonoBehaviour, with Instantiate, Destroy, coroutines and Invoke timers.
// The frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;
		static long created;
		/// <summary>Creation order, which keeps runs with the same GAME_SEED the same.</summary>
		internal readonly long serial = ++created;
		public virtual string name { get => objectName; set => objectName = value ?? ""; }

		/// <summary>A destroyed object is equal to null and tests false, as in Unity.</summary>
		internal virtual bool Alive => !destroyed;
		internal static bool IsNull(Object o) => ReferenceEquals(o, null) || !o.Alive;
		public static implicit operator bool(Object o) => !IsNull(o);
		public static bool operator ==(Object a, Object b) => IsNull(a) && IsNull(b) || ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		public static void Destroy(Object obj) { if (!IsNull(obj)) Engine.DestroyAtEndOfFrame(obj); }
		public static void DestroyObject(Object obj) => Destroy(obj);
		public static void DontDestroyOnLoad(Object obj)
		{
			var go = obj as GameObject ?? (obj as Component)?.gameObject;
			// A child object marks its root here, while Unity applies DontDestroyOnLoad only to
			// root objects and warns for any other.
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, null);

		/// <summary>A copy of this object's own state (materials, meshes, clips); hierarchy objects are cloned by Cloner.</summary>
		internal virtual Object CloneAsset() => (Object)MemberwiseClone();
	}

	public enum Space { World, Self }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keepOnLoad;
		internal bool isPrefab;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			AddInternal(new Transform());
			Engine.Register(this);
		}
		/// <summary>An object with no components yet, unregistered: Instantiate fills and registers it.</summary>
		internal GameObject(string name, bool empty)
		{
			this.name = name;
		}

		public Transform transform => (Transform)components[0];
		public bool activeInHierarchy => !destroyed && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			if (!was && activeInHierarchy) Engine.Activated(this);
		}

		internal T AddInternal<T>(T c) where T : Component
		{
			c.gameObjectRef = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			AddInternal(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public Component GetComponent(Type type) => transform.GetComponent(type);
		public T GetComponent<T>() => transform.GetComponent<T>();
		public Component GetComponent(string type) => transform.GetComponent(type);
		public Component[] GetComponentsInChildren(Type type) => transform.GetComponentsInChildren(type);

		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Engine.Objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		public static GameObject FindGameObjectWithTag(string tag) =>
			Engine.Objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
	}

	public class Component : Object
	{
		internal GameObject gameObjectRef;
		internal override bool Alive => !destroyed && gameObjectRef != null && !gameObjectRef.destroyed;
		public GameObject gameObject => gameObjectRef;
		public Transform transform => gameObjectRef?.transform;
		public override string name { get => gameObjectRef?.name ?? ""; set { if (gameObjectRef != null) gameObjectRef.name = value; } }
		public string tag { get => gameObjectRef.tag; set => gameObjectRef.tag = value; }

		static bool Is(Component c, Type type) => type.IsInstanceOfType(c) && !IsNull(c);

		public Component GetComponent(Type type) => gameObjectRef.components.FirstOrDefault(c => Is(c, type));
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(string type) => gameObjectRef.components.FirstOrDefault(c => c.GetType().Name == type && !IsNull(c));
		public Component[] GetComponents(Type type) => gameObjectRef.components.Where(c => Is(c, type)).ToArray();

		/// <summary>This object first, then its active children depth first.</summary>
		IEnumerable<Component> InChildren(Type type)
		{
			foreach (var go in transform.SelfAndDescendants())
				if (go == gameObjectRef || go.activeInHierarchy)
					foreach (var c in go.components) if (Is(c, type)) yield return c;
		}
		public Component GetComponentInChildren(Type type) => InChildren(type).FirstOrDefault();
		public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));
		public Component[] GetComponentsInChildren(Type type) => InChildren(type).ToArray();
		public T[] GetComponentsInChildren<T>() => InChildren(typeof(T)).Cast<T>().ToArray();
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;
		public bool enabled
		{
			get => enabledFlag;
			set { if (enabledFlag == value) return; enabledFlag = value; Engine.EnabledChanged(this); }
		}
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal float waitUntil = -1;
		internal object waitingOn;
		internal bool done;
		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal readonly List<Engine.Timer> timers = new List<Engine.Timer>();

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public Coroutine StartCoroutine(string method)
		{
			var m = Engine.FindMethod(GetType(), method);
			return m == null ? null : StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
		public void Invoke(string method, float time) => timers.Add(new Engine.Timer(method, Time.time + time, -1));
		public void InvokeRepeating(string method, float time, float repeatRate) => timers.Add(new Engine.Timer(method, Time.time + time, repeatRate));
		public void CancelInvoke() => timers.Clear();
		public void CancelInvoke(string method) => timers.RemoveAll(t => t.method == method);
		public static void print(object message) => Debug.Log(message);
	}

	public sealed class Transform : Component
	{
		Transform parentRef;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal Transform() { }

		public Transform parent
		{
			get => parentRef;
			set => SetParent(value, true);
		}
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			parentRef?.children.Remove(this);
			parentRef = p;
			p?.children.Add(this);
			if (!worldPositionStays) return;
			position = pos; rotation = rot;
			Vector3 ps = p == null ? Vector3.one : p.lossyScale;
			localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
		}
		static float Div(float a, float b) => Math.Abs(b) < 1e-9f ? a : a / b;

		public Transform root => parentRef == null ? this : parentRef.root;
		public void DetachChildren() { foreach (var c in children.ToList()) c.parent = null; }
		internal IEnumerable<GameObject> SelfAndDescendants()
		{
			yield return gameObject;
			foreach (var c in children.ToList())
				foreach (var g in c.SelfAndDescendants()) yield return g;
		}

		public Vector3 lossyScale => parentRef == null ? localScale : Vector3.Scale(parentRef.lossyScale, localScale);
		public Vector3 position
		{
			get => parentRef == null ? localPosition : parentRef.TransformPoint(localPosition);
			set => localPosition = parentRef == null ? value : parentRef.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentRef == null ? localRotation : parentRef.rotation * localRotation;
			set => localRotation = parentRef == null ? value : Quaternion.Inverse(parentRef.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
		}

		public void Translate(Vector3 t) => Translate(t, Space.Self);
		public void Translate(Vector3 t, Space relativeTo) => position += relativeTo == Space.World ? t : rotation * t;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
		public void Translate(float x, float y, float z, Space relativeTo) => Translate(new Vector3(x, y, z), relativeTo);

		public void Rotate(Vector3 euler) => Rotate(euler, Space.Self);
		public void Rotate(Vector3 euler, Space relativeTo)
		{
			var q = Quaternion.Euler(euler);
			if (relativeTo == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
	}

	/// <summary>Object.Instantiate: clones a hierarchy with its components and their fields.</summary>
	static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			var go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null) return original.CloneAsset();
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var rootClone = CloneTree(go.transform, null, map);
			var srcRoot = go.transform;
			rootClone.localPosition = position ?? srcRoot.position;
			rootClone.localRotation = rotation ?? srcRoot.rotation;
			rootClone.localScale = srcRoot.localScale;
			if (go.isPrefab) rootClone.gameObject.activeSelfFlag = true;
			foreach (var pair in map.ToList())
				if (pair.Key is Component src)
					CopyFields(src, (Component)pair.Value, map);
			var result = (Object)map[original];
			foreach (var clone in rootClone.SelfAndDescendants())
				foreach (var c in clone.components.ToList()) Engine.ComponentAdded(c);
			return result;
		}

		static Transform CloneTree(Transform src, Transform parent, Dictionary<object, object> map)
		{
			var srcGo = src.gameObject;
			// A name that already ends in (Clone) is kept here, whereas Unity appends (Clone)
			// again each time.
			var go = new GameObject(srcGo.name.EndsWith("(Clone)") || parent != null ? srcGo.name : srcGo.name + "(Clone)", false);
			go.tag = srcGo.tag; go.activeSelfFlag = srcGo.activeSelfFlag;
			map[srcGo] = go;
			foreach (var c in srcGo.components)
			{
				var copy = c is Transform ? new Transform() : (Component)Activator.CreateInstance(c.GetType(), true);
				go.AddInternal(copy);
				map[c] = copy;
			}
			var t = go.transform;
			t.localPosition = src.localPosition; t.localRotation = src.localRotation; t.localScale = src.localScale;
			if (parent != null) t.SetParent(parent, false);
			Engine.Register(go);
			foreach (var child in src.children.ToList()) CloneTree(child, t, map);
			return t;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static FieldInfo[] Fields(Type type)
		{
			if (fieldCache.TryGetValue(type, out var f)) return f;
			var list = new List<FieldInfo>();
			for (var t = type; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
				foreach (var fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (fi.IsInitOnly || fi.IsNotSerialized) continue;
					// Engine components keep all their state; scripts keep what Unity serializes: public fields.
					bool engineType = t.Assembly == typeof(Object).Assembly;
					// Private fields marked SerializeField are not copied here, though Unity's
					// Instantiate copies them.
					if (engineType || fi.IsPublic) list.Add(fi);
				}
			return fieldCache[type] = list.ToArray();
		}

		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			foreach (var fi in Fields(src.GetType()))
			{
				bool engineType = fi.DeclaringType.Assembly == typeof(Object).Assembly;
				if (TryCloneValue(fi.GetValue(src), fi.FieldType, map, engineType, 0, out var v)) fi.SetValue(dst, v);
			}
		}

		/// <summary>Copies a value the way Unity serializes it; false leaves the field as the constructor set it.</summary>
		static bool TryCloneValue(object value, Type type, Dictionary<object, object> map, bool engineType, int depth, out object result)
		{
			result = value;
			if (value == null || type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType) return true;
			if (value is Object o) { if (map.TryGetValue(o, out var m)) result = m; return true; }
			if (value is System.Array arr && type.IsArray)
			{
				var et = type.GetElementType();
				var copy = System.Array.CreateInstance(et, arr.Length);
				for (int i = 0; i < arr.Length; i++)
					if (TryCloneValue(arr.GetValue(i), et, map, engineType, depth + 1, out var e)) copy.SetValue(e, i);
				result = copy;
				return true;
			}
			if (engineType) return true;
			// Lists and other collections are skipped here and keep the constructor's value,
			// whereas Unity copies serializable List fields. Nesting also stops at depth 6, where
			// Unity allows 10.
			if (depth < 6 && type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null && !typeof(IEnumerable).IsAssignableFrom(type))
			{
				var copy = Activator.CreateInstance(type);
				foreach (var fi in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
					if (!fi.IsNotSerialized && !fi.IsInitOnly && TryCloneValue(fi.GetValue(value), fi.FieldType, map, false, depth + 1, out var v)) fi.SetValue(copy, v);
				result = copy;
				return true;
			}
			return false;
		}
	}
}

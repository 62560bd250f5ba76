// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour
// and Transform, with only the members that src/ and host/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		int instanceId = ++nextId;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID() { return instanceId; }

		/// <summary>A copy made by Instantiate gets its own id.</summary>
		internal void NewInstanceID() { instanceId = ++nextId; }

		public static void DontDestroyOnLoad(Object target) { OwnerOf(target).keptOnLoad = true; }

		/// <summary>
		/// The whole owning GameObject goes at once, even when a component is passed. Unity removes
		/// only that component, and only after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj) { Player.DestroyObject(OwnerOf(obj)); }

		/// <summary>Copies a GameObject and its children with their components; references between
		/// them point at the copies, as in Unity.</summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			var map = new Dictionary<object, object>();
			OwnerOf(original).CloneInto(null, map);
			foreach (object made in map.Values) {
				if (made is Component c && !(made is Transform)) Remap(c, map);
			}
			return (T)map[original];
		}

		static void Remap(Component c, Dictionary<object, object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(c);
					if (value != null && map.TryGetValue(value, out object replaced)) f.SetValue(c, replaced);
				}
			}
		}

		internal static GameObject OwnerOf(Object target)
		{
			return target as GameObject ?? ((Component)target).gameObject;
		}

		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad, destroyed;
		bool active = true;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Player.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only the flag changes: no OnEnable or OnDisable is called, as Unity would do.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.owner = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) {
				if (c is T found) return found;
			}
			return default(T);
		}

		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default(T);
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in transform.children) {
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent) {
				if (!t.gameObject.activeInHierarchy) continue;
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		/// <summary>Calls the named method, public or not, on every component that has it.</summary>
		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (Component c in components.ToArray()) {
				MethodInfo m = Player.FindMethod(c.GetType(), methodName);
				if (m == null) continue;
				received = true;
				Player.Call(c, m);
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Player.objects) {
				if (go.name == name && go.activeInHierarchy) return go;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Player.objects) {
				// A tag that is not defined gives null here, unlike Unity, which throws.
				if (go.tag == tag && go.activeInHierarchy) return go;
			}
			return null;
		}

		internal GameObject CloneInto(Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(name);
			copy.active = active;
			copy.tag = tag;
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.position = transform.position;
			copy.transform.localEulerAngles = transform.localEulerAngles;
			copy.transform.parent = parent;
			for (int i = 1; i < components.Count; i++) {
				Component c = components[i].Clone();
				c.owner = copy;
				copy.components.Add(c);
				map[components[i]] = c;
			}
			foreach (Transform child in transform.children.ToArray()) child.gameObject.CloneInto(copy.transform, map);
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }

		internal Component Clone()
		{
			// Every field is copied shallowly, private and non-serialized ones too, whereas
			// Unity's Instantiate copies serialized state and leaves other fields at their initial
			// values.
			var c = (Component)MemberwiseClone();
			c.NewInstanceID();
			if (c is MonoBehaviour b) b.awoken = b.started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { Player.AddInvoke(this, methodName, time); }

		public void CancelInvoke(string methodName) { Player.invokes.RemoveAll(i => i.target == this && i.method == methodName); }

		public void CancelInvoke() { Player.invokes.RemoveAll(i => i.target == this); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine); }

		public void StopAllCoroutines() { Player.routines.RemoveAll(r => r.owner == this); }
	}

	public class Transform : Component
	{
		Vector3 euler;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		/// <summary>
		/// This is a world position with no local space, so moving a parent does not move its
		/// children, unlike in Unity.
		/// </summary>
		public Vector3 position;

		/// <summary>Each axis is kept in [0,360), as Unity reports it.</summary>
		public Vector3 localEulerAngles {
			get { return euler; }
			set { euler = new Vector3(Normalise(value.x), Normalise(value.y), Normalise(value.z)); }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		/// <summary>
		/// Rotation is ignored here; Unity's default moves the object along its own axes.
		/// </summary>
		public void Translate(Vector3 translation) { position = position + translation; }

		static float Normalise(float angle)
		{
			angle %= 360f;
			return angle < 0 ? angle + 360f : angle;
		}
	}

	public class Coroutine
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}
}

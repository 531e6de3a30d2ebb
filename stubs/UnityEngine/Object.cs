// Stand-in for the game engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): only the members the game's scripts call. Messages and
// timing are run by EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public static void Destroy(Object o)
		{
			if (o == null) return;
			// A component is marked destroyed at once, so it equals null straight away. The engine
			// waits until the end of the frame.
			if (o is GameObject go) EngineHost.destroyLater(go);
			else o.destroyed = true;
		}
		public static void DestroyObject(Object o) { Destroy(o); }
		/// <summary>
		/// Empty body: the engine keeps the object alive through scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) { }

		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be cloned. A component throws an invalid cast, whereas the
			// engine clones its object and returns the copied component.
			Transform t = ((GameObject)original).transform;
			return Instantiate(original, t.position, t.rotation);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return EngineHost.clone((GameObject)original, position, rotation);
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			foreach (Component c in EngineHost.components)
				if (type.IsInstanceOfType(c) && !c.destroyed && c.gameObject.activeInHierarchy) return c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool prefab;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			EngineHost.objects.Add(this);
			AddComponent<Transform>();
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool CompareTag(string t) { return tag == t; }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			EngineHost.added(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c) && !c.destroyed);
		}
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			foreach (GameObject go in transform.hierarchy())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T t && !c.destroyed) found.Add(t);
			return found.ToArray();
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) EngineHost.activeChanged(this, value);
		}

		/// <summary>Calls the named method on every script of this object, as the engine does.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray()) EngineHost.send(c, methodName, value);
		}

		/// <summary>The newest active object in the scene with this name, or null.</summary>
		public static GameObject Find(string name)
		{
			for (int i = EngineHost.objects.Count - 1; i >= 0; i--)
				if (EngineHost.objects[i].name == name && EngineHost.objects[i].activeInHierarchy) return EngineHost.objects[i];
			return null;
		}
	}

	public class Component : Object
	{
		internal bool awoken, onEnabledCalled, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public bool CompareTag(string t) { return gameObject.CompareTag(t); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set { if (isEnabled == value) return; isEnabled = value; EngineHost.enabledChanged(this); }
		}
	}

	public class Coroutine { }

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Calls the named method after delay seconds of scaled time, even once this object is inactive.</summary>
		public void Invoke(string methodName, float delay) { EngineHost.invokes.Add(new EngineHost.Call(this, methodName, Time.time + delay)); }
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.startRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			return EngineHost.startRoutine(this, (IEnumerator)EngineHost.method(GetType(), methodName).Invoke(this, null), methodName);
		}
		public void StopCoroutine(string methodName) { EngineHost.routines.RemoveAll(r => r.owner == this && r.name == methodName); }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		float localAngle;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		/// <summary>Setting the parent keeps the world position, as the engine's parent property does.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				// Only the world position is kept. localAngle and localScale stay, so world
				// rotation and scale change with the new parent; the engine keeps those too.
				position = world;
			}
		}
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		float worldAngle { get { return localAngle + (parentTransform == null ? 0 : parentTransform.worldAngle); } }
		Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.pointToWorld(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.pointToLocal(value); }
		}
		public Quaternion rotation
		{
			get { return Quaternion.Euler(0, 0, worldAngle); }
			set { localAngle = value.eulerAngles.z - (parentTransform == null ? 0 : parentTransform.worldAngle); }
		}
		public Vector3 eulerAngles
		{
			get { return new Vector3(0, 0, Quaternion.normalize(worldAngle)); }
			set { localAngle = value.z - (parentTransform == null ? 0 : parentTransform.worldAngle); }
		}
		public Vector3 localEulerAngles
		{
			get { return new Vector3(0, 0, Quaternion.normalize(localAngle)); }
			set { localAngle = value.z; }
		}

		Vector3 pointToWorld(Vector3 local) { return position + Quaternion.rotate(Vector3.Scale(local, lossyScale), worldAngle); }
		Vector3 pointToLocal(Vector3 world)
		{
			Vector3 v = Quaternion.rotate(world - position, -worldAngle), s = lossyScale;
			return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
		}

		/// <summary>
		/// Matches only a direct child by exact name, not the slash path the engine's Find accepts.
		/// </summary>
		public Transform FindChild(string childName) { return children.Find(c => c.name == childName); }

		/// <summary>This object and every object below it, depth first.</summary>
		internal IEnumerable<GameObject> hierarchy()
		{
			yield return gameObject;
			foreach (Transform child in children.ToArray())
				foreach (GameObject go in child.hierarchy()) yield return go;
		}
	}
}

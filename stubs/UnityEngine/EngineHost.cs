// Stand-in for the engine's player loop: the scene's objects, the messages it sends by name
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, ...), Invoke, coroutines, 2D physics
// steps, Instantiate and Destroy. A host program builds the scene, then calls frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal class Call
		{
			public MonoBehaviour owner; public string name; public float due;
			public Call(MonoBehaviour owner, string name, float due) { this.owner = owner; this.name = name; this.due = due; }
		}
		internal class Routine
		{
			public MonoBehaviour owner; public string name; public IEnumerator body;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<Call> invokes = new List<Call>();
		internal static List<Routine> routines = new List<Routine>();
		static List<Action> nextFrame = new List<Action>();
		static List<GameObject> toDestroy = new List<GameObject>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		static bool loaded;
		/// <summary>Set by Application.Quit.</summary>
		public static bool quit;
		/// <summary>How many exceptions the scripts have thrown; each is printed, and the loop goes on.</summary>
		public static int errors;

		/// <summary>Takes an object and its children out of the scene: no messages, not found, cloned by Instantiate.</summary>
		public static GameObject prefab(GameObject root)
		{
			foreach (GameObject go in root.transform.hierarchy())
			{
				go.prefab = true;
				objects.Remove(go);
				components.RemoveAll(c => c.gameObject == go);
			}
			return root;
		}

		/// <summary>The object in the scene with this name, shown or hidden: the newest shown one first, or null.</summary>
		public static GameObject find(string name)
		{
			return GameObject.Find(name) ?? objects.FindLast(go => go.name == name);
		}

		/// <summary>Destroys the whole scene, so that a new one can be built.</summary>
		public static void unload()
		{
			if (loaded) PlayerPrefs.Save();
			foreach (Component c in components) c.destroyed = true;
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear(); components.Clear(); invokes.Clear(); routines.Clear(); nextFrame.Clear(); toDestroy.Clear();
			loaded = false; quit = false; errors = 0;
			Application.targetFrameRate = 0;
			Time.reset();
		}

		/// <summary>Runs an answer of a service on the next frame, as a callback from outside the game would arrive.</summary>
		internal static void later(Action answer) { nextFrame.Add(answer); }

		/// <summary>
		/// Real time passes, frame by frame at Application.targetFrameRate. Frames run at once, but
		/// keep pace with the clock while a WWW request is in flight.
		/// </summary>
		public static void wait(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f && !quit; t += Time.unscaledDeltaTime)
			{
				if (routines.Exists(r => r.body.Current is WWW www && !www.isDone)) Thread.Sleep((int)(Time.unscaledDeltaTime * 1000));
				frame();
			}
		}

		/// <summary>One frame. The first one loads the scene: PlayerPrefs, then Awake and OnEnable for each active script in the order added.</summary>
		public static void frame()
		{
			Time.step(1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60));
			if (!loaded)
			{
				loaded = true;
				PlayerPrefs.load();
				foreach (Component c in components.ToArray())
					if (c.gameObject.activeInHierarchy) wake(c);
				foreach (Component c in components.ToArray()) send(c, "OnApplicationFocus", true);
			}
			Action[] answers = nextFrame.ToArray();
			nextFrame.Clear();
			foreach (Action answer in answers) run(answer);

			Component[] now = components.ToArray();
			foreach (Component c in now)
				if (live(c) && !c.started) { c.started = true; send(c, "Start"); }
			foreach (Component c in now)
			{
				if (c is Rigidbody2D body && c.gameObject.activeInHierarchy) body.step(Time.deltaTime);
				if (c is SliderJoint2D joint && c.gameObject.activeInHierarchy) joint.step(Time.deltaTime);
			}
			foreach (Component c in now)
				if (live(c) && c.started) send(c, "Update");

			foreach (Call call in invokes.ToArray())
				if (call.due <= Time.time)
				{
					invokes.Remove(call);
					if (call.owner != null) run(() => method(call.owner.GetType(), call.name).Invoke(call.owner, null));
				}
			foreach (Routine routine in routines.ToArray())
			{
				if (!routines.Contains(routine)) continue;
				if (routine.body.Current is WWW www && !www.isDone) continue;
				step(routine);
			}
			foreach (Component c in components.ToArray())
				if (live(c) && c.started) send(c, "LateUpdate");

			foreach (GameObject go in toDestroy.ToArray()) destroyNow(go);
			toDestroy.Clear();
		}

		static bool live(Component c)
		{
			return c is MonoBehaviour b && !c.destroyed && b.enabled && c.gameObject.activeInHierarchy;
		}

		internal static void added(Component c)
		{
			if (c.gameObject.prefab) return;
			components.Add(c);
			if (loaded && c.gameObject.activeInHierarchy) wake(c);
		}

		static void wake(Component c)
		{
			if (!c.awoken) { c.awoken = true; send(c, "Awake"); }
			if (c is Behaviour b && b.enabled && !c.onEnabledCalled && c.gameObject.activeInHierarchy && !c.destroyed)
			{
				c.onEnabledCalled = true;
				send(c, "OnEnable");
			}
		}

		static void sleep(Component c)
		{
			routines.RemoveAll(r => r.owner == c);
			if (!c.onEnabledCalled) return;
			c.onEnabledCalled = false;
			send(c, "OnDisable");
		}

		internal static void activeChanged(GameObject go, bool active)
		{
			if (!loaded || go.prefab) return;
			foreach (GameObject child in go.transform.hierarchy())
				foreach (Component c in child.components.ToArray())
				{
					if (active && child.activeInHierarchy) wake(c);
					else if (!active) sleep(c);
				}
		}

		internal static void enabledChanged(Behaviour b)
		{
			if (!loaded || b.gameObject.prefab || !b.gameObject.activeInHierarchy) return;
			if (b.enabled) wake(b);
			else if (b.onEnabledCalled) { b.onEnabledCalled = false; send(b, "OnDisable"); }
		}

		internal static void destroyLater(GameObject go)
		{
			if (!toDestroy.Contains(go)) toDestroy.Add(go);
		}

		static void destroyNow(GameObject go)
		{
			if (go.destroyed) return;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			foreach (GameObject child in go.transform.hierarchy())
			{
				foreach (Component c in child.components) { sleep(c); c.destroyed = true; }
				child.destroyed = true;
				objects.Remove(child);
				components.RemoveAll(c => c.gameObject == child);
			}
		}

		internal static Coroutine startRoutine(MonoBehaviour owner, IEnumerator body, string name)
		{
			Routine routine = new Routine { owner = owner, body = body, name = name };
			routines.Add(routine);
			step(routine);
			return new Coroutine();
		}

		/// <summary>Runs a coroutine to its next yield; a yielded WWW holds it until the request has finished.</summary>
		static void step(Routine routine)
		{
			bool more = false;
			run(() => more = routine.body.MoveNext());
			if (!more) routines.Remove(routine);
		}

		/// <summary>Clones a hierarchy with its scripts' field values; references into the original point into the clone.</summary>
		internal static GameObject clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = copy(original, null, map);
			root.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from)
					for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
						foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!(from is Transform) || field.Name.StartsWith("local"))
								field.SetValue(pair.Value, remap(field.GetValue(from), map));
			root.transform.position = position;
			root.transform.rotation = rotation;
			if (root.activeInHierarchy)
				foreach (GameObject go in root.transform.hierarchy())
					foreach (Component c in go.components.ToArray())
						if (go.activeInHierarchy) wake(c);
			return root;
		}

		static GameObject copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(original.name) { tag = original.tag, active = original.active };
			if (parent != null) go.transform.parent = parent;
			map[original] = go;
			map[original.transform] = go.transform;
			bool wasLoaded = loaded;
			loaded = false;
			foreach (Component c in original.components)
				if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
			loaded = wasLoaded;
			foreach (Transform child in original.transform.children) copy(child.gameObject, go.transform, map);
			return go;
		}

		static object remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.ContainsKey(o)) return map[o];
			if (value is Array array)
			{
				Array result = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++) result.SetValue(remap(array.GetValue(i), map), i);
				return result;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList result = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) result.Add(remap(item, map));
				return result;
			}
			if (value is IDictionary dictionary)
			{
				IDictionary result = (IDictionary)Activator.CreateInstance(value.GetType());
				foreach (DictionaryEntry entry in dictionary) result[entry.Key] = remap(entry.Value, map);
				return result;
			}
			return value;
		}

		internal static MethodInfo method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			return methods[(type, name)] = found;
		}

		/// <summary>Sends a message to a script by name, private or public, with its argument if the method takes one.</summary>
		internal static void send(Component c, string name, object arg = null)
		{
			if (!(c is MonoBehaviour) || c.destroyed) return;
			MethodInfo m = method(c.GetType(), name);
			if (m == null) return;
			run(() => m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null));
		}

		static void run(Action action)
		{
			try { action(); }
			catch (Exception e)
			{
				errors++;
				Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				Console.WriteLine("exception: " + inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace);
			}
		}
	}
}

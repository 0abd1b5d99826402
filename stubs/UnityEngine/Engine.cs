// Stand-in for the Unity 4 engine itself (not served by any registry, not rebuilt): the scene, the frame
// loop, messages, coroutines, timers, cloning, destroying, trigger contacts and level loading. Its public
// members are not Unity's API: they are how the host (the example and the tests) drives the stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;
		const double Epsilon = 1e-6;

		// host: builds a level's objects; Application.LoadLevel calls it
		public static Action<int> LevelBuilder;
		// what the player would notice outside the screen: URLs opened, ads asked for, quitting, script errors
		public static readonly List<string> Log = new List<string>();
		public static bool QuitRequested;

		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static int _pendingLevel = -1;

		class Timer
		{
			public double Due;
			public Object Owner;
			public Action Action;
		}

		class Routine
		{
			public MonoBehaviour Owner;
			public IEnumerator Body;
			public double Due;
			public long Frame;
		}

		static readonly List<Timer> _timers = new List<Timer>();
		static readonly List<Routine> _routines = new List<Routine>();
		static readonly List<Object> _endOfFrame = new List<Object>();
		static HashSet<long> _contacts = new HashSet<long>();
		static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
		static double _time, _levelTime;
		static long _frame;
		static bool _building;

		// host: a new run, as when the app starts
		public static void Reset(int seed)
		{
			Clear();
			Log.Clear();
			QuitRequested = false;
			_time = _levelTime = 0;
			_frame = 0;
			Time.time = Time.timeSinceLevelLoad = Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.Reset();
			PlayerPrefs._values.Clear();
			AudioListener.pause = false;
			Random.seed = seed;
			Application.platform = RuntimePlatform.Android;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}

		static void Clear()
		{
			foreach (GameObject go in Objects.ToArray())
			{
				DestroyNow(go);
			}
			_timers.Clear();
			_routines.Clear();
			_endOfFrame.Clear();
			_contacts.Clear();
			_pendingLevel = -1;
		}

		// host: an object that is not in the scene (not found, not updated) until it is instantiated
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go._prefab = true;
			return go;
		}

		// Destroys the scene and builds the level through the host; Awake runs once all is built.
		public static void LoadLevel(int level)
		{
			Clear();
			Application.loadedLevel = level;
			_levelTime = 0;
			Time.timeSinceLevelLoad = 0;
			_building = true;
			LevelBuilder(level);
			_building = false;
			foreach (GameObject go in Objects.ToArray())
			{
				if (go.transform.parent == null)
				{
					Awaken(go);
				}
			}
		}

		// host: the active objects of the scene
		public static List<GameObject> SceneObjects()
		{
			return Objects.FindAll(go => go.activeInHierarchy && go.InScene);
		}

		// host: whether the main camera shows the world point
		public static bool OnScreen(Vector3 worldPoint)
		{
			Vector3 p = Camera.main.WorldToScreenPoint(worldPoint);
			return p.x >= 0 && p.y >= 0 && p.x <= Screen.width && p.y <= Screen.height;
		}

		// host: queues a tap on a world point; false where the point is off the screen
		public static bool Tap(Vector2 worldPoint)
		{
			if (!OnScreen(worldPoint))
			{
				return false;
			}
			Input.Tap(Camera.main.WorldToScreenPoint(worldPoint));
			return true;
		}

		// host: a key held down for the next frame
		public static void PressKey(KeyCode key)
		{
			Input.PressKey(key);
		}

		// host: the app goes to the background (true) or comes back (false)
		public static void ApplicationPause(bool pause)
		{
			foreach (MonoBehaviour b in Behaviours(false))
			{
				SendTo(b, "OnApplicationPause", pause, true);
			}
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !QuitRequested; i--)
			{
				Frame();
			}
		}

		public static void Frame()
		{
			_frame++;
			Input.NextFrame();
			Time.deltaTime = FrameTime * Time.timeScale;
			_time += Time.deltaTime;
			_levelTime += Time.deltaTime;
			Time.time = (float)_time;
			Time.timeSinceLevelLoad = (float)_levelTime;

			foreach (MonoBehaviour b in Behaviours(false))
			{
				if (!b._started && Runs(b))
				{
					b._started = true;
					Call(b, "Start");
				}
			}
			if (Time.timeScale > 0)
			{
				CallAll("FixedUpdate");
			}
			CheckTriggers();
			CallAll("Update");
			RunRoutines();
			RunTimers();
			foreach (Object o in _endOfFrame.ToArray())
			{
				DestroyNow(o);
			}
			_endOfFrame.Clear();
			if (_pendingLevel >= 0)
			{
				LoadLevel(_pendingLevel);
			}
		}

		static List<MonoBehaviour> Behaviours(bool started)
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
			{
				foreach (Component c in go._components)
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && b._awoken && (b._started || !started))
					{
						found.Add(b);
					}
				}
			}
			return found;
		}

		static bool Runs(MonoBehaviour b)
		{
			return !b._destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		static void CallAll(string method)
		{
			foreach (MonoBehaviour b in Behaviours(true))
			{
				if (Runs(b))
				{
					Call(b, method);
				}
			}
		}

		// Awake for the scripts of an object and its children that are active and not awake yet.
		internal static void Awaken(GameObject go)
		{
			if (_building || !go.InScene || !go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in go._components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b._awoken)
				{
					b._awoken = true;
					Call(b, "Awake");
				}
			}
			foreach (Transform child in go.transform._children.ToArray())
			{
				Awaken(child.gameObject);
			}
		}

		// Methods are found by name, public or not, on the script's class or its bases, most derived first.
		static MethodInfo FindMethod(Type type, string name, bool hasArg)
		{
			string key = type.FullName + "." + name + (hasArg ? "(1)" : "(0)");
			MethodInfo found;
			if (_methods.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					int count = m.GetParameters().Length;
					if (m.Name == name && count <= (hasArg ? 1 : 0) && (found == null || count > found.GetParameters().Length))
					{
						found = m;
					}
				}
			}
			_methods[key] = found;
			return found;
		}

		internal static void Call(MonoBehaviour b, string method)
		{
			SendTo(b, method, null, false);
		}

		static bool SendTo(MonoBehaviour b, string method, object value, bool hasArg)
		{
			MethodInfo m = FindMethod(b.GetType(), method, hasArg);
			if (m == null)
			{
				return false;
			}
			try
			{
				m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
			catch (TargetInvocationException e)
			{
				// as Unity, the error is logged and the game goes on
				Exception inner = e.InnerException;
				Log.Add("error: " + inner.GetType().Name + " in " + b.GetType().Name + "." + method + ": " + inner.Message);
			}
			return true;
		}

		internal static void SendMessage(GameObject go, string method, object value, bool hasArg, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in go._components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b._destroyed && SendTo(b, method, value, hasArg))
				{
					received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Log.Add("error: SendMessage " + method + " has no receiver on " + go.name);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { Owner = owner, Body = body };
			if (Step(r))
			{
				_routines.Add(r);
			}
			return new Coroutine();
		}

		static bool Step(Routine r)
		{
			try
			{
				if (!r.Body.MoveNext())
				{
					return false;
				}
			}
			catch (Exception e)
			{
				Log.Add("error: " + e.GetType().Name + " in a coroutine of " + r.Owner.GetType().Name + ": " + e.Message);
				return false;
			}
			WaitForSeconds wait = r.Body.Current as WaitForSeconds;
			r.Due = _time + (wait == null ? 0 : wait.seconds);
			r.Frame = _frame + 1;
			return true;
		}

		// A coroutine stops when its object is destroyed or deactivated.
		static void RunRoutines()
		{
			foreach (Routine r in _routines.ToArray())
			{
				if (r.Owner._destroyed || !r.Owner.gameObject.activeInHierarchy)
				{
					_routines.Remove(r);
				}
				else if (_frame >= r.Frame && _time + Epsilon >= r.Due && !Step(r))
				{
					_routines.Remove(r);
				}
			}
		}

		// Invoke, delayed Destroy and clip events: scaled time, dropped with their owner.
		internal static void Schedule(Object owner, float delay, Action action)
		{
			_timers.Add(new Timer { Due = _time + delay, Owner = owner, Action = action });
		}

		static void RunTimers()
		{
			while (true)
			{
				Timer next = null;
				foreach (Timer t in _timers)
				{
					if (t.Due <= _time + Epsilon && (next == null || t.Due < next.Due))
					{
						next = t;
					}
				}
				if (next == null)
				{
					return;
				}
				_timers.Remove(next);
				if (next.Owner != null)
				{
					next.Action();
				}
			}
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (obj == null)
			{
				return;
			}
			if (delay > 0)
			{
				Schedule(obj, delay, () => DestroyNow(obj));
			}
			else
			{
				_endOfFrame.Add(obj);
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj._destroyed)
			{
				return;
			}
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null)
			{
				foreach (Transform child in go.transform._children.ToArray())
				{
					DestroyNow(child.gameObject);
				}
				foreach (Component c in go._components)
				{
					c._destroyed = true;
				}
				if (go.transform._parent != null)
				{
					go.transform._parent._children.Remove(go.transform);
				}
				Objects.Remove(go);
			}
			else if (component != null)
			{
				component.gameObject._components.Remove(component);
			}
			obj._destroyed = true;
		}

		// The clone of a whole hierarchy, named Name(Clone); references to objects inside the original point
		// at their clones. It is awake at once and starts before its first Update.
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
			GameObject clone = Clone(source, null, clones);
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (KeyValuePair<Object, Object> pair in clones)
			{
				if (pair.Key is MonoBehaviour)
				{
					for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					{
						foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public))
						{
							f.SetValue(pair.Value, CloneValue(f.GetValue(pair.Key), clones));
						}
					}
				}
			}
			Awaken(clone);
			return clones[original];
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> clones)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			go._activeSelf = source._activeSelf;
			go.transform._parent = parent;
			if (parent != null)
			{
				parent._children.Add(go.transform);
			}
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.rotation = source.transform.rotation;
			clones[source] = go;
			clones[source.transform] = go.transform;
			foreach (Component c in source._components)
			{
				if (!(c is Transform))
				{
					clones[c] = go.Attach(c.Copy());
				}
			}
			foreach (Transform child in source.transform._children)
			{
				Clone(child.gameObject, go.transform, clones);
			}
			return go;
		}

		static object CloneValue(object value, Dictionary<Object, Object> clones)
		{
			Object o = value as Object;
			Array array = value as Array;
			if (!ReferenceEquals(o, null) && clones.ContainsKey(o))
			{
				return clones[o];
			}
			if (array != null)
			{
				array = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++)
				{
					array.SetValue(CloneValue(array.GetValue(i), clones), i);
				}
				return array;
			}
			return value;
		}

		internal static List<Collider> Colliders()
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject go in SceneObjects())
			{
				Collider c = go.GetComponent<Collider>();
				if (c != null && c.enabled)
				{
					found.Add(c);
				}
			}
			return found;
		}

		// A collider is the unit box around its object, scaled by the object's scale.
		internal static bool Contains(Collider c, float x, float y)
		{
			Vector3 p = c.transform.position, s = c.transform.lossyScale;
			return Math.Abs(x - p.x) <= Math.Abs(s.x) / 2 && Math.Abs(y - p.y) <= Math.Abs(s.y) / 2;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 pa = a.transform.position, sa = a.transform.lossyScale;
			Vector3 pb = b.transform.position, sb = b.transform.lossyScale;
			return Math.Abs(pa.x - pb.x) < (Math.Abs(sa.x) + Math.Abs(sb.x)) / 2
			    && Math.Abs(pa.y - pb.y) < (Math.Abs(sa.y) + Math.Abs(sb.y)) / 2;
		}

		static Transform Root(Transform t)
		{
			return t._parent == null ? t : Root(t._parent);
		}

		// Two colliders of different hierarchies, one of them a trigger, that start to overlap:
		// each object gets OnTriggerEnter with the other's collider.
		static void CheckTriggers()
		{
			List<Collider> colliders = Colliders();
			HashSet<long> contacts = new HashSet<long>();
			List<Collider[]> entered = new List<Collider[]>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if ((a.isTrigger || b.isTrigger) && Root(a.transform) != Root(b.transform) && Overlap(a, b))
					{
						long key = ((long)Math.Min(a._id, b._id) << 32) | (uint)Math.Max(a._id, b._id);
						contacts.Add(key);
						if (!_contacts.Contains(key))
						{
							entered.Add(new[] { a, b });
						}
					}
				}
			}
			_contacts = contacts;
			foreach (Collider[] pair in entered)
			{
				if (pair[0] != null && pair[1] != null)
				{
					SendMessage(pair[0].gameObject, "OnTriggerEnter", pair[1], true, SendMessageOptions.DontRequireReceiver);
					SendMessage(pair[1].gameObject, "OnTriggerEnter", pair[0], true, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}

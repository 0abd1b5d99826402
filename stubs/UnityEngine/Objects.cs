// Stand-in for Unity 4's object model (UnityEngine.dll is not served by any registry): objects, names,
// tags, layers, components, the transform hierarchy and messages, with only the members the scripts call.
// The engine work behind them (scene, frame loop, cloning, destroying) is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public class Object
	{
		static int _lastId;
		internal int _id = ++_lastId;
		internal bool _destroyed;
		string _name;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, position, rotation);
		}

		public static void Destroy(Object obj)
		{
			Engine.Destroy(obj, 0);
		}

		public static void Destroy(Object obj, float t)
		{
			Engine.Destroy(obj, t);
		}

		internal static int NewId()
		{
			return ++_lastId;
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a._destroyed;
			bool bNull = ReferenceEquals(b, null) || b._destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object exists)
		{
			return exists != null;
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return _id;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _prefab;

		public string tag { get; set; }
		public int layer { get; set; }
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			tag = "Untagged";
			transform = (Transform)Attach(new Transform());
			Engine.Objects.Add(this);
		}

		public bool activeSelf { get { return _activeSelf; } }

		public bool activeInHierarchy
		{
			get { return _activeSelf && !_destroyed && (transform._parent == null || transform._parent.gameObject.activeInHierarchy); }
		}

		internal bool InScene
		{
			get { return !_destroyed && !IsPrefab; }
		}

		bool IsPrefab
		{
			get { return transform._parent == null ? _prefab : transform._parent.gameObject.IsPrefab; }
		}

		/// <summary>
		/// Here this only runs Awake for scripts that are not awake yet when the object becomes
		/// active, whereas Unity would also send OnEnable on activation and OnDisable on
		/// deactivation.
		/// </summary>
		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			_activeSelf = value;
			if (!wasActive && activeInHierarchy)
			{
				Engine.Awaken(this);
			}
		}

		internal Component Attach(Component component)
		{
			component._gameObject = this;
			_components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			T component = (T)Attach((Component)Activator.CreateInstance(typeof(T), true));
			Engine.Awaken(this);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in _components)
			{
				if (c is T && !c._destroyed)
				{
					return (T)c;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}

		// Active objects only, this one first, depth first, as Unity does.
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			CollectInChildren(found);
			return found.ToArray();
		}

		void CollectInChildren<T>(List<T> found) where T : Component
		{
			if (!activeInHierarchy)
			{
				return;
			}
			foreach (Component c in _components)
			{
				if (c is T && !c._destroyed)
				{
					found.Add((T)c);
				}
			}
			foreach (Transform child in transform._children)
			{
				child.gameObject.CollectInChildren(found);
			}
		}

		public void SendMessage(string methodName)
		{
			Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			Engine.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Engine.SendMessage(this, methodName, null, false, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Engine.SendMessage(this, methodName, value, true, options);
		}

		// Active scene objects only.
		public static GameObject Find(string name)
		{
			// The name must match as a whole; Unity also accepts a path with slashes here.
			foreach (GameObject go in Engine.Objects)
			{
				if (go.name == name && go.activeInHierarchy && go.InScene)
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws a UnityException.
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.Objects)
			{
				if (go.tag == tag && go.activeInHierarchy && go.InScene)
				{
					found.Add(go);
				}
			}
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }

		public override string name
		{
			get { return _gameObject.name; }
			set { _gameObject.name = value; }
		}

		public string tag
		{
			get { return _gameObject.tag; }
			set { _gameObject.tag = value; }
		}

		// Unity 4 shortcuts
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() where T : Component { return _gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return _gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return _gameObject.GetComponentsInChildren<T>(); }

		public void SendMessage(string methodName) { _gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { _gameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { _gameObject.SendMessage(methodName, value, options); }

		// The copy that Instantiate gives a clone: engine components copy all their state.
		internal virtual Component Copy()
		{
			Component copy = (Component)MemberwiseClone();
			copy._id = NewId();
			return copy;
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting this only flips the flag in this stub, whereas Unity also sends OnEnable or
		/// OnDisable.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken;
		internal bool _started;

		// Scripts get only their public fields copied by Instantiate, as Unity serializes them.
		internal override Component Copy()
		{
			MonoBehaviour copy = (MonoBehaviour)Activator.CreateInstance(GetType(), true);
			copy.enabled = enabled;
			return copy;
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		public void Invoke(string methodName, float time)
		{
			// A method name that the script lacks is silently skipped when the timer fires,
			// whereas Unity logs an error for it.
			Engine.Schedule(this, time, () => Engine.Call(this, methodName));
		}
	}

	// Position is kept relative to the parent; the parent's scale and rotation do not move children.
	public class Transform : Component
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion rotation { get; set; } = Quaternion.identity;

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = _parent == null ? Vector3.one : _parent.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		// Keeps the world position, as Unity does.
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position;
				if (_parent != null)
				{
					_parent._children.Remove(this);
				}
				_parent = value;
				if (value != null)
				{
					value._children.Add(this);
				}
				position = p;
			}
		}

		public int childCount { get { return _children.Count; } }

		public Transform GetChild(int index)
		{
			return _children[index];
		}

		public Transform FindChild(string name)
		{
			// This looks only at direct children and takes no path with slashes, unlike Unity.
			return _children.Find(c => c.name == name);
		}

		public void Translate(Vector3 translation)
		{
			// The translation is added in world space here, ignoring the rotation, whereas Unity's
			// Translate with one argument moves along the object's own axes.
			position += translation;
		}

		public void Rotate(Vector3 axis, float angle)
		{
			rotation = rotation * Quaternion.AngleAxis(angle, axis);
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}

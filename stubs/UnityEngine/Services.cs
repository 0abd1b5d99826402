// Stand-in for Unity 4's static services (UnityEngine.dll is not served by any registry): time, input,
// physics queries, layers, player prefs and the application, with only the members the scripts call.
// The host feeds input and settings through Engine (Engine.cs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public struct Touch
	{
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	// A tap the host queues is a touch that begins on the next frame and ends on the frame after.
	public static class Input
	{
		static List<Touch> _touches = new List<Touch>();
		static List<Touch> _next = new List<Touch>();
		static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> _nextKeys = new HashSet<KeyCode>();

		public static int touchCount { get { return _touches.Count; } }

		public static Touch GetTouch(int index)
		{
			return _touches[index];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return _keys.Contains(key);
		}

		internal static void Tap(Vector2 screenPoint)
		{
			_next.Add(new Touch { position = screenPoint, phase = TouchPhase.Began });
		}

		internal static void PressKey(KeyCode key)
		{
			_nextKeys.Add(key);
		}

		internal static void NextFrame()
		{
			_touches = _next;
			_next = new List<Touch>();
			foreach (Touch t in _touches)
			{
				if (t.phase == TouchPhase.Began)
				{
					_next.Add(new Touch { position = t.position, phase = TouchPhase.Ended });
				}
			}
			_keys.Clear();
			_keys.UnionWith(_nextKeys);
			_nextKeys.Clear();
		}

		internal static void Reset()
		{
			_touches.Clear();
			_next.Clear();
			_keys.Clear();
			_nextKeys.Clear();
		}
	}

	public static class LayerMask
	{
		static readonly string[] _layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
		                                     "Zombie", "Grave", "Bonus", "Menu", "AdBannerForWP8" };

		public static int NameToLayer(string layerName)
		{
			return Array.IndexOf(_layers, layerName);
		}

		public static string LayerToName(int layer)
		{
			return layer >= 0 && layer < _layers.Length ? _layers[layer] : "";
		}
	}

	public static class Physics
	{
		// The nearest enabled collider of an active scene object on the masked layers that holds the ray's point.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (Collider c in Engine.Colliders())
			{
				Vector3 p = c.transform.position;
				float along = p.z - ray.origin.z;
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && along >= 0 && along <= distance && along < nearest
				    && Engine.Contains(c, ray.origin.x, ray.origin.y))
				{
					nearest = along;
					hitInfo = new RaycastHit { collider = c, point = new Vector3(ray.origin.x, ray.origin.y, p.z) };
				}
			}
			return hitInfo.collider != null;
		}
	}

	// Kept for the run.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return _values.ContainsKey(key); }
		public static void SetInt(string key, int value) { _values[key] = value; }
		public static void SetString(string key, string value) { _values[key] = value; }
		public static void Save() { }

		public static int GetInt(string key)
		{
			object value;
			return _values.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static string GetString(string key)
		{
			object value;
			return _values.TryGetValue(key, out value) && value is string ? (string)value : "";
		}
	}

	public enum RuntimePlatform
	{
		WindowsEditor,
		Android,
		WP8Player
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		// host settings
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static int loadedLevel { get; internal set; }
		public static int targetFrameRate { get; set; }

		// The level is loaded at the end of the frame.
		public static void LoadLevel(int index)
		{
			Engine._pendingLevel = index;
		}

		public static void OpenURL(string url)
		{
			Engine.Log.Add("open URL " + url);
		}

		public static void Quit()
		{
			Engine.QuitRequested = true;
			Engine.Log.Add("quit");
		}
	}
}

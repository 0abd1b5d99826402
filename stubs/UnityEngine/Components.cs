// Stand-in for Unity 4's built-in components (UnityEngine.dll is not served by any registry). Nothing is
// drawn or heard: each keeps the state the scripts set. Colliders are unit boxes scaled by their object's
// scale (see Physics); Animator and Animation run what the host registers for a clip (ClipPlayer).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}

	public class Collider2D : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic { get; set; }
		public float gravityScale { get; set; } = 1f;
		public Vector2 force { get; private set; }
		/// <summary>
		/// Forces and torque only add up here; Unity applies them to the body on the physics step.
		/// </summary>
		public float torque { get; private set; }

		public void AddForce(Vector2 f) { force += f; }
		public void AddTorque(float t) { torque += t; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class AudioSource : Behaviour
	{
		float _volume = 1f;

		public AudioClip clip { get; set; }
		public float pitch { get; set; } = 1f;
		public bool isPlaying { get; private set; }

		public float volume
		{
			get { return _volume; }
			set { _volume = Mathf.Clamp01(value); }
		}

		/// <summary>
		/// isPlaying stays true until Stop, unlike Unity, where it turns false when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static bool pause { get; set; }
	}

	class ClipEvent
	{
		public string Parameter;
		public float Delay;
		public Action<GameObject> Action;
	}

	// host: clips are engine assets and are not rebuilt; what a clip does that the game needs
	// (an animation event, moving or switching on a part) is registered by the host for the parameter
	// that starts the clip, and runs that many seconds (scaled) after the clip starts.
	public abstract class ClipPlayer : Behaviour
	{
		List<ClipEvent> _events = new List<ClipEvent>();

		public void AddClipEvent(string parameter, float delay, Action<GameObject> action)
		{
			_events.Add(new ClipEvent { Parameter = parameter, Delay = delay, Action = action });
		}

		internal void StartClip(string parameter)
		{
			foreach (ClipEvent e in _events)
			{
				if (e.Parameter == parameter)
				{
					Action<GameObject> action = e.Action;
					Engine.Schedule(gameObject, e.Delay, () => action(gameObject));
				}
			}
		}

		internal override Component Copy()
		{
			ClipPlayer copy = (ClipPlayer)base.Copy();
			copy._events = new List<ClipEvent>(_events);
			return copy;
		}
	}

	// A clip starts when a trigger is set or a bool is set to true.
	public class Animator : ClipPlayer
	{
		Dictionary<string, object> _values = new Dictionary<string, object>();

		public void SetTrigger(string name)
		{
			// The trigger is never reset here, so GetBool reads it as true later; in Unity a
			// transition that uses it clears it.
			_values[name] = true;
			StartClip(name);
		}

		public void SetBool(string name, bool value)
		{
			_values[name] = value;
			if (value)
			{
				StartClip(name);
			}
		}

		public void SetInteger(string name, int value) { _values[name] = value; }
		public void SetFloat(string name, float value) { _values[name] = value; }

		public bool GetBool(string name) { return Get<bool>(name); }
		public int GetInteger(string name) { return Get<int>(name); }

		T Get<T>(string name)
		{
			object value;
			return _values.TryGetValue(name, out value) && value is T ? (T)value : default(T);
		}

		internal override Component Copy()
		{
			Animator copy = (Animator)base.Copy();
			copy._values = new Dictionary<string, object>(_values);
			return copy;
		}
	}

	// Legacy animation: Play starts its one clip, whose events are registered under the parameter "".
	public class Animation : ClipPlayer
	{
		public bool isPlaying { get; private set; }

		public bool Play()
		{
			isPlaying = true;
			StartClip("");
			return true;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// The active scene camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				GameObject[] cameras = GameObject.FindGameObjectsWithTag("MainCamera");
				return cameras.Length > 0 ? cameras[0].GetComponent<Camera>() : null;
			}
		}

		// Orthographic: the ray goes straight into the screen from the world point under the screen point.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 c = transform.position;
			float height = 2f * orthographicSize, width = height * aspect;
			return new Ray(new Vector3(c.x + (position.x / Screen.width - 0.5f) * width,
			                           c.y + (position.y / Screen.height - 0.5f) * height, c.z), Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float height = 2f * orthographicSize, width = height * aspect;
			return new Vector3(((position.x - c.x) / width + 0.5f) * Screen.width,
			                   ((position.y - c.y) / height + 0.5f) * Screen.height, position.z - c.z);
		}
	}
}

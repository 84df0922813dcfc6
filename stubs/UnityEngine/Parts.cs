// Engine stand-in: assets (blank placeholders), the renderer's parts, the animator, the camera's
// projection, the navigation agent and the UI components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Mesh : Object { }
	public class Material : Object { }
	public class AudioClip : Object { }

	public class Renderer : Component
	{
		public Material sharedMaterial;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class AnimationEvent
	{
		public string functionName;
		public float time;
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		internal List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	public class Animator : Behaviour
	{
		[Serializable]
		public class ClipState
		{
			public string parameter;
			public AnimationClip clip;
			[NonSerialized] public float time;
		}

		Dictionary<string, object> parameters = new Dictionary<string, object>();
		// what the animator asset holds: each clip plays while its bool parameter is true
		[SerializeField] List<ClipState> states = new List<ClipState>();

		public void BindClip(string boolParameter, AnimationClip clip)
		{
			states.Add(new ClipState { parameter = boolParameter, clip = clip });
		}

		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) ? (float)v : 0f; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }

		// The clip's events go to the object, each when its time comes.
		internal override void EngineUpdate()
		{
			foreach (var s in states)
			{
				if (!GetBool(s.parameter))
				{
					s.time = 0f;
					continue;
				}
				float from = s.time;
				s.time += Time.deltaTime;
				foreach (var e in s.clip.events)
					if (e.time >= from && e.time < s.time && GetBool(s.parameter))
						gameObject.SendMessage(e.functionName);
				if (s.time >= s.clip.length)
					s.time -= s.clip.length;
			}
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		// x and y in pixels, z the depth in front of the camera
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float f = Screen.height * 0.5f / (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(Screen.width * 0.5f + p.x * f / p.z, Screen.height * 0.5f + p.y * f / p.z, p.z);
		}
	}
}

namespace UnityEngine.AI
{
	// Walks straight to its destination on the ground plane and stops at the edge of a static collider,
	// as at the edge of a navigation mesh baked around the static city.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public bool isStopped;
		Vector3 destination_;
		bool hasDestination;

		public Vector3 destination { get { return destination_; } set { destination_ = value; hasDestination = true; } }
		public Vector3 velocity { get; private set; }

		internal override void EngineUpdate()
		{
			velocity = Vector3.zero;
			Vector3 way = destination_ - transform.position;
			way.y = 0f;
			float step = Math.Min(speed * Time.deltaTime, way.magnitude);
			Vector3 next = transform.position + way.normalized * step;
			if (isStopped || !hasDestination || step < 1e-4f || Physics.Blocks(transform.position, next))
				return;
			transform.position = next;
			transform.rotation = Quaternion.LookRotation(way);
			velocity = way.normalized * (step / Time.deltaTime);
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke()
		{
			foreach (var l in listeners.ToArray())
				l();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : MonoBehaviour
	{
		public Color color = Color.white;
		public float fillAmount = 1f;
	}

	public class Button : MonoBehaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}

	public class InputField : MonoBehaviour
	{
		public string text = "";
	}
}

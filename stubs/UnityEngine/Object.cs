// Engine stand-in: objects, the scene hierarchy, components and behaviours, coroutines and cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Method)]
	public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

	public class Object
	{
		internal bool destroyed;
		string name_ = "";
		public virtual string name { get { return name_; } set { name_ = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name; }

		/// <summary>
		/// Each overload casts the original to GameObject, so passing a component throws
		/// InvalidCastException here. Unity also accepts a component: it clones that component's
		/// whole object and returns the copied component.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)(Object)Clone((GameObject)(Object)original, null, false, Vector3.zero, Quaternion.identity);
		}
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)(Object)Clone((GameObject)(Object)original, parent, false, Vector3.zero, Quaternion.identity);
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)(Object)Clone((GameObject)(Object)original, null, true, position, rotation);
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			return (T)(Object)Clone((GameObject)(Object)original, parent, true, position, rotation);
		}

		// Takes effect at the end of the frame in which t seconds have passed.
		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj != null)
				Engine.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		/// <summary>
		/// Only components are walked, so FindObjectsOfType&lt;GameObject&gt;() returns an empty
		/// array here. Unity returns the active GameObjects.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var found = new List<T>();
			foreach (var c in Engine.components)
				if (c is T && !c.destroyed && c.gameObject.activeInHierarchy)
					found.Add((T)(Object)c);
			return found.ToArray();
		}

		static GameObject Clone(GameObject original, Transform parent, bool place, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(original, map);
			root.name = original.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component)
					CopyFields(pair.Key, pair.Value, typeof(Component), map);
			if (parent != null)
				root.transform.SetParent(parent, false);
			if (place)
			{
				root.transform.position = position;
				root.transform.rotation = rotation;
			}
			if (root.activeInHierarchy)
				Engine.Propagate(root, true);
			return root;
		}

		static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name, original.transform.GetType());
			copy.tag = original.tag;
			copy.isStatic = original.isStatic;
			copy.activeSelf_ = original.activeSelf_;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (var c in original.components)
				if (!(c is Transform))
					map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (var child in original.transform.children)
			{
				Transform t = CopyTree(child.gameObject, map).transform;
				t.parent_ = copy.transform;
				copy.transform.children.Add(t);
			}
			return copy;
		}

		// Serialized fields are copied as the engine saves them; every other field keeps its initial value.
		static void CopyFields(object from, object to, Type stopAt, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != stopAt && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializable(f.FieldType))
						f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static bool IsSerializable(Type t)
		{
			if (t.IsArray)
				return IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializable(t.GetGenericArguments()[0]);
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			if (value == null || value is string || value.GetType().IsValueType)
				return value;
			if (value is Array)
			{
				var a = (Array)((Array)value).Clone();
				for (int i = 0; i < a.Length; i++)
					a.SetValue(CopyValue(a.GetValue(i), map), i);
				return a;
			}
			if (value is IList)
			{
				var list = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in (IList)value)
					list.Add(CopyValue(item, map));
				return list;
			}
			var ctor = value.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			object copy = ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(value.GetType());
			CopyFields(value, copy, null, map);
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelf_ = true;
		public string tag = "Untagged";
		public bool isStatic;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name = "New Game Object", params Type[] componentTypes)
		{
			this.name = name;
			Type transformType = Array.Find(componentTypes, t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
			transform = (Transform)Attach((Component)Activator.CreateInstance(transformType, true));
			Engine.objects.Add(this);
			foreach (var t in componentTypes)
				if (t != transformType)
					AddComponent(t);
		}

		internal Component Attach(Component c)
		{
			c.gameObject_ = this;
			components.Add(c);
			Engine.components.Add(c);
			return c;
		}

		public bool activeSelf { get { return activeSelf_; } }
		public bool activeInHierarchy
		{
			get { return activeSelf_ && !destroyed && (transform.parent_ == null || transform.parent_.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelf_ == value)
				return;
			bool was = activeInHierarchy;
			activeSelf_ = value;
			if (was != activeInHierarchy)
				Engine.Propagate(this, !was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = Attach((Component)Activator.CreateInstance(type, true));
			Behaviour b = c as Behaviour;
			if (b != null && activeInHierarchy)
			{
				b.awoken = true;
				Engine.Message(b, "Awake");
				if (b.enabled)
					Engine.Message(b, "OnEnable");
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (var c in components)
				if (c is T && !c.destroyed)
					return (T)(object)c;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (var c in components)
				if (c is T && !c.destroyed)
					list.Add((T)(object)c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			GetComponentsInChildren(includeInactive, list);
			return list.ToArray();
		}

		// self first, then the children depth first
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			foreach (var c in components)
				if (c is T && !c.destroyed)
					result.Add((T)(object)c);
			foreach (var child in transform.children.ToArray())
				child.gameObject.GetComponentsInChildren(includeInactive, result);
		}

		/// <summary>
		/// Inactive objects on the way up are searched too. Unity's overload without
		/// includeInactive returns only components on active objects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent_)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null)
					return c;
			}
			return default(T);
		}

		// Calls the method of that name on every MonoBehaviour of this object, with value when it takes one.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					Engine.Message((MonoBehaviour)c, methodName, value);
		}

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub. Unity throws a
		/// UnityException for a tag missing from its tag list.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject gameObject_;
		public GameObject gameObject { get { return gameObject_; } }
		public Transform transform { get { return gameObject_.transform; } }
		public override string name { get { return gameObject_.name; } set { gameObject_.name = value; } }
		public string tag { get { return gameObject_.tag; } set { gameObject_.tag = value; } }
		public T GetComponent<T>() { return gameObject_.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject_.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject_.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject_.GetComponentsInChildren<T>(includeInactive); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { gameObject_.GetComponentsInChildren(includeInactive, result); }
		public T GetComponentInParent<T>() { return gameObject_.GetComponentInParent<T>(); }
	}

	public class Transform : Component
	{
		internal Transform parent_;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parent_; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// A root transform always reports 0 here. Unity returns its index among the scene's root
		/// objects.
		/// </summary>
		public int GetSiblingIndex() { return parent_ == null ? 0 : parent_.children.IndexOf(this); }
		/// <summary>
		/// Only a direct child with exactly that name matches. Unity also follows slash-separated
		/// paths such as a/b down the hierarchy.
		/// </summary>
		public Transform Find(string n) { return children.Find(c => c.name == n); }

		internal Vector3 lossyScale { get { return parent_ == null ? localScale : Vector3.Scale(parent_.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parent_ == null ? localPosition : parent_.TransformPoint(localPosition); }
			set { localPosition = parent_ == null ? value : parent_.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
			set { localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
		}

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position, scl = lossyScale;
			Quaternion rot = rotation;
			bool was = gameObject.activeInHierarchy;
			if (parent_ != null)
				parent_.children.Remove(this);
			parent_ = p;
			if (p != null)
				p.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(scl.x / ps.x, scl.y / ps.y, scl.z / ps.z);
			}
			if (was != gameObject.activeInHierarchy)
				Engine.Propagate(gameObject, !was);
		}
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// Reads and writes localPosition directly and ignores anchors and pivot. In Unity this is
		/// the pivot's offset from the anchor reference point, so the two values differ whenever
		/// the anchors do not coincide with the parent's pivot.
		/// </summary>
		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}

	public class Behaviour : Component
	{
		[SerializeField] bool enabled_ = true;
		internal bool awoken, started;

		public bool enabled
		{
			get { return enabled_; }
			set
			{
				if (enabled_ == value)
					return;
				enabled_ = value;
				if (awoken && gameObject.activeInHierarchy)
					Engine.Message(this, value ? "OnEnable" : "OnDisable");
			}
		}

		// The engine's own work for this component, once a frame after the scripts' Update.
		internal virtual void EngineUpdate() { }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(string methodName)
		{
			return Engine.StartCoroutine(this, (IEnumerator)Engine.FindMethod(GetType(), methodName).Invoke(this, null), methodName);
		}
		// Stops only the coroutines started by that name.
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal object waitFor;
		internal float resumeAt;
		internal int yieldFrame;
		internal bool done;
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForFixedUpdate : YieldInstruction { }
}

// Plain stand-in for the game engine's objects, components, transforms and behaviours (the engine cannot run here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// This class has no == overload, so a destroyed object still compares unequal to null, unlike
	/// Unity, where it compares equal.
	/// </summary>
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj != null)
				Runtime.doomed.Add((obj, Runtime.time + t));
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj != null)
				Runtime.DestroyNow(obj);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// Only a GameObject is copied here; passing a component gives null. Unity clones the
			// component's GameObject and returns the copied component.
			return Runtime.Copy(original as GameObject, position, rotation) as T;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true;
		internal readonly bool template;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool template)
		{
			this.name = name;
			this.template = template;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			if (!template)
				Runtime.objects.Add(this);
		}

		public Transform transform { get; }
		internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
			// scripts.
			active = value;
		}

		public T GetComponent<T>() where T : class
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(required.type.IsInstanceOfType))
					AddComponent(required.type);
			var component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			if (!template)
				Runtime.Awaken(component);
			return component;
		}

		public static GameObject Find(string name)
		{
			return Runtime.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Runtime.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : class
		{
			if (!gameObject.activeInHierarchy)
				return null;
			return GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		internal Quaternion localRotation { get; set; } = Quaternion.identity;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value);
		}

		public void Translate(Vector3 translation)
		{
			position += rotation * translation;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool started;
		[NonSerialized] internal List<Coroutine> routines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine(routine);
			coroutine.Step();
			if (!coroutine.done)
				routines.Add(coroutine);
			return coroutine;
		}

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo method = Runtime.FindMethod(GetType(), methodName);
			return StartCoroutine((IEnumerator)method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value }));
		}

		public void StopCoroutine(Coroutine routine)
		{
			routine.done = true;
			routines.Remove(routine);
		}

		public void StopAllCoroutines()
		{
			routines.ForEach(r => r.done = true);
			routines.Clear();
		}
	}

	public sealed class Coroutine
	{
		readonly IEnumerator routine;
		internal bool done;
		object wait;
		long frame;
		double until;

		internal Coroutine(IEnumerator routine)
		{
			this.routine = routine;
		}

		internal bool Ready => Runtime.frame > frame && (wait is WaitForSeconds ? Runtime.time >= until - 1e-6 : !(wait is WWW www) || www.Finish());

		internal void Step()
		{
			bool more = false;
			try
			{
				more = routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			done |= !more;
			wait = routine.Current;
			frame = Runtime.frame;
			if (wait is WaitForSeconds seconds)
				until = Runtime.time + seconds.seconds;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}

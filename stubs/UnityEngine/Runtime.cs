// Plain stand-in for the game engine's player loop (the engine cannot run here): scenes, frames, messages,
// coroutines, prefabs, destruction and a plain trigger physics. The host drives it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	internal static class Runtime
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
		internal static readonly List<(string name, Action compose)> scenes = new List<(string, Action)>();
		internal static readonly List<string> labels = new List<string>();
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
		internal static readonly List<Vector2> touches = new List<Vector2>();
		static readonly List<MonoBehaviour> toAwake = new List<MonoBehaviour>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static bool composing;
		internal static long frame;
		internal static double time, realTime;
		internal static Scene active;
		internal static object pendingLoad;
		internal static bool quit;

		// Destroys the scene's objects and composes another one, then wakes and starts what it holds.
		internal static bool Load(object scene)
		{
			int index = scene is int built ? (built < scenes.Count ? built : -1) : scenes.FindIndex(s => s.name == (string)scene);
			if (index < 0)
				return false;
			objects.ToList().ForEach(DestroyNow);
			doomed.Clear();
			touching.Clear();
			active = new Scene(scenes[index].name, index);
			composing = true;
			scenes[index].compose();
			composing = false;
			var waking = toAwake.ToList();
			toAwake.Clear();
			waking.ForEach(m => Send(m, "Awake"));
			StartAll();
			return true;
		}

		// Start, as the engine sends it before its first frame of a scene reads input.
		static void StartAll()
		{
			foreach (var behaviour in Behaviours().Where(b => !b.started))
			{
				behaviour.started = true;
				Send(behaviour, "Start");
			}
		}

		/// <summary>
		/// Sends Awake even to behaviours on inactive objects, unlike Unity, which waits until the
		/// object becomes active.
		/// </summary>
		internal static void Awaken(Component component)
		{
			if (component is MonoBehaviour behaviour)
			{
				if (composing)
					toAwake.Add(behaviour);
				else
					Send(behaviour, "Awake");
			}
		}

		internal static GameObject Prefab(string name)
		{
			return new GameObject(name, true);
		}

		// One frame, in the engine's order.
		internal static void Step()
		{
			frame++;
			// Each frame lasts a fixed 0.02 seconds here, scaled by timeScale, while Unity
			// measures each frame's real duration.
			Time.deltaTime = 0.02f * Time.timeScale;
			time += Time.deltaTime;
			realTime += 0.02;
			StartAll();
			if (Time.timeScale > 0)
			{
				// In this stub FixedUpdate and physics run once per frame, while Unity runs them
				// as many times as fixed timesteps fit into the frame.
				Each("FixedUpdate");
				Physics();
			}
			Each("Update");
			foreach (var behaviour in Behaviours())
				foreach (var routine in behaviour.routines.ToList())
					if (!routine.done && routine.Ready)
					{
						routine.Step();
						if (routine.done)
							behaviour.routines.Remove(routine);
					}
			labels.Clear();
			Each("OnGUI");
			foreach (var dying in doomed.Where(d => d.at <= time + 1e-6).ToList())
			{
				doomed.Remove(dying);
				DestroyNow(dying.obj);
			}
			if (pendingLoad != null)
			{
				object scene = pendingLoad;
				pendingLoad = null;
				Load(scene);
			}
			pressed.Clear();
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		static void Each(string message)
		{
			foreach (var behaviour in Behaviours())
				if (behaviour.started && behaviour.enabled && !behaviour.destroyed)
					Send(behaviour, message);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo method))
			{
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
				methods[(type, name)] = method;
			}
			return method;
		}

		static void Send(MonoBehaviour behaviour, string message, params object[] args)
		{
			MethodInfo method = FindMethod(behaviour.GetType(), message);
			if (method == null)
				return;
			try
			{
				method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			obj.destroyed = true;
			if (obj is GameObject gameObject)
			{
				gameObject.transform.children.ToList().ForEach(c => DestroyNow(c.gameObject));
				gameObject.components.ForEach(Ended);
				gameObject.transform.parent?.children.Remove(gameObject.transform);
				objects.Remove(gameObject);
			}
			else if (obj is Component component)
			{
				component.gameObject.components.Remove(component);
				Ended(component);
			}
		}

		static void Ended(Component component)
		{
			component.destroyed = true;
			if (component is MonoBehaviour behaviour)
			{
				behaviour.StopAllCoroutines();
				Send(behaviour, "OnDestroy");
			}
		}

		// A live copy of a prefab or object: every component field by field, references inside it pointing at the copy.
		internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Clone(original, null, map);
			foreach (var pair in map)
				if (pair.Key is Component component && !(component is Transform))
					for (Type t = component.GetType(); t != typeof(Object); t = t.BaseType)
						foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!field.IsNotSerialized)
							{
								object value = field.GetValue(component);
								field.SetValue(pair.Value, value != null && map.TryGetValue(value, out object mapped) ? mapped : value);
							}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			map.Values.OfType<Component>().ToList().ForEach(Awaken);
			return copy;
		}

		static GameObject Clone(GameObject original, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag, active = original.active };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			foreach (Component component in original.components.Where(c => !(c is Transform)))
			{
				var made = (Component)Activator.CreateInstance(component.GetType(), true);
				made.gameObject = copy;
				copy.components.Add(made);
				map[component] = made;
			}
			original.transform.children.ForEach(c => Clone(c.gameObject, copy.transform, map));
			return copy;
		}

		// Colliders are world boxes; a pair that begins to overlap sends OnTriggerEnter both ways.
		static void Physics()
		{
			foreach (var body in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody>()).ToList())
				if (!body.isKinematic)
				{
					body.velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
					body.transform.position += body.velocity * Time.deltaTime;
				}
			var boxes = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled)
				.Select(c => (collider: c, center: c.transform.position, size: c.Size)).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					var a = boxes[i];
					var b = boxes[j];
					// No isTrigger or Rigidbody check is made, and no stay or exit messages are
					// sent; Unity sends trigger messages only when the pair has a trigger collider
					// and a Rigidbody.
					if (a.collider.gameObject == b.collider.gameObject || Math.Abs(a.center.x - b.center.x) * 2 >= a.size.x + b.size.x
						|| Math.Abs(a.center.y - b.center.y) * 2 >= a.size.y + b.size.y || Math.Abs(a.center.z - b.center.z) * 2 >= a.size.z + b.size.z)
						continue;
					now.Add((a.collider, b.collider));
					if (touching.Contains((a.collider, b.collider)))
						continue;
					a.collider.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => Send(m, "OnTriggerEnter", b.collider));
					b.collider.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => Send(m, "OnTriggerEnter", a.collider));
				}
			touching = now;
		}
	}
}

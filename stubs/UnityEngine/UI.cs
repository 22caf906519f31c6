// Plain stand-in for the game engine's UI, event system and scene manager (the engine cannot run here).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		string shown = "";
		public string text { get => shown; set => shown = value ?? ""; }
	}

	public class InputField : Behaviour
	{
		string typed = "";
		public string text { get => typed; set => typed = value ?? ""; }
	}

	public class Scrollbar : Behaviour
	{
		public float value;
	}

	public class Button : Behaviour
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class RawImage : Behaviour
	{
		float from = 1f, to = 1f, duration;
		double start;
		bool unscaled;

		internal float alpha
		{
			get
			{
				double passed = (unscaled ? Runtime.realTime : Runtime.time) - start;
				return passed >= duration ? to : Mathf.Lerp(from, to, (float)(passed / duration));
			}
		}

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			from = this.alpha;
			to = alpha;
			this.duration = duration;
			unscaled = ignoreTimeScale;
			start = unscaled ? Runtime.realTime : Runtime.time;
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) => listeners.Add(call);
		public void Invoke() => listeners.ForEach(l => l());
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		public GameObject firstSelectedGameObject;
		public GameObject currentSelectedGameObject { get; private set; }

		/// <summary>
		/// In this stub this only stores the selection; Unity's EventSystem also sends deselect and
		/// select events to the old and new objects.
		/// </summary>
		public void SetSelectedGameObject(GameObject selected)
		{
			currentSelectedGameObject = selected;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Only Single exists in this stub; Unity also has Additive.
	/// </summary>
	public enum LoadSceneMode { Single }

	public struct Scene
	{
		internal Scene(string name, int buildIndex)
		{
			this.name = name;
			this.buildIndex = buildIndex;
		}

		public string name { get; }
		public int buildIndex { get; }
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName, LoadSceneMode mode) => Runtime.pendingLoad = sceneName;
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => Runtime.pendingLoad = sceneBuildIndex;
		public static Scene GetActiveScene() => Runtime.active;
	}
}

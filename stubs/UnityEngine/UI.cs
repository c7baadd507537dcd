// Stand-in for the engine's UI components, UnityEvent and SceneManager.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
	}

	/// <summary>
	/// Setting isOn to a new value invokes onValueChanged, as a click does.
	/// </summary>
	public class Toggle : Behaviour {
		[SerializeField] bool on;
		public UnityEvent onValueChanged = new UnityEvent();

		public bool isOn {
			get { return on; }
			set {
				if (on == value)
					return;
				on = value;
				onValueChanged.Invoke();
			}
		}
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction ();

	public class UnityEvent {
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener (UnityAction call) {
			listeners.Add(call);
		}

		public void Invoke () {
			foreach (UnityAction call in listeners.ToArray())
				call();
		}
	}
}

namespace UnityEngine.SceneManagement {
	/// <summary>
	/// The host registers a builder for each build index (the build settings). LoadScene loads at
	/// the end of the frame, as the engine does: the loaded scene is cleared, the builder runs, and
	/// then the active objects get Awake and OnEnable.
	/// </summary>
	public static class SceneManager {
		static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static int pending = -1;

		public static void Register (int buildIndex, Action build) {
			scenes[buildIndex] = build;
		}

		public static void LoadScene (int buildIndex) {
			pending = buildIndex;
		}

		internal static void LoadPending () {
			if (pending < 0)
				return;
			Action build = scenes[pending];
			pending = -1;
			Object.ClearScene();
			GameObject.loading = true;
			try {
				build();
			} finally {
				GameObject.loading = false;
			}
			foreach (GameObject obj in GameObject.scene.ToArray()) {
				if (obj.transform.parent is null && obj.activeInHierarchy)
					obj.Wake();
			}
		}
	}
}

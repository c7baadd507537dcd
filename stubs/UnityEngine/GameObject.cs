// Stand-in for the engine's GameObject: the loaded scene's objects, their components, active state
// with the Awake/OnEnable/OnDisable messages it sends, lookups by name and tag, and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		// While the host builds a scene, messages wait until the whole scene is there.
		internal static bool loading;

		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";

		public GameObject (string name) {
			this.name = name;
			scene.Add(this);
			Attach(new Transform());
		}

		public Transform transform { get; private set; }

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parentTransform is null || transform.parentTransform.gameObject.activeInHierarchy); }
		}

		internal Component Attach (Component c) {
			c.gameObject = this;
			components.Add(c);
			if (c is Transform)
				transform = (Transform)c;
			if (c is MonoBehaviour)
				MonoBehaviour.all.Add((MonoBehaviour)c);
			return c;
		}

		internal Transform ReplaceTransform (Transform t) {
			components.Remove(transform);
			Attach(t);
			components.Remove(t);
			components.Insert(0, t);
			return t;
		}

		/// <summary>
		/// Adding a RectTransform replaces the Transform; do it before parenting the object.
		/// </summary>
		public T AddComponent<T> () where T : Component {
			T c = (T)Activator.CreateInstance(typeof(T), true);
			if (c is Transform)
				return (T)(Component)ReplaceTransform((Transform)(Component)c);
			Attach(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (!loading && b != null && activeInHierarchy)
				b.Wake();
			return c;
		}

		public T GetComponent<T> () {
			foreach (Component c in components) {
				if (c is T)
					return (T)(object)c;
			}
			return default(T);
		}

		public T[] GetComponents<T> () {
			List<T> found = new List<T>();
			foreach (Component c in components) {
				if (c is T)
					found.Add((T)(object)c);
			}
			return found.ToArray();
		}

		public void SetActive (bool value) {
			if (active == value)
				return;
			bool was = activeInHierarchy;
			active = value;
			ActiveChanged(was);
		}

		internal void ActiveChanged (bool was) {
			if (loading || was == activeInHierarchy)
				return;
			if (was)
				Sleep();
			else
				Wake();
		}

		/// <summary>
		/// Sends Awake (first time only) and OnEnable to the behaviours of this object and of its
		/// children that are active, as the object becomes active in the hierarchy.
		/// </summary>
		internal void Wake () {
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour && activeInHierarchy)
					((MonoBehaviour)c).Wake();
			}
			foreach (Transform child in transform.children.ToArray()) {
				if (child.gameObject.active && activeInHierarchy)
					child.gameObject.Wake();
			}
		}

		/// <summary>
		/// Sends OnDisable to the enabled behaviours of this object and its active children.
		/// </summary>
		internal void Sleep () {
			foreach (Component c in components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.awoken && b.isEnabled)
					b.Send("OnDisable");
			}
			foreach (Transform child in transform.children.ToArray()) {
				if (child.gameObject.active)
					child.gameObject.Sleep();
			}
		}

		internal void MarkDestroyed () {
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.MarkDestroyed();
			foreach (Component c in components) {
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken)
					((MonoBehaviour)c).Send("OnDestroy");
				c.destroyed = true;
				if (c is MonoBehaviour)
					MonoBehaviour.all.Remove((MonoBehaviour)c);
			}
			destroyed = true;
			scene.Remove(this);
		}

		public void SendMessage (string methodName, object value) {
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour)
					((MonoBehaviour)c).Send(methodName, value);
			}
		}

		public static GameObject Find (string name) {
			return scene.Find(obj => obj.activeInHierarchy && obj.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return scene.Find(obj => obj.activeInHierarchy && obj.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return scene.FindAll(obj => obj.activeInHierarchy && obj.tag == tag).ToArray();
		}
	}
}

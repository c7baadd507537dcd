// Stand-in for the engine's UnityEngine.Object: names, copies of objects with their children and
// components, deferred and immediate destroys, and the rule that a destroyed object equals null.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		static List<GameObject> pendingDestroys = new List<GameObject>();

		public static bool operator == (Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool (Object o) {
			return o != null;
		}

		public override bool Equals (object o) {
			return base.Equals(o);
		}

		public override int GetHashCode () {
			return base.GetHashCode();
		}

		/// <summary>
		/// Copies the object with its children and components. Public and [SerializeField] fields are
		/// copied; references to objects inside the copied tree point to the copies, others stay.
		/// The copy keeps the original's local values and activeSelf, is parented before its Awake,
		/// and wakes when it is active in the hierarchy.
		/// </summary>
		public static GameObject Instantiate (GameObject original, Transform parent = null) {
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(original, map);
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component)
					CopyFields(pair.Key, pair.Value, map);
			}
			copy.name = original.name + "(Clone)";
			copy.transform.SetParent(parent, false);
			if (copy.activeInHierarchy)
				copy.Wake();
			return copy;
		}

		static GameObject CopyTree (GameObject source, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.active = source.active;
			map[source] = copy;
			foreach (Component c in source.components) {
				if (c is RectTransform)
					map[c] = copy.ReplaceTransform(new RectTransform());
				else if (c is Transform)
					map[c] = copy.transform;
				else
					map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			}
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
			return copy;
		}

		static void CopyFields (Object source, Object copy, Dictionary<Object, Object> map) {
			if (source is Behaviour)
				((Behaviour)copy).isEnabled = ((Behaviour)source).isEnabled;
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
						f.SetValue(copy, Remap(f.GetValue(source), map));
				}
			}
		}

		static object Remap (object value, Dictionary<Object, Object> map) {
			Object o = value as Object;
			if (!ReferenceEquals(o, null) && map.ContainsKey(o))
				return map[o];
			Array array = value as Array;
			if (array == null)
				return value;
			array = (Array)array.Clone();
			for (int i = 0; i < array.Length; i++)
				array.SetValue(Remap(array.GetValue(i), map), i);
			return array;
		}

		/// <summary>
		/// Destroys the object at the end of the frame; null is ignored.
		/// </summary>
		public static void Destroy (GameObject obj) {
			if (!ReferenceEquals(obj, null))
				pendingDestroys.Add(obj);
		}

		public static void DestroyObject (GameObject obj) {
			Destroy(obj);
		}

		public static void DestroyImmediate (GameObject obj) {
			if (obj == null)
				return;
			if (obj.activeInHierarchy)
				obj.Sleep();
			obj.MarkDestroyed();
			obj.transform.SetParent(null, false);
		}

		internal static void DestroyPending () {
			GameObject[] pending = pendingDestroys.ToArray();
			pendingDestroys.Clear();
			foreach (GameObject obj in pending)
				DestroyImmediate(obj);
		}

		internal static void ClearScene () {
			pendingDestroys.Clear();
			foreach (GameObject obj in GameObject.scene.ToArray())
				obj.MarkDestroyed();
			MonoBehaviour.all.Clear();
		}

		public static T FindObjectOfType<T> () where T : Object {
			foreach (GameObject obj in GameObject.scene) {
				T found = obj.GetComponent<T>();
				if (obj.activeInHierarchy && found != null)
					return found;
			}
			return null;
		}
	}
}

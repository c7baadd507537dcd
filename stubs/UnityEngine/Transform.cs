// Stand-in for the engine's Transform and RectTransform: the parent and children, local values, and
// world values that compose through the parents.
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// Setting the parent keeps the world position and rotation.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public void SetParent (Transform value, bool worldPositionStays) {
			bool was = gameObject.activeInHierarchy;
			Vector3 p = position;
			Quaternion r = rotation;
			if (!(parentTransform is null))
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (!(value is null))
				value.children.Add(this);
			// Only position and rotation are restored and localScale stays as it was, so under a
			// scaled parent the world scale changes; the engine also adjusts the scale to keep it
			// in world space.
			if (worldPositionStays) {
				position = p;
				rotation = r;
			}
			gameObject.ActiveChanged(was);
		}

		Vector3 lossyScale {
			get { return parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition); }
			set {
				if (parentTransform is null) {
					localPosition = value;
					return;
				}
				Vector3 s = parentTransform.lossyScale;
				Vector3 p = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
				localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
			}
		}

		public Quaternion rotation {
			get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}

		public int childCount {
			get { return children.Count; }
		}

		public int GetSiblingIndex () {
			if (!(parentTransform is null))
				return parentTransform.children.IndexOf(this);
			return GameObject.scene.FindAll(obj => obj.transform.parentTransform is null).IndexOf(gameObject);
		}

		public void DetachChildren () {
			foreach (Transform child in children.ToArray())
				child.SetParent(null, true);
		}

		public void LookAt (Vector3 worldPosition, Vector3 worldUp) {
			rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
		}
	}

	public class RectTransform : Transform {
		public Rect rect;
	}
}

using UnityEngine;

namespace CyneVik.GameConstructor {
	/// <summary>
	/// The one T in the scene, found on first use and kept until it is destroyed.
	/// </summary>
	public class SingletonPrefab<T> : MonoBehaviour where T : MonoBehaviour {
		static T instance;

		public static T Instance {
			get {
				if (instance == null)
					instance = FindObjectOfType<T>();
				return instance;
			}
		}
	}
}

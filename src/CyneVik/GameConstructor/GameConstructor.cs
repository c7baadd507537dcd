using UnityEngine;

namespace CyneVik.GameConstructor {
	/// <summary>
	/// The garage car sets: cars1 City, cars2 OffRoad, cars3 Big, cars4 Heavy.
	/// </summary>
	public class GameConstructor : SingletonPrefab<GameConstructor> {
		public GameObject[] cars1;
		public GameObject[] cars2;
		public GameObject[] cars3;
		public GameObject[] cars4;
	}
}

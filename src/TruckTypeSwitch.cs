using UnityEngine;

/// <summary>
/// One entry per Heavy level, from level 1: true where the level is played with the cistern truck.
/// </summary>
public class TruckTypeSwitch : MonoBehaviour {

	public bool[] isCistern;
}

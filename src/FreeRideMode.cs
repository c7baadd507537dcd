/*
 * Marks free ride by setting every mode's current level to 999, a value that Globals.UnPause
 * checks.
 */
using UnityEngine;

public class FreeRideMode : MonoBehaviour {
	
	public Globals global;	

	public void StartMode()
	{
		global.currentLvlCity = 999;
		global.currentLvlOffRoad = 999;
		global.currentLvlBig = 999;
		global.currentLvlHeavy = 999;
	}
}

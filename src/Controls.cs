/*
 * Keeps the steering choice in the "Controls" pref: 0, which is also the value when unset, means
 * steering wheel, and 1 means arrows. Start applies the saved choice to the RCC settings and the
 * toggles, and Toggle saves the wheel toggle's state.
 */
using UnityEngine;
using UnityEngine.UI;

public class Controls : MonoBehaviour {

	public Toggle wheel;
	public Toggle arrows;
	
	void Start () {
		if (PlayerPrefs.GetInt("Controls") == 0)
		{
			RCC_Settings.instance.useSteeringWheelForSteering = true;
			wheel.isOn = true;
			arrows.isOn = false;
		}
		else
		{
			RCC_Settings.instance.useSteeringWheelForSteering = false;
			wheel.isOn = false;
			arrows.isOn = true;
		}
	}

	public void Toggle () {
		if (wheel.isOn)
		{
			RCC_Settings.instance.useSteeringWheelForSteering = true;
			PlayerPrefs.SetInt("Controls",0);
		}
		else
		{
			RCC_Settings.instance.useSteeringWheelForSteering = false;
			PlayerPrefs.SetInt("Controls",1);
		}
	}
}

/*
 * Each frame, sets the vehicle's clutch inertia to targetInertia while the dashboard gear button
 * reports direction 0, and to defaultInertia otherwise.
 */
using UnityEngine;

public class ClutchInertiaFixer : MonoBehaviour {

    public float defaultInertia;
	public float targetInertia = 0.4f;
	public RCC_CarControllerV3 rcc_ctrl;
	public RCC_UIDashboardButton rcc_ui;
	public int gear; 

	void Start ()
	{
		rcc_ui = transform.GetComponent<OnEnableCars>().gear.transform.GetComponent<RCC_UIDashboardButton>();
	}
	
	void Update ()
	{
		gear = rcc_ui.gearDirection;
		if (gear == 0)
		{
			rcc_ctrl.clutchInertia = targetInertia;
		}
		else
		{
			rcc_ctrl.clutchInertia = defaultInertia;
		}
	}
}

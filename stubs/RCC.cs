// Stand-in for the bought car physics asset (RCC): the fields and plain behaviour that the game's
// scripts use. The physics itself is not rebuilt; the host moves the cars and sets their velocities.
using System.Collections;
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour {
	public bool canControl = true;
	public float gasInput;
	public bool repairNow;
	public float clutchInertia = 0.25f;
	public int currentGear;

	IEnumerator ChangingGear (int gear) {
		currentGear = gear;
		yield break;
	}
}

public class RCC_UIDashboardButton : MonoBehaviour {
	public int gearDirection = 1;
}

public class RCC_UISteeringWheelController : MonoBehaviour {
	public float input;
	public Vector2 steeringWheelCenter;
	public RectTransform steeringWheelRect;

	/// <summary>
	/// Touch is the host's: there are no touch events to register again.
	/// </summary>
	public void SteeringWheelEventsInit () {
	}
}

public class RCC_UIController : MonoBehaviour {
	public bool pressing;
}

public class RCC_Settings {
	static RCC_Settings settings;
	public bool useSteeringWheelForSteering;

	public static RCC_Settings instance {
		get {
			if (settings == null)
				settings = new RCC_Settings();
			return settings;
		}
	}
}

public class RCC_Camera : MonoBehaviour {
	public Transform playerCar;
	public float TPSDistance = 6f;
	public float TPSHeight = 2f;
}

public class RCC_CameraConfig : MonoBehaviour {
	public float distance = 6f;
	public float height = 2f;
}

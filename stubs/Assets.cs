// Stand-ins for the bought orbit camera (bl_CameraOrbit), the post-processing renderer
// (IOGFXPostProcessing) and the event tracking service (Click4OfferEventTracker), and empty
// declarations of the asset namespaces that the scripts name but use nothing from.
using UnityEngine;

public class bl_CameraOrbit : MonoBehaviour {
	public Transform Target;

	public void SetTarget (Transform target) {
		Target = target;
	}
}

/// <summary>
/// renderScale is the share of the screen resolution that is rendered; UpdateResolution halves it
/// while govnoFon is set.
/// </summary>
public class IOGFXPostProcessing : MonoBehaviour {
	public bool govnoFon;
	public float renderScale = 1f;

	public void UpdateResolution () {
		renderScale = govnoFon ? 0.5f : 1f;
	}
}

public static class Click4OfferEventTracker {
	public static void SendEvent (string name) {
		Debug.Log("Event sent: " + name);
	}
}

namespace CnControls {
}

namespace INab.CitiesAndStats.Vehicles.Interface {
}

namespace INab.CitiesAndStats.Vehicles.GeneratedScripts {
}

namespace INab.CitiesAndStats.EditorUtilities {
}

namespace INab.CitiesAndStats.Demo {
}

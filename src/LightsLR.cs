/*
 * Blinks the Light on this GameObject, keeping it on for delay seconds and then off for delay
 * seconds. Enabling the component restarts with the light on, and disabling it leaves the light
 * off.
 */
using UnityEngine;
using UnityEngine.UI;

public class LightsLR : MonoBehaviour {

    Light lights;
    public float delay = 0.5f;
    float timer = 0.5f;
    bool on = true;

    void Awake() {
        lights = GetComponent<Light>();
    }

    void OnEnable() {
        lights.enabled = true;
        on = true;
        timer = delay;
    }

    void OnDisable() {
        lights.enabled = false;
        on = false;
    }

    void Update() {
        if(on) {
            timer -= Time.deltaTime;
            if(timer <= 0) {
                lights.enabled = false;
                on = false;
                timer = delay;
            }
        }
        // This also runs in the same frame the light was switched off, so the off phase loses one
        // frame's time.
        if(!on) {
            timer -= Time.deltaTime;
            if(timer <= 0) {
                lights.enabled = true;
                on = true;
                timer = delay;
            }
        }
    }
}

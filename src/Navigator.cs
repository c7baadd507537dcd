/*
 * Runs the parking checks for the player's car. Trigger callbacks record when the car enters the
 * zone that controller.manager.target points at. Update compares position, heading and speed with
 * that zone each frame and runs a stop-and-wait countdown, and a finished countdown reports to the
 * LevelController through CarInZone. Collisions are reported through controller.Crash.
 * SetLvlController must run before any trigger or collision arrives, because those callbacks
 * dereference controller.
 */
using UnityEngine;
using CyneVik;
using UnityEngine.UI;

public class Navigator : MonoBehaviour {
    public Globals global;
    public RCC_CarControllerV3 rcc;
    public float velocity;
    public LevelController controller;
    public bool inZone;
    public Transform zone;
    public float diffX, diffZ, diffRot;
    public float zoneTimerMax = 4f;
    public float zoneTimer;
    public GameObject zonator;
    public Text zoneText;
    public GameObject stopGO, waitGO, turn;
    public Text stop, wait;
    public AudioClip clip;
    int blipCount = 0;
    bool crash = false;
    float collisionTimer = 1f;
    /// <summary>
    /// This 1-based number of the current zone appears next to the zone total and goes up after
    /// each completed wait.
    /// </summary>
    int currentZoneCount= 1;
    int zonesCount;
    public TruckTypeSwitch truckSwitch;
    Transform lastCollider = null;

    void Start () {
        zoneTimer = zoneTimerMax;
        // Tagged zones are counted once here, so zones created later are not in the total.
        zonesCount = GameObject.FindGameObjectsWithTag("Zone").Length;
    }

    public void SetLvlController() {
        controller = GameObject.FindGameObjectWithTag("LevelController").GetComponent<LevelController>();
        rcc.canControl = true;
        controller.enabled = true;
        controller.StartLevel();
        truckSwitch = GameObject.Find("PREFABED_CARS").GetComponent<TruckTypeSwitch>();
    }

    void Update() {
        if(crash) {
            collisionTimer -= Time.deltaTime;
            if(collisionTimer <= 0f) {
                collisionTimer = 1f;
                crash = false;
            }
        }

        // Speed is in units per second and is compared below against 0.1 to decide whether the car
        // has stopped.
        velocity = transform.GetComponent<Rigidbody>().velocity.magnitude;

        if(inZone == true) {
            zonator.SetActive(true);
            zoneText.text = "ZONE " + currentZoneCount + " / " + zonesCount;
            diffX = zone.localPosition.x - transform.localPosition.x;
            diffZ = zone.localPosition.z - transform.localPosition.z;
            // The angle between the car's and the zone's forward directions ranges from 0 to 180
            // degrees, and 0 means facing the same way.
            diffRot = Mathf.Abs(Vector3.Angle(transform.forward, zone.forward));

            // Being within 2 units on both axes while facing roughly the opposite way (120 degrees
            // or more) shows the turn hint.
            if(Mathf.Abs(diffX) <= 2f && Mathf.Abs(diffZ) <= 2f && diffRot >= 120f) {
                turn.SetActive(true);
            } else {
                turn.SetActive(false);
            }

            // The car counts as parked when it is within 1 unit on x, 0.5 on z and 5 degrees of
            // the zone heading.
            if(Mathf.Abs(diffX) <= 1f && Mathf.Abs(diffZ) <= 0.5f && diffRot <= 5f) {
                
                if(velocity <= 0.1f) {
                    stopGO.SetActive(false);
                    zoneTimer -= Time.deltaTime;
                    waitGO.SetActive(true);
                    // With the default maximum of 4, the text counts from 6 down to 1. For
                    // example, zoneTimer 1.3 shows (int)3.3 = 3.
                    wait.text = "WAIT: " + (int)(zoneTimer + 2);
                    // blipCount makes each of the three beeps fire once, at zoneTimer 2, 1 and 0,
                    // in that order.
                    if(zoneTimer <= 2f && blipCount == 0) {
                        zone.GetComponent<AudioSource>().PlayOneShot(clip);
                        blipCount++;
                    }
                    if(zoneTimer <= 1f && blipCount == 1) {
                        zone.GetComponent<AudioSource>().PlayOneShot(clip);
                        blipCount++;
                    }
                    if(zoneTimer <= 0f && blipCount == 2) {
                        zone.GetComponent<AudioSource>().PlayOneShot(clip);
                        blipCount++;
                    }
                    // The zone is done when zoneTimer reaches -1, so with the default maximum the
                    // car must stay stopped for 5 seconds.
                    if(zoneTimer+1 <= 0f) {
                        waitGO.SetActive(false);
                        zonator.SetActive(false);
                        currentZoneCount++;
                        controller.CarInZone();
                        zone = null;
                        inZone = false;
                        zoneTimer = zoneTimerMax;
                    }
                } else {
                    // Any movement above 0.1 restarts the countdown and its beeps and shows the
                    // stop prompt.
                    zoneTimer = zoneTimerMax;
                    blipCount = 0;
                    waitGO.SetActive(false);
                    stopGO.SetActive(true);
                }
            } else {
                // When the car is not aligned, the prompts are hidden and the countdown is reset,
                // so it starts over once the car lines up again.
                waitGO.SetActive(false);
                stopGO.SetActive(false);
                blipCount = 0;
                zoneTimer = zoneTimerMax;
            }
        } else {
            zonator.SetActive(false);
            turn.SetActive(false);
            zoneTimer = zoneTimerMax;
            blipCount = 0;
            waitGO.SetActive(false);
            stopGO.SetActive(false);
        }
    }

    void OnTriggerEnter(Collider other) {
        // Only the zone the manager currently targets counts.
        if(other.tag == "Zone" && other.transform == controller.manager.target) {
            zone = other.transform;
            inZone = true;
        }
        // A targeted Check trigger counts as reached on entry, with no stop or wait.
        if(other.tag == "Check" && other.transform == controller.manager.target) {
            controller.CarInZone();
        }
    }

    void OnTriggerExit(Collider other) {
        // Leaving the targeted trigger cancels the zone, and Update then resets the countdown.
        if(other.transform == controller.manager.target) {
            zone = null;
            inZone = false;
        }
    }

    void OnCollisionEnter(Collision collision) {
        if(collision.transform.tag == "DontCollide")
            return;

        // Further contacts with the same object during the crash window are ignored, but a
        // different object is still reported. A new crash does not restart the window timer.
        if(collision.transform == lastCollider && crash)
            return;

        lastCollider = collision.transform;

        crash = true;

        if(collision.transform.tag == "RoadCone") {
            // Retagging a hit cone makes later contacts with it return early, so each cone reports
            // one crash.
            collision.transform.tag = "DontCollide";
        }
        controller.Crash();
    }

    public void Looser() {
        // While inZone stays true, Update shows the zone panel again on the next frame.
        waitGO.SetActive(false);
        stopGO.SetActive(false);
        zonator.SetActive(false);
    }
}

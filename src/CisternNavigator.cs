/*
 * Watches the player's vehicle against the level's current target. Entering that target's Zone
 * trigger starts parking checks, entering its Check trigger reports at once, and collisions report
 * crashes. While in a zone, Update shows a turn hint when the car is near the spot but facing
 * away. Once the car is aligned and stopped, it counts down with three beeps and then calls
 * CarInZone. The shared UI and the controller come from the parent Navigator in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class CisternNavigator : MonoBehaviour {

	public Globals global;
	public RCC_CarControllerV3 rcc;
	public float velocity;
	public LevelController controller;
	public bool inZone;
	public Transform zone;
	public float diffX;
	public float diffZ;
	public float diffRot;
	public float zoneTimer;
	public float zoneTimerMax = 3;
	private float collisionTimer = 1;
	public GameObject zonator;
	public Text zoneText;
	public GameObject stopGO;
	public GameObject waitGO;
	public GameObject turn;
	public Text stop;
	public Text wait;
	public AudioClip clip;
	private int blipCount;
	private bool crash;
	private int currentZoneCount = 1;
	private int zonesCount;
	private Transform lastCollider;

	// Use this for initialization
	void Start () {
		global = transform.parent.GetComponent<Navigator>().global;
		controller = transform.parent.GetComponent<Navigator>().controller;
		stopGO = transform.parent.GetComponent<Navigator>().stopGO;
		waitGO = transform.parent.GetComponent<Navigator>().waitGO;
		zonator = transform.parent.GetComponent<Navigator>().zonator;
		turn = transform.parent.GetComponent<Navigator>().turn;
		zoneText = transform.parent.GetComponent<Navigator>().zoneText;
		stop = transform.parent.GetComponent<Navigator>().stop;
		wait = transform.parent.GetComponent<Navigator>().wait;
		// zonesCount is counted only once, so zones added later are not included.
		zonesCount = GameObject.FindGameObjectsWithTag("Zone").Length;
	}
	
	// Update is called once per frame
	void Update () {
		if (crash)
		{
			// After a crash, repeat hits from the same collider are ignored for one second.
			collisionTimer -= Time.deltaTime;
			if (collisionTimer <= 0)
			{
				collisionTimer = 1;
				crash = false;
			}
		}
		velocity = transform.GetComponent<Rigidbody>().velocity.magnitude;

		if (inZone)
		{
			zonator.SetActive(true);
			zoneText.text = "ZONE " + currentZoneCount + " / " + zonesCount; 
			diffX = zone.position.x - transform.position.x;
			diffZ = zone.position.z - transform.position.z;
			// The angle between headings is 0 when facing the zone's way and 180 when facing the
			// opposite way.
			diffRot = Mathf.Abs(Vector3.Angle(transform.forward, zone.forward));

			// Being within 2 units on both axes but turned 120 degrees or more from the zone's
			// heading shows the turn hint.
			if (Mathf.Abs(diffX) <= 2 && Mathf.Abs(diffZ) <= 2 && diffRot >= 120)
			{
				turn.SetActive(true);
			}

			else
			{
				turn.SetActive(false);
			}

			// The parking tolerance is tighter on x (0.5) than on z (1), with at most 5 degrees of
			// heading error.
			if (Mathf.Abs(diffX) <= 0.5f && Mathf.Abs(diffZ) <= 1 && diffRot <= 5)
			{
	
				if (velocity <= 0.1f)
				{
					stopGO.SetActive(false);
					zoneTimer -= Time.deltaTime;
					waitGO.SetActive(true);
					// With the default maximum of 3, the label counts 4, 3, 2, 1 as zoneTimer
					// falls from 3 toward -1.
					wait.text = "WAIT: " + (int)(zoneTimer+2);
					// blipCount makes each beep play only once, at zoneTimer 2, 1 and 0.
					if (zoneTimer <= 2 && blipCount == 0)
					{
						zone.GetComponent<AudioSource>().PlayOneShot(clip);
						blipCount ++;
					}
					if (zoneTimer <= 1 && blipCount == 1)
					{
						zone.GetComponent<AudioSource>().PlayOneShot(clip);
						blipCount ++;
					}
					if (zoneTimer <= 0 && blipCount == 2)
					{
						zone.GetComponent<AudioSource>().PlayOneShot(clip);
						blipCount ++;
					}
					// The zone completes one second after the last beep, so a full stop takes
					// zoneTimerMax + 1 seconds, which is 4 with the default.
					if (zoneTimer + 1 <= 0)
					{
						waitGO.SetActive(false);
						zonator.SetActive(false);
						currentZoneCount ++;
						controller.CarInZone();
						zone = null;
						inZone = false;
						zoneTimer = zoneTimerMax;
					}
				}

				else
				{
					// Any speed above 0.1 restarts the countdown and the beeps.
					zoneTimer = zoneTimerMax;
					blipCount = 0;
					waitGO.SetActive(false);
					stopGO.SetActive(true);
				}
			}

			else
			{
				waitGO.SetActive(false);
				stopGO.SetActive(false);
				blipCount = 0;
				zoneTimer = zoneTimerMax;


			}
		}

		else
		{
			zonator.SetActive(false);
			turn.SetActive(false);
			zoneTimer = zoneTimerMax;
			blipCount = 0;
			waitGO.SetActive(false);
			stopGO.SetActive(false);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		// Only the trigger that is the manager's current target counts, so passing through other
		// zones does nothing.
		if(other.tag == "Zone" && other.transform == controller.manager.target)
		{
			zone = other.transform;
			inZone = true;
		}

		if(other.tag == "Check" && other.transform == controller.manager.target)
		{
			controller.CarInZone();
		}
	}

	void OnTriggerExit(Collider other)
	{
		// Leaving the target trigger, whatever its tag, clears the zone state; leaving any other
		// trigger is ignored.
		if(other.transform == controller.manager.target)
		{
			zone = null;
			inZone = false;
		}
	}

	void OnCollisionEnter(Collision collision) {

        if(collision.transform.tag == "DontCollide")
        {
            return;
        }

        // The same object hit again inside the one-second window is skipped, but a different
        // object still counts as a crash.
        if(collision.transform == lastCollider && crash)
		{
			return;
		}
		lastCollider = collision.transform;
        crash = true;
        
        if(collision.transform.tag == "RoadCone")
        {
            // Retagging the cone makes later hits with it return early at the top of this method.
            collision.transform.tag = "DontCollide";
        }
        controller.Crash();
    }

	public void Looser()
	{
		waitGO.SetActive(false);
		stopGO.SetActive(false);
	}
}

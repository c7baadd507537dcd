/*
 * Walks the player through the checkpoints in array order. Start enables the first CheckPoints
 * script, and each CarInZone disables the current one and plays its sound, then enables the next
 * one, or calls GameOver(3) after the last.
 */
using UnityEngine;
using CnControls;

public class LevelManager : MonoBehaviour {

	public Transform[] checkPoints;
	[HideInInspector]
	public Transform target;
	private CheckPoints pointScript;
	private int index;
	private LevelController controller;
	
	public int levelTime = 85;

	void Start () {
		controller = GetComponent <LevelController> ();
		target = checkPoints [0];
		pointScript = target.GetComponent<CheckPoints> ();
		pointScript.enabled = true;
		index = 0;
	}

	public void CarInZone () {
		pointScript = target.GetComponent<CheckPoints> ();
		pointScript.enabled = false;
		pointScript.PlaySound ();
		if (index + 1 < checkPoints.Length) {
			index++;
			target = checkPoints [index];
			pointScript = target.GetComponent<CheckPoints> ();
			pointScript.enabled = true;
		} else {
			controller.GameOver (3);
		}
	}
}

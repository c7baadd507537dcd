/*
 * An empty component: Start and Update do nothing, so adding it has no effect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeResolution : MonoBehaviour {
	
	void Start () {
		
	}
	void Update () {
		
	}
}

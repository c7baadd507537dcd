/*
 * Ties a visuals object to this component's enabled state and plays a clip when asked; a
 * checkpoint not marked active starts disabled.
 */
using UnityEngine;

public class CheckPoints : MonoBehaviour {

	public bool isBox;
	public bool active;
	public GameObject visuals;
	public AudioSource source;
	public AudioClip clip;

	void Start () {
		if (!active)
		{
			active = true;
			this.enabled = false;
		}
	}

	void OnEnable () {
		visuals.SetActive(true);
	}

	void OnDisable () {
		visuals.SetActive(false);
	}

	public void PlaySound()
	{
		source.PlayOneShot(clip);
	}
}

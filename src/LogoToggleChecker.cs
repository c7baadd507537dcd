/*
 * Shows one of four objects to match this toggle's index and plays a sound, but only when the
 * toggle is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogoToggleChecker : MonoBehaviour {
    public int index;
    public Toggle toggle;
    public GameObject t1, t2, t3, t4;
    public AudioSource source;
    public AudioClip clip;

    void Start () {}

    public void Toggle() {
        if(toggle.isOn) {
            // Only t1 to t4 change. Index 2, for example, shows t2 and hides the rest. Any index
            // outside 1 to 4 leaves all four as they are, although the sound still plays.
            switch(index) {
                case 1:
                    t1.SetActive(true);
                    t2.SetActive(false);
                    t3.SetActive(false);
                    t4.SetActive(false);
                    break;
                case 2:
                    t1.SetActive(false);
                    t2.SetActive(true);
                    t3.SetActive(false);
                    t4.SetActive(false);
                    break;
                case 3:
                    t1.SetActive(false);
                    t2.SetActive(false);
                    t3.SetActive(true);
                    t4.SetActive(false);
                    break;
                case 4:
                    t1.SetActive(false);
                    t2.SetActive(false);
                    t3.SetActive(false);
                    t4.SetActive(true);
                    break;
            }
        }
        // Turning the toggle off neither changes the objects nor plays the clip.
        if(toggle.isOn)
            source.PlayOneShot(clip);
    }

}

/*
 * Scales the flare's brightness inversely with distance to the main camera, giving 7.5 at one unit
 * and 1.5 at five, and shows the flare only while the light is on. Until a camera has been found,
 * it repeats the tag lookup every frame.
 */
using UnityEngine;

public class LensFlares : MonoBehaviour
{
    public LensFlare lf;
    public Transform tr;
    public Light lght;

    void Update()
    {
        if(tr)
        {
            lf.brightness = 7.5f*(1/Vector3.Distance(lf.transform.position, tr.position));

            if(lght.enabled)
            {
                lf.enabled = true;
            }
            else
            {
                lf.enabled = false;
            }
        }
        else
        {
            tr = GameObject.FindGameObjectWithTag("MainCamera").transform;
        }
    }
}

/*
 * Sets the RCC camera's follow distance and height for the car tagged "Player", switching between
 * a high overhead view and the car's own RCC_CameraConfig values.
 */
using UnityEngine;

public class CamManager : MonoBehaviour
{
    public RCC_Camera cam;
    public int type = 1;
    public Globals globals;

    void Start()
    {
        // Start leaves type at 1, with the car's own camera config applied.
        type = 2;
        ChangeCam();
    }

    public void Restart()
    {
        // ChangeCam flips type again, so Restart reapplies the current view: from 1 it goes to 2,
        // the config view is applied, and type returns to 1.
        if (type == 1)
            type = 2;
        else
            type = 1;

        ChangeCam();
    }

    public void ChangeCam()
    {
        cam.playerCar = GameObject.FindGameObjectWithTag("Player").transform;
        if (type == 1)
        {
            type = 2;
            // Heavy levels use a higher overhead view, 20 instead of 10.
            if(!globals.isHeavy)
            {
                cam.TPSDistance = 1f;
                cam.TPSHeight = 10f;
            }
            else
            {
                cam.TPSDistance = 1f;
                cam.TPSHeight = 20f;
            }
        }
        else if(type == 2)
        {
            type = 1;
            cam.TPSDistance = cam.playerCar.GetComponent<RCC_CameraConfig>().distance;
            cam.TPSHeight = cam.playerCar.GetComponent<RCC_CameraConfig>().height;
        }
    }

}

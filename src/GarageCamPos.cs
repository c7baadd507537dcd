/*
 * Points the orbit camera at the small car anchor for type 1 or the big one for type 2; any other
 * value leaves the camera as it is.
 */
using UnityEngine;

public class GarageCamPos : MonoBehaviour {

	public Transform smallPos;
	public Transform bigPos;
	public bl_CameraOrbit cam;
	
	public void SetPos(int type)
	{
		if(type == 1)
		{
			cam.SetTarget(smallPos.transform);
		}
		if(type == 2)
		{
			cam.SetTarget(bigPos.transform);
		}
	}
}

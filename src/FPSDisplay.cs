/*
 * Shows a smoothed frame time and frame rate. After LowRes starts a 1.5-second timer, it switches
 * post-processing to low resolution if the rate is then below 25, and re-centres the steering
 * wheel to match.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FPSDisplay : MonoBehaviour
{
	float deltaTime = 0.0f;
	public UnityEngine.UI.Text txt;
	public IOGFXPostProcessing iogfx;
	public RCC_UISteeringWheelController wheel;
	public float timer;

	void Update ()
	{
		// A moving average that moves 10% toward the latest frame time each frame: going from
		// 0.020 to a 0.030 frame gives 0.021.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		txt.text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
		if (timer > 0)
		{
			timer -= Time.deltaTime;
			if (timer <= 0 && fps < 25)
			{
				iogfx.govnoFon = true;
				iogfx.UpdateResolution();

				wheel.steeringWheelCenter.x = (wheel.steeringWheelRect.rect.width / 2) * GameObject.Find("Canvas").GetComponent<Transform>().localScale.y;
				wheel.steeringWheelCenter.y = (wheel.steeringWheelRect.rect.height / 2) * GameObject.Find("Canvas").GetComponent<Transform>().localScale.y;
				wheel.SteeringWheelEventsInit();
				Debug.Log("LowRes");
			}
		}
	}

	public void LowRes()
	{
		timer = 1.5f;
	}

}

using UnityEngine;

/// <summary>
/// Sits on each spawnable car's root; joins the spawned car to the level that is running.
/// </summary>
public class OnEnableCars : MonoBehaviour {

	public GameObject gear;

	/// <summary>
	/// Needs the objects named Spawner and CamManager, so the in-game camera must be active first.
	/// </summary>
	public void StartLevel()
	{
		gameObject.SetActive(true);
		GetComponent<Navigator>().SetLvlController();
		GameObject.Find("Spawner").GetComponent<CarSpawner>().Parent(gameObject);
		GameObject.Find("CamManager").GetComponent<CamManager>().Restart();
	}

	public void UnPause()
	{
		GetComponent<RCC_CarControllerV3>().canControl = true;
	}
}

/*
 * Runs the level lifecycle for the level number in global.currentLvlOffRoad. StartLevel adds the
 * level instance as a child and then tells the CarSpawner to start. Restart and Back reset the
 * spawner first and then remove that instance and hide this object. Nothing happens unless
 * LevelTypeSwitch has left this component enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using CyneVik.Ads;

public class LevelStartHeavy : MonoBehaviour {
    public Globals global;
    public GameObject spawner;
    public GameObject[] level;
    GameObject currentLevel;
    public RCC_UIDashboardButton rcc;

    void Start () {}

    public void StartLevel() {
        if(!this.enabled)
            return;

        rcc.gearDirection = 0;
        rcc.gearDirection = 1;

        if(global.currentLvlOffRoad == 999) {
            currentLevel = Instantiate(global.freerideLevel);
        } else {
            currentLevel = Instantiate(level[global.currentLvlOffRoad -1]);
        }

        currentLevel.transform.parent = transform;
        currentLevel.SetActive(true);
        spawner.GetComponent<CarSpawner>().StartLevel();
    }

    public void Restart() {
        if(!this.enabled)
            return;
            
        spawner.GetComponent<CarSpawner>().Restart();
        // DestroyImmediate removes the level within this call, while Back's Destroy waits until
        // the end of the frame. Restart also shows a rewarded ad and Back does not.
        DestroyImmediate(currentLevel);
        gameObject.SetActive(false);
        AdManager.Instance.ShowRewarded(null, null);
    }

    public void Back() {
        if(!this.enabled)
            return;
            
        spawner.GetComponent<CarSpawner>().Restart();
        Destroy(currentLevel);
        gameObject.SetActive(false);
    }

}

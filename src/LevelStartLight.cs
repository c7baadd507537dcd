/*
 * Starts and ends the level whose number is in global.currentLvlCity. StartLevel places a fresh
 * copy of the level under this object before the CarSpawner starts. Restart and Back reset the
 * spawner, discard the copy and deactivate this object. The disabled-component guard lets
 * LevelTypeSwitch choose which starter responds.
 */
using UnityEngine;
using UnityEngine.UI;
using CyneVik.Ads;

public class LevelStartLight : MonoBehaviour {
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

        if(global.currentLvlCity == 999) {
            currentLevel = Instantiate(global.freerideLevel);
        } else {
            currentLevel = Instantiate(level[global.currentLvlCity -1]);
        }
        currentLevel.transform.parent = transform;
        currentLevel.SetActive(true);
        spawner.GetComponent<CarSpawner>().StartLevel();
    }

    public void Restart() {
        if(!this.enabled)
            return;
            
        spawner.GetComponent<CarSpawner>().Restart();
        DestroyImmediate(currentLevel);
        gameObject.SetActive(false);
        // No ad is shown for the first three city levels. Level 3 shows none and level 4 shows
        // one, and free ride (999) also shows one.
        if(global.currentLvlCity > 3) {
            AdManager.Instance.ShowRewarded(null, null);
        }
    }

    public void Back() {
        if(!this.enabled)
            return;
            
        spawner.GetComponent<CarSpawner>().Restart();
        Destroy(currentLevel);
        gameObject.SetActive(false);
    }

}

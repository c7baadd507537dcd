/*
 * Creates and removes the level picked by global.currentLvlBig. StartLevel instantiates that level
 * under this object and then starts the car spawner. Restart and Back reset the spawner and drop
 * the instance. Each public method does nothing while this component is disabled, and
 * LevelTypeSwitch uses that to leave only one level starter active.
 */
using UnityEngine;
using UnityEngine.UI;
using CyneVik.Ads;

public class LevelStartBus : MonoBehaviour {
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

        if(global.currentLvlBig == 999) {
            currentLevel = Instantiate(global.freerideLevel);
        } else {
            // Level numbers are 1-based, so level 1 loads level[0]. A value of 0 or one past the
            // array length throws here.
            currentLevel = Instantiate(level[global.currentLvlBig -1]);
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

/*
 * Loads the level numbered by global.currentLvlHeavy and removes it again. StartLevel instantiates
 * the free ride level or a 1-based entry of level, then starts the CarSpawner. Restart, which also
 * shows a rewarded ad, and Back undo that. Every public method returns early while this component
 * is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using CyneVik.Ads;

public class LevelStartTruck : MonoBehaviour {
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

        if(global.currentLvlHeavy == 999) {
            currentLevel = Instantiate(global.freerideLevel);
        } else {
            currentLevel = Instantiate(level[global.currentLvlHeavy -1]);
        }

        // The level is parented here, so deactivating this object in Restart or Back also hides
        // the level until its deferred Destroy runs.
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

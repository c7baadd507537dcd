/*
 * Picks one of four vehicle categories from the Globals flags. It then enables only the matching
 * level starter component and shows only its level selection object, turning the other three off.
 * Because each starter's public methods return while it is disabled, SetType decides which starter
 * reacts to later StartLevel, Restart or Back calls. SetType must run before those calls.
 */
using UnityEngine;
using UnityEngine.UI;
using CyneVik.Ads;

public class LevelTypeSwitch : MonoBehaviour {
    public Globals global;
    public LevelStartLight lightCars;
    public GameObject levelsLight;
    public LevelStartHeavy heavyCars;
    public GameObject levelsHeavy;
    public LevelStartBus bus;
    public GameObject levelsBus;
    public LevelStartTruck truck;
    public GameObject levelsTruck;
    int type;

    void Start () {}

    public void SetType() {
        // The flags are checked in sequence and later ones win. For example, with isCity and
        // isHeavy both set, type ends as 4 and the truck starter is used.
        if(global.isCity) {
            type = 1;
        }
        if(global.isOffRoad) {
            type = 2;
        } 
        if(global.isBig) {
            type = 3;
        }
        if(global.isHeavy) {
            type = 4;
        }

        // Type 1 maps to LevelStartLight, 2 to LevelStartHeavy, 3 to the bus starter and 4 to the
        // truck starter. type is a field that is never cleared. If no flag is set, the previous
        // selection is applied again, and on the first call nothing changes.
        if(type == 1) {
            lightCars.enabled = true;
            heavyCars.enabled = false;
            bus.enabled = false;
            truck.enabled = false;

            levelsLight.SetActive(true);
            levelsHeavy.SetActive(false);
            levelsBus.SetActive(false);
            levelsTruck.SetActive(false);
        } else if(type == 2) {
            lightCars.enabled = false;
            heavyCars.enabled = true;
            bus.enabled = false;
            truck.enabled = false;

            levelsLight.SetActive(false);
            levelsHeavy.SetActive(true);
            levelsBus.SetActive(false);
            levelsTruck.SetActive(false);
        } else if(type == 3) {
            lightCars.enabled = false;
            heavyCars.enabled = false;
            bus.enabled = true;
            truck.enabled = false;

            levelsLight.SetActive(false);
            levelsHeavy.SetActive(false);
            levelsBus.SetActive(true);
            levelsTruck.SetActive(false);
        } else if(type == 4) {
            lightCars.enabled = false;
            heavyCars.enabled = false;
            bus.enabled = false;
            truck.enabled = true;

            levelsLight.SetActive(false);
            levelsHeavy.SetActive(false);
            levelsBus.SetActive(false);
            levelsTruck.SetActive(true);
        }
    }
}

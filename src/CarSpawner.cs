/*
 * Spawns the player's car for the active mode under spawnPoint and starts it.
 */
using UnityEngine;
using INab.CitiesAndStats.Vehicles.Interface;
using INab.CitiesAndStats.Vehicles.GeneratedScripts;
using INab.CitiesAndStats.EditorUtilities;
using INab.CitiesAndStats.Demo;

public class CarSpawner : MonoBehaviour
{
    public GameObject spawnPoint;
    public GameObject[] cars;
    public Globals global;
    public int car;
    public TruckTypeSwitch truckSwitch;
    GameObject playerCar;

    void Start()
    {
        
    }

    public void StartLevel()
    {
        // Later flags override earlier ones if more than one mode is set.
        if (global.isCity)
            car = global.currentCar;
        if (global.isOffRoad)
            car = global.currentOffRoadCar;
        if (global.isBig)
            car = global.currentBigCar;
        if (global.isHeavy)
        {
            if (global.currentLvlHeavy != 999)
            {
                // isCistern is indexed by the 1-based level; cistern levels pick the next car in
                // the array.
                if (truckSwitch.isCistern[global.currentLvlHeavy - 1] == true)
                    car = global.currentHeavyCar + 18;
                else
                    car = global.currentHeavyCar + 17;
            }
            else
                car = global.currentHeavyCar + 17;
        }
        // Car numbers are 1-based: a heavy car 2 on a cistern level gives 20, so cars[19] is
        // spawned.
        car--;
        playerCar = Instantiate(cars[car], spawnPoint.transform);
        playerCar.transform.GetComponent<OnEnableCars>().StartLevel();
    }

    public void Parent(GameObject car)
    {
        car.transform.parent = GameObject.FindGameObjectWithTag("LevelController").GetComponent<Transform>();
        // Moves the car onto its Navigator controller's position and rotation after reparenting it
        // under the LevelController.
        car.transform.position = car.transform.GetComponent<Navigator>().controller.GetComponent<Transform>().transform.position;
        car.transform.rotation = car.transform.GetComponent<Navigator>().controller.GetComponent<Transform>().transform.rotation;
    }

    public void Restart()
    {
        Destroy(playerCar);
    }
}

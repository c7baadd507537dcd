/*
 * Runs a garage carousel for the GameConstructor's cars2 set, showing one car at a time. Awake
 * swaps the prefab array for hidden clones parented here. Init then restores the selection saved
 * under "OffRoadCarIndex". NextCar, PrevCar and Buy move that selection and keep the saved key,
 * global.currentOffRoadCar and the arrow buttons in step. Awake must run before Init, because Init
 * indexes the clone array.
 */
using UnityEngine;
using UnityEngine.UI;
using CyneVik.GameConstructor;

public class BigCarSwitcher : MonoBehaviour
{
    public GameObject[] cars;
    public int index;
    Vector3 carPos;
    public Globals global;
    public CarStatus status;
    public GameObject buttonNext;
    public GameObject buttonPrev;
    public AudioSource source;
    public AudioClip clip;
    int prevIndex;

    private void Awake()
    {
        cars = SingletonPrefab<GameConstructor>.Instance.cars2;
        GameObject[] carsBuffer = new GameObject[cars.Length];
        for (int i = 0; i < cars.Length; i++)
        {
            GameObject car = Instantiate(cars[i], transform);
            car.SetActive(false);
            carsBuffer[i] = car;
            // Prices are matched by position, so CarGarageUIKeeper.prices needs at least as many
            // entries as cars2; only car 0 starts unlocked here.
            car.GetComponent<CarStatus>().carPrice = GetComponent<CarGarageUIKeeper>().prices[i];
            if(i == 0)
                car.GetComponent<CarStatus>().unlocked = true;
        }
        // From here on cars holds the scene clones rather than the prefabs.
        cars = carsBuffer;
    }

    void Start()
    {
        Init();
    }

    public void Init()
    {
        if (cars.Length == 0)
            return;
        // PlayerPrefs returns 0 for a missing key, so a first run shows car 0; a stored value must
        // stay below cars.Length.
        index = PlayerPrefs.GetInt("OffRoadCarIndex");
        cars[index].SetActive(true);
        global.currentOffRoadCar = cars[index].GetComponent<CarStatus>().carIndex;
        // Remembered so the car can be moved back here when the player leaves it.
        carPos = cars[index].transform.position;
        if (index == 0)
            buttonPrev.SetActive(false);
        else
            buttonPrev.SetActive(true);
        if (index == cars.Length - 1)
            buttonNext.SetActive(false);
        else
            buttonNext.SetActive(true);

    }

    public void NextCar()
    {
        if (index == cars.Length - 1)
            return;
        cars[index].SetActive(false);
        // Puts the outgoing car back where it stood when shown, undoing any movement while it was
        // on display.
        cars[index].transform.position = carPos;
        index++;
        global.currentOffRoadCar = cars[index].GetComponent<CarStatus>().carIndex;
        cars[index].SetActive(true);
        carPos = cars[index].transform.position;
        PlayerPrefs.SetInt("OffRoadCarIndex", index);
        cars[index].GetComponent<CarStatus>().CheckStatus();
        // Arrows hide at the ends: with 5 cars, index 0 hides Prev and index 4 hides Next.
        if (index == 0)
            buttonPrev.SetActive(false);
        else
            buttonPrev.SetActive(true);
        if (index == cars.Length - 1)
            buttonNext.SetActive(false);
        else
            buttonNext.SetActive(true);
    }
    public void PrevCar()
    {
        if (index == 0)
            return;
        cars[index].SetActive(false);
        cars[index].transform.position = carPos;
        index--;
        global.currentOffRoadCar = cars[index].GetComponent<CarStatus>().carIndex;
        cars[index].SetActive(true);
        carPos = cars[index].transform.position;
        PlayerPrefs.SetInt("OffRoadCarIndex", index);
        cars[index].GetComponent<CarStatus>().CheckStatus();
        if (index == 0)
            buttonPrev.SetActive(false);
        else
            buttonPrev.SetActive(true);
        if (index == cars.Length - 1)
            buttonNext.SetActive(false);
        else
            buttonNext.SetActive(true);
    }

    public void Buy()
    {
        int carIndex = 0;
        foreach(GameObject car in cars)
        {
            // Every locked car priced at or below starsOffRoad is unlocked in this one pass, and
            // the last one found becomes the selection.
            if (cars[carIndex].GetComponent<CarStatus>().unlocked == false && cars[carIndex].GetComponent<CarStatus>().carPrice <= global.starsOffRoad)
            {
                prevIndex = index;
                cars[carIndex].GetComponent<CarStatus>().unlocked = true;
                global.currentOffRoadCar = cars[carIndex].GetComponent<CarStatus>().carIndex;
                cars[prevIndex].SetActive(false);
                index = carIndex;
                PlayerPrefs.SetInt("OffRoadCarIndex", carIndex);
            }
            carIndex++;
        }
        // Init shows the car at the resulting index; if nothing was affordable the index is
        // unchanged and the same car is shown again.
        Init();
        cars[index].GetComponent<CarStatus>().CheckStatus();
    }
}

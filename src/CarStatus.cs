/*
 * Drives the shared garage UI for one car. It takes the lock icon, play button, price label, score
 * text and screen button from the parent's keeper, reads the saved unlock flag once in Start, and
 * switches those widgets each time a switcher calls CheckStatus after showing this car.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CarStatus : MonoBehaviour {

	public int carIndex;
	public int carPrice;
	public int carStatus;
	public Text globalStars;
	public Text price;
	public bool unlocked;
	public GameObject screenButton;
	public CarGarageUIKeeper CarGarageUIKeeper;

	void Awake()
	{
		// The parent object must carry a CarGarageUIKeeper, since every UI reference below is
		// copied from it.
		CarGarageUIKeeper = transform.parent.GetComponent<CarGarageUIKeeper>();
		price = CarGarageUIKeeper.price;
		globalStars = CarGarageUIKeeper.playerScore;
		screenButton = CarGarageUIKeeper.screenButton;
		if (CyneVik.Utils.Godmode.AmIGod())
		{
			unlocked = true;
		}
	}

	// Use this for initialization
	void Start () {
		// A missing key reads as 0, so a car with no saved entry counts as locked unless unlocked
		// is already set.
		carStatus = PlayerPrefs.GetInt("CarUnlocked"+carIndex);

		if(carStatus == 1 || unlocked)
		{
			CarGarageUIKeeper.locker.SetActive(false);
			CarGarageUIKeeper.playButton.SetActive(true);
			CarGarageUIKeeper.price.transform.parent.gameObject.SetActive(false);
		}

		else
		{
			CarGarageUIKeeper.playButton.SetActive(false);
			CarGarageUIKeeper.locker.SetActive(true);
			CarGarageUIKeeper.price.transform.parent.gameObject.SetActive(true);

			// The label shows the player's score text against the price, for example "12 / 30".
			CarGarageUIKeeper.price.text = globalStars.text + " / " + carPrice;
		}
	}

	public void CheckStatus()
	{
		if(carStatus == 1 || unlocked)
		{
			CarGarageUIKeeper.locker.SetActive(false);
			CarGarageUIKeeper.playButton.SetActive(true);
			CarGarageUIKeeper.price.transform.parent.gameObject.SetActive(false);
			screenButton.SetActive(true);

			// Saving here means a car unlocked through the unlocked flag, whether bought or the
			// free first car, is also unlocked on the next Start.
			PlayerPrefs.SetInt("CarUnlocked"+carIndex,1);
		}

		else
		{
			CarGarageUIKeeper.playButton.SetActive(false);
			CarGarageUIKeeper.locker.SetActive(true);
			CarGarageUIKeeper.price.transform.parent.gameObject.SetActive(true);
			CarGarageUIKeeper.price.text = globalStars.text + " / " + carPrice;
			screenButton.SetActive(false);
		}
	}
}

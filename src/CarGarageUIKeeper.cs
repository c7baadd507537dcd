using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The garage widgets shared by every car under this switcher, and each car's price in list order.
/// </summary>
public class CarGarageUIKeeper : MonoBehaviour {

	public int[] prices;
	public Text price;
	public Text playerScore;
	public GameObject screenButton;
	public GameObject locker;
	public GameObject playButton;
}

/*
 * Shows the next-level button only while the last played level of the active mode is below that
 * mode's total: level 4 of 5 shows it and level 5 of 5 hides it. With no mode flag set, the button
 * is left as it is.
 */
using UnityEngine;

public class HideNextLvl : MonoBehaviour {
	
	public Globals globals;
	public GameObject nextButton;

	public void CheckNextLvl()
	{
		if(globals.isCity)
		{
			if(globals.lastPlayLvlCity < globals.totalLevelsCity)
			{
				nextButton.SetActive(true);
			}
			else
			{
				nextButton.SetActive(false);
			}
		}

		if(globals.isOffRoad)
		{
			if(globals.lastPlayLvlOffRoad < globals.totalLevelsOffRoad)
			{
				nextButton.SetActive(true);
			}
			else
			{
				nextButton.SetActive(false);
			}
		}

		if (globals.isBig)
		{
			if (globals.lastPlayLvlBig < globals.totalLevelsBig)
			{
				nextButton.SetActive(true);
			}
			else
			{
				nextButton.SetActive(false);
			}
		}

		if (globals.isHeavy)
		{
			if (globals.lastPlayLvlHeavy < globals.totalLevelsHeavy)
			{
				nextButton.SetActive(true);
			} 
			else
			{
				nextButton.SetActive(false);
			}
		}
	}
}

/*
 * Awards and shows stars when a result menu starts, storing the count for each level in
 * Constants.starsPerLevel and saving the array.
 */
using System;
using UnityEngine;

public class RatingManager : MonoBehaviour {

	public GameObject[] stars;
	
	private float finishTimePercentage;
	void Start () {
		
		// CurrentLevel is 1-based, so level 1 maps to index 0; it must be at least 1 for the index
		// to be valid.
		int currentLevelIndex = PlayerPrefs.GetInt("CurrentLevel", 0)-1;
		
		if(gameObject.name.Contains("LevelClearMenu")){
			
			// This is the share of the level's time budget given by GameStartTime; e.g. 40 of 100
			// gives 40, which earns 2 stars, and 25 or below still earns 1.
			finishTimePercentage = Constants.GameStartTime/Constants.timePerLevel[currentLevelIndex] *100;
			
			if(finishTimePercentage > 45) {
				Constants.starsPerLevel[currentLevelIndex] = 3;
			} else if(finishTimePercentage > 35) {
				Constants.starsPerLevel[currentLevelIndex] = 2;
			} else if(finishTimePercentage > 25) {
				Constants.starsPerLevel[currentLevelIndex] = 1;
			} else  {
				Constants.starsPerLevel[currentLevelIndex] = 1;
			}
			
			if(Constants.starsPerLevel[currentLevelIndex] > 0 ) {
				stars[0].gameObject.SetActive(true);
			}
			
			if(Constants.starsPerLevel[currentLevelIndex] > 1 ) {
				stars[1].gameObject.SetActive(true);
			}
			
			if(Constants.starsPerLevel[currentLevelIndex] > 2 ) {
				stars[2].gameObject.SetActive(true);
			}
			
		} else {
			
			// A failure stores 0 stars; gameOverReason 1, set by the car's sea and hurdle
			// handlers, hides the TimeOut object.
			Constants.starsPerLevel[currentLevelIndex] = 0;
			
			if(Constants.gameOverReason == 0) {
				GameObject.FindGameObjectWithTag("Accident").SetActive(false);
			} else if(Constants.gameOverReason == 1) {
				//Set fallen is on
				GameObject.FindGameObjectWithTag("TimeOut").SetActive(false);
			}
		}
		
		MyPlayerPrefs.SaveIntArray("starsPerLevel",Constants.starsPerLevel);
	
	}
		
	
	

}

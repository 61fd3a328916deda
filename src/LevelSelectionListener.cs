/*
 * Drives one button of the level-selection screen, and the button's GameObject name ("1" to "25",
 * "BackButton" or "NextButton") picks its behaviour. On Start each level button reads the saved
 * CurrentLevel into Constants.selectedLevel. The button that matches that level scrolls the list
 * to itself when the level is above 3. A click on an unlocked level saves it and spawns the
 * loading prefab through InitializeMission, and Back swaps the screen for the main menu.
 */
using UnityEngine;

public class LevelSelectionListener : MonoBehaviour {

	public static Transform highlighter;
	
	void Start () {
		// A default of 0 means no level has been chosen yet; every level button copies the saved
		// value, so all instances agree on the selection.
		Constants.selectedLevel = PlayerPrefs.GetInt("CurrentLevel", 0);
		// Only button "1" handles the unset case, saving level 1 so a first visit starts at level
		// 1 instead of 0.
		if(gameObject.name == "1" && PlayerPrefs.GetInt("CurrentLevel", 0) == 0){
			PlayerPrefs.SetInt("CurrentLevel",1);
			Constants.selectedLevel = 1;
		}
		
		// Only the button whose name equals the selected level acts, and only for levels 4 and up;
		// e.g. with level 7 selected, button "7" scrolls the panel and the others do nothing.
		if(gameObject.name == (""+Constants.selectedLevel) && Constants.selectedLevel > 3) {
			
			UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
			UIScrollView view = panel.GetComponent<UIScrollView>();
			
			// The button's position in panel-local space, negated, is the panel offset that brings
			// the button to the panel's origin.
			Vector3 offset = -panel.cachedTransform.InverseTransformPoint(transform.position);

			// Axes the scroll view cannot move along keep the panel's current position, so the
			// spring moves only along scrollable axes.
			if (!view.canMoveHorizontally) offset.x = panel.cachedTransform.localPosition.x;
			if (!view.canMoveVertically) offset.y = panel.cachedTransform.localPosition.y;

			// Animates the panel toward the offset with spring strength 6 instead of jumping
			// there.
			SpringPanel.Begin(panel.cachedGameObject, offset, 6f);
		}
	}
	
	void FixedUpdate() {
	}
	
	void OnClick() {
		// The clicked GameObject's name picks the action; any other name matches no case and
		// nothing happens.
		switch(gameObject.name) {
		
		case "1":
			// Unlock rule shared by every level case: level N opens when UnlockedLevels + 2 > N,
			// that is UnlockedLevels >= N - 1. With UnlockedLevels 0 only level 1 passes; with 3,
			// levels 1 to 4 pass. A click on a locked level does nothing.
			if(PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 1) {
				// RatingManager later reads CurrentLevel to index its star array, so the choice is
				// saved before the mission starts.
				PlayerPrefs.SetInt("CurrentLevel",1);
				// Parsing the name gives the same number as the case label, so the saved and
				// in-memory selections match.
				Constants.selectedLevel = int.Parse(gameObject.name);
				InitializeMission();
			}
			break;
			
		case "2":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 2) {
				PlayerPrefs.SetInt("CurrentLevel",2);
				Constants.selectedLevel = int.Parse(gameObject.name);
				InitializeMission();
			}
			break;
		
		case "3":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 3) {
				PlayerPrefs.SetInt("CurrentLevel",3);
				Constants.selectedLevel = int.Parse(gameObject.name);
				InitializeMission();
			}
			break;
		
		case "4":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 4) {
				PlayerPrefs.SetInt("CurrentLevel",4);
				Constants.selectedLevel = int.Parse(gameObject.name);
				InitializeMission();
			}
			break;
			
		case "5":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 5) {
				PlayerPrefs.SetInt("CurrentLevel",5);
				Constants.selectedLevel = int.Parse(gameObject.name);
				InitializeMission();
			}
			break;
			
		case "6":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 6) {
				PlayerPrefs.SetInt("CurrentLevel",6);
				Constants.selectedLevel = int.Parse(gameObject.name);
				InitializeMission();
			}
			break;
			
		case "7":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 7) {
				PlayerPrefs.SetInt("CurrentLevel",7);
				Constants.selectedLevel = int.Parse(gameObject.name);
				InitializeMission();
			}
			break;
			
		case "8":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 8) {
				PlayerPrefs.SetInt("CurrentLevel",8);
				Constants.selectedLevel = int.Parse(gameObject.name);
				InitializeMission();
			}
			break;
			
		case "9":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 9) {
				PlayerPrefs.SetInt("CurrentLevel",9);
				Constants.selectedLevel = int.Parse(gameObject.name);
				InitializeMission();
			}
			break;
			
		case "10":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 10) {
				PlayerPrefs.SetInt("CurrentLevel",10);
				Constants.selectedLevel = int.Parse(gameObject.name);
				InitializeMission();
			}
			break;
			
		case "11":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 11) {
				PlayerPrefs.SetInt("CurrentLevel",11);
				Constants.selectedLevel = int.Parse(gameObject.name);
				InitializeMission();
			}
			break;
			
		case "12": 
			if(PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 12) {
				PlayerPrefs.SetInt("CurrentLevel",12);
				Constants.selectedLevel = int.Parse(gameObject.name);
				InitializeMission();
			}
			break;
					
			case "13":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 13) {
				PlayerPrefs.SetInt("CurrentLevel",13);
				Constants.selectedLevel = int.Parse(gameObject.name);
				InitializeMission();
			}
			break;
			
			case "14":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 14) {
				PlayerPrefs.SetInt("CurrentLevel",14);
				Constants.selectedLevel = int.Parse(gameObject.name);
				InitializeMission();
			}
			break;
			
			case "15": 
			if(PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 15) {
				PlayerPrefs.SetInt("CurrentLevel",15);
				Constants.selectedLevel = int.Parse(gameObject.name);
				InitializeMission();
			}
			break;
					
			case "16":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 16) {
				PlayerPrefs.SetInt("CurrentLevel",16);
				Constants.selectedLevel = int.Parse(gameObject.name);
				InitializeMission();
			}
			break;
			
			case "17":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 17) {
				PlayerPrefs.SetInt("CurrentLevel",17);
				Constants.selectedLevel = int.Parse(gameObject.name);
				InitializeMission();
			}
			break;
			
			case "18": 
			if(PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 18) {
				PlayerPrefs.SetInt("CurrentLevel",18);
				Constants.selectedLevel = int.Parse(gameObject.name);
				InitializeMission();
			}
			break;
					
			case "19":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 19) {
				PlayerPrefs.SetInt("CurrentLevel",19);
				Constants.selectedLevel = int.Parse(gameObject.name);
				InitializeMission();
			}
			break;
			
			case "20":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 20) {
				PlayerPrefs.SetInt("CurrentLevel",20);
				Constants.selectedLevel = int.Parse(gameObject.name);
				InitializeMission();
			}
			break;
			
			case "21": 
			if(PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 21) {
				PlayerPrefs.SetInt("CurrentLevel",21);
				Constants.selectedLevel = int.Parse(gameObject.name);
				InitializeMission();
			}
			
			break;
					
			case "22":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 22) {
				PlayerPrefs.SetInt("CurrentLevel",22);
				Constants.selectedLevel = int.Parse(gameObject.name);
				InitializeMission();
			}
			break;
			
			case "23":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 23) {
				PlayerPrefs.SetInt("CurrentLevel",23);
				Constants.selectedLevel = int.Parse(gameObject.name);
				InitializeMission();
			}
			break;
			
			case "24":
			if(PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 24) {
				PlayerPrefs.SetInt("CurrentLevel",24);
				Constants.selectedLevel = int.Parse(gameObject.name);
				InitializeMission();
			}
			break;
			
			case "25": 
			// Level 25, the last case, needs UnlockedLevels of at least 24.
			if(PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 25) {
				PlayerPrefs.SetInt("CurrentLevel",25);
				Constants.selectedLevel = int.Parse(gameObject.name);
				InitializeMission();
			}
			break;
			
		case "BackButton" :
			// Back leaves the saved selection untouched.
			InitializeMenu();
			break;
			
			case "NextButton" :
			// Next starts a mission without changing CurrentLevel or selectedLevel, so both keep
			// their current values.
			InitializeMission();
			break;
		
		
		}
	}
	
	void InitializeMission() {
		Destroy(GameObject.FindGameObjectWithTag("LevelSelection").gameObject);
		// Releases assets left unreferenced by the destroyed screen before the next scene loads.
		Resources.UnloadUnusedAssets();
		// This must be set before the Instantiate below, because Loading.LoadLevel passes it to
		// LoadLevelAsync as the scene index.
		Constants.scenetoload = 1;
		Instantiate(Resources.Load("Menu/Loading"));
	}
	
	/// <summary>
	/// Replaces the selection screen with a fresh main menu prefab loaded from Resources.
	/// </summary>
	void InitializeMenu() {
		Destroy(GameObject.FindGameObjectWithTag("LevelSelection").gameObject);
		Instantiate(Resources.Load("Menu/MainMenu"));
	}
}

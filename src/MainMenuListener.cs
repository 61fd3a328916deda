/*
 * Handles main menu buttons by GameObject name. Play replaces the main menu, and any open quit
 * menu, with the level-selection prefab. Two other buttons open store pages, and the music button
 * toggles mute. The mute state lives in the MusicStatus preference, where 1 means muted, and is
 * reapplied to the listener volume and the button sprites when the music button wakes.
 */
using UnityEngine;

public class MainMenuListener : MonoBehaviour {
	
	void Awake () {
		if(gameObject.name == "MusicButton") {
			// Volume is reset to 1 first, so a leftover mute is cleared when the saved state is
			// on.
			AudioListener.volume = 1;
			if(PlayerPrefs.GetInt("MusicStatus", 0) == 1) {
				CheckForSound();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnClick() {
		switch(gameObject.name) {
		case "PlayButton" :
			Destroy(GameObject.FindGameObjectWithTag("MainMenu").gameObject);
			if(GameObject.FindGameObjectWithTag("QuitMenu") != null) {
				Destroy(GameObject.FindGameObjectWithTag("QuitMenu").gameObject);
			}
			Instantiate(Resources.Load("Menu/LevelSelection"));
			break;
			
			case "RateUsButton" :
			Application.OpenURL("market://details?id=com.example.wipeout.bikeracer");
			break;
			
			case "MoreAppsButton" :
			Application.OpenURL("market://search?q=pub:Sample+Studio");
			break;
			
			case "MusicButton" :
			ChangeSoundStatus();
			break;
			
			
		}
	}
	
	
	void CheckForSound() {
		
		AudioListener.volume = 0.0f;
		GetComponentInChildren<UISprite>().spriteName = "musicoff";
		
		GetComponent<UIButton>().normalSprite = "musicoff";
		GetComponent<UIButton>().hoverSprite = "musicoff";
		GetComponent<UIButton>().pressedSprite = "musicoff";
	}
	
	void ChangeSoundStatus() {
		// A saved 1 (muted) turns sound on and stores 0; any other value mutes and stores 1.
		if(PlayerPrefs.GetInt("MusicStatus", 0) == 1) {
			AudioListener.volume = 1;
			GetComponentInChildren<UISprite>().spriteName = "musicon";
			GetComponent<UIButton>().normalSprite = "musicon";
			GetComponent<UIButton>().hoverSprite = "musicon";
			GetComponent<UIButton>().pressedSprite = "musicon";
			PlayerPrefs.SetInt("MusicStatus", 0);
		} else {
			AudioListener.volume = 0.0f;
			GetComponentInChildren<UISprite>().spriteName = "musicoff";
			
			GetComponent<UIButton>().normalSprite = "musicoff";
			GetComponent<UIButton>().hoverSprite = "musicoff";
			GetComponent<UIButton>().pressedSprite = "musicoff";
			
			PlayerPrefs.SetInt("MusicStatus", 1);
		}
	}
}

/*
 * Makes sure an AdsManager exists and loads promotion ads at start; on Escape it opens the quit
 * menu only over the main menu, and never twice.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {
	
	void Start () {
		if(!GameObject.FindGameObjectWithTag("AdsManager")) {
			Instantiate(Resources.Load("AdsManager"));
		}
		GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AdsManager>().LoadMyCrossPromotionAds();
	}
	
	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape)) {
			if(GameObject.FindGameObjectWithTag("MainMenu") != null) {
				if(GameObject.FindGameObjectWithTag("QuitMenu") == null) {
					Instantiate(Resources.Load("Menu/QuitMenu"));
				}
			}
		}
	}
}

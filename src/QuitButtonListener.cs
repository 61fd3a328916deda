/*
 * Quit exits the application; Cancel destroys the whole hierarchy this button sits under, which
 * closes the dialog it belongs to.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuitButtonListener : MonoBehaviour {
	
	void Start () {
		GetComponent<Button>().onClick.AddListener(() => { OnClick(gameObject.name); });
	}
	
	void Update () {
	}
	
	void OnClick(string name) {
		switch(name) {
			
			case "Quit" :
			Application.Quit();
			break;
			
			case "Cancel" :
			Destroy(transform.root.gameObject);
			break;
			
			
		}
	}
}

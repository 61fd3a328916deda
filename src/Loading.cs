/*
 * Shows progress while the scene in Constants.scenetoload loads asynchronously, spinning an icon
 * and filling a bar and a percentage label.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {

	public Transform loadingIconCircle;
	public UISprite loadingBar;
	public UILabel loadingProgress;


	private AsyncOperation async;
	
	void Start () {
		
		// A coroutine runs up to its first yield inside StartCoroutine, so async is already
		// assigned when Update first reads it.
		StartCoroutine("LoadLevel");
		
	}
	
	void Update () {

		loadingIconCircle.Rotate(0, 0, -1);

		loadingBar.fillAmount = async.progress;
		loadingProgress.text = string.Format("{0:N0}%",async.progress*100);

	}
	
	IEnumerator LoadLevel() {
        async = Application.LoadLevelAsync(Constants.scenetoload);
        yield return async;
    }
	
}

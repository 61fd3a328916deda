/*
 * Plays one of three clips on the attached AudioSource, and each method first stops current
 * playback and resets pitch to 1 so the clip plays at normal speed.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	
	public AudioClip collision, winningSound, failSound;
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	void PlayCollisionAudio() {
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().pitch = 1;
		GetComponent<AudioSource>().PlayOneShot(collision);
	}
	
	void PlayWinningAudio() {
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().pitch = 1;
		GetComponent<AudioSource>().PlayOneShot(winningSound);
	}
	
	void PlayFailAudio() {
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().pitch = 1;
		GetComponent<AudioSource>().PlayOneShot(failSound);
	}
}

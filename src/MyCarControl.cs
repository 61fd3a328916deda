/*
 * Watches the player vehicle's triggers and collisions to decide how a level ends. Checkpoints are
 * counted on Start and ticked off on entry. When none remain, or after a near-stopped dwell in a
 * parking lot, ParkingComplete freezes the body and spawns the level-clear menu. Sea or hurdle
 * contact sets the shared game-over flags and spawns the fail menu after short delays.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class MyCarControl : MonoBehaviour {
	
	public float respawnWait = 3.0f;
	/// <summary>
	/// Seconds spent below speed 2; it is not cleared when speed rises again, so slow spells add
	/// up.
	/// </summary>
	public float respawnCounter;
	private float progressFactor;
	
	public AudioSource checkPointSound;
	
	private GameObject spark;
	
	private GameObject[] parkingLots;
	public UILabel checkPointLabel;
	public GameObject WaterSplash;
	
	void Start () {
		
		spark = Resources.Load("Spark") as GameObject; 
		Constants.CheckPointLeft = GameObject.FindGameObjectsWithTag("CheckPoint").Length;
		updateUILabel();
	}
	
	void Update () {
		Respawn();
	}
	
	void OnTriggerStay(Collider collider) {

		if(collider.gameObject.name.Contains("ParkingLot") && !Constants.isParkingComplete) {
				// progressFactor rises by 50 a second in the lot; parks only when nearly stopped
				// (speed under 5) and progressFactor is over 95.
				progressFactor += 50 * Time.deltaTime;
				if(GetComponent<Rigidbody>().velocity.magnitude < 5 && progressFactor > 95) {
					ParkingComplete();
				}
		}

		if(collider.gameObject.tag == "lights") {
			collider.gameObject.SetActive(false);
			Destroy(collider.gameObject);
		}

		// The flags stop this from firing again on later frames in the water; the fail menu
		// appears 0.5 + 1 = 1.5 s after contact.
		if(collider.gameObject.tag == "Sea" && !Constants.isParkingComplete && !Constants.isGameOver) {
			
			GameObject.FindGameObjectWithTag("MainCamera").SendMessage("StopCamera");
			Constants.isGameOver = true;
			Constants.gameOverReason = 1;
			Instantiate(WaterSplash, transform.position, Quaternion.identity);
			Invoke("GameOver",0.5f);
		}
	}
	
	void OnTriggerExit(Collider collider) {
		if(collider.gameObject.name.Contains("ParkingLot") && !Constants.isParkingComplete) {
			// Leaving the lot discards the built-up progress, so the dwell must be continuous.
			progressFactor = 0;
		}
	}
	
	void OnCollisionEnter(Collision collision) {
		
		if(collision.gameObject.tag != "Ground" && !Constants.isGameOver) {
		}

		
		if(collision.gameObject.tag == "Hurdle" && !Constants.isParkingComplete && !Constants.isGameOver) {

			GameObject.FindGameObjectWithTag("MainCamera").SendMessage("StopCamera");
			Constants.isGameOver = true;
			Constants.gameOverReason = 1;
			// For a hurdle the fail menu appears 1 + 1 = 2 s after the hit.
			Invoke("GameOver",1f);
		}
	}
	
	void ParkingComplete() {
		if(Constants.isGameOver) return;
		GetComponent<Rigidbody>().isKinematic = true;
		Instantiate(Resources.Load("Menu/LevelClearMenu"));
		Constants.isParkingComplete = true;
	}

	
	void GameOver() {
		GetComponent<Rigidbody>().isKinematic = true;
		Constants.isGameOver = true;
		Invoke("LoadFailMenu",1f);
	}
	
	/// <summary>
	/// Reaching zero schedules completion 1.5 s later instead of finishing at once; a game over
	/// in between cancels it.
	/// </summary>
	void updateUILabel() {
		if(Constants.CheckPointLeft == 0) {
			Invoke("ParkingComplete", 1.5f);
		}
		checkPointLabel.text = ""+Constants.CheckPointLeft;
	}

	void LoadFailMenu() {
		Instantiate(Resources.Load("Menu/LevelFailedMenu"));
	}
	void Respawn() {
		if(GetComponent<Rigidbody>().velocity.magnitude < 2) {
			
			respawnCounter += Time.deltaTime;
			if(respawnCounter >= respawnWait) {
				respawnCounter = 0f;
				// After respawnWait seconds (3 by default) at low speed, only the roll (z) is
				// zeroed; pitch and yaw are kept.
				transform.localEulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0f);
			}
		}
	}
	
	void OnTriggerEnter(Collider collider) {
		
		if(collider.gameObject.tag == "CheckPoint") {
			checkPointSound.Play();
			Constants.CheckPointLeft--;
			updateUILabel();
			// Destroying the checkpoint stops a second entry from counting it again.
			Destroy(collider.gameObject);
		}
		
	}
}

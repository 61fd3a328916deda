using UnityEngine;

public class CylinderMovement : MonoBehaviour {
public int speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Spins about the local x axis at speed degrees per second; zero stops it.
		gameObject.transform.Rotate(Vector3.right * Time.deltaTime * speed); 
	}
}

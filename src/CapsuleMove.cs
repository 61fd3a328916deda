using UnityEngine;

public class CapsuleMove : MonoBehaviour {

private int speed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns about the local down axis at 40 degrees per second, frame-rate independent.
		gameObject.transform.Rotate(Vector3.down * Time.deltaTime * 40);
	}

}

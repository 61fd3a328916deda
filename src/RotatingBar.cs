/*
 * Spins its object every frame at (x, y, z) times speed degrees per second.
 */
using UnityEngine;

public class RotatingBar : MonoBehaviour {

	public int speed;
	public int x,y,z;

	void Start () {
	}
	
	void Update () {
		transform.Rotate(new Vector3(x,y,z) *Time.deltaTime* speed);
	}
}

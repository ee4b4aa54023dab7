using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Camera-Control/Smooth Follow C#")]

public class SmoothFollow : MonoBehaviour {
	
	public Transform target; 
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f; 
	public float rotationDamping = 3.0f;
	public bool resetcord = true;
	private bool reset;
	private float wantedRotationAngle; 
		
	public Vector3 offset;
	void FixedUpdate () {
		if (!target) {	
			return;
		} else {
			// The three-second reset timer starts once when the bird begins moving, and is
			// cancelled if the bird stops before it runs out.
			if (target.GetComponent<ThidPersonExampleController> ().ismoving && !reset) { //if move
				reset = true;
				StartCoroutine (delayreset ());

			} else if (!target.GetComponent<ThidPersonExampleController> ().ismoving) {
				StopAllCoroutines ();
				reset = false;
			}
		}
		if (resetcord) {
			// Any touch-orbit input beyond the 0.1 dead zone ends reset mode and hands the camera
			// to the player.
			if (CnControls.CnInputManager.GetAxis ("Horizontalt") > 0.1f || CnControls.CnInputManager.GetAxis("Horizontalt") < -0.1f
				|| CnControls.CnInputManager.GetAxis("Verticalt") > 0.1f || CnControls.CnInputManager.GetAxis("Verticalt") < -0.1f) {
				resetcord = false;
				reset = false;
			}
		}
		// In reset mode the camera swings back behind the bird's heading at a height of 2.
		if (resetcord) {
			height = 2.0f;
			wantedRotationAngle = target.eulerAngles.y; //reset cam
		} 
		// A full axis turns the orbit 15 degrees per second and changes height by 0.5 per second,
		// with height held between 1 and 5.
		wantedRotationAngle += CnControls.CnInputManager.GetAxis ("Horizontalt") * 15.0f * Time.deltaTime;
		height += CnControls.CnInputManager.GetAxis ("Verticalt") * 0.5f * Time.deltaTime;
		height = Mathf.Clamp (height, 1.0f, 5.0f);

		float wantedHeight = target.position.y + height;

		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;

		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight,wantedHeight, heightDamping * Time.deltaTime);

		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;

		
		// Set the height of the camera
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
		
		// Always look at the target
		transform.LookAt (target.position+offset);
		


	}
	/// <summary>
	/// Behind-the-bird reset only happens after three seconds of continuous movement.
	/// </summary>
	IEnumerator delayreset() {
		yield return new WaitForSeconds (3f);
		resetcord = true;
	}
}

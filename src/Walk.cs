using UnityEngine;

public class Walk : MonoBehaviour {

	public Transform cam;
	CharacterController controller;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		controller = GetComponent<CharacterController>();
		// Moves 8 units per second along each axis. SimpleMove drops the vertical part of the
		// camera vectors and applies gravity.
		controller.SimpleMove(cam.forward*Input.GetAxis("Vertical")*8f + cam.right*Input.GetAxis("Horizontal")*8f);
		// Holding LeftShift halves the height to crouch.
		if(Input.GetKey(KeyCode.LeftShift)){
			controller.height = 1f;
		}else{
			controller.height = 2f;
		}
	}
}

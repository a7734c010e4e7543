using UnityEngine;
using System.Collections;

public class Screw : MonoBehaviour {

	public bool rotating = true;
	public int direction = 1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(rotating){
			// A new coroutine starts every frame while rotating. The first one stops the screw
			// after one second and ends the others.
			StartCoroutine(StopRotation());
			// Turns 200 degrees per second around its own up axis.
			transform.RotateAround(transform.position, transform.up, Time.deltaTime*direction*200f);
		}
	}

	IEnumerator StopRotation(){
		yield return new WaitForSeconds(1f);
		rotating = false;
		StopAllCoroutines();
	}
}

using UnityEngine;

public class Fan : MonoBehaviour {

	public GameObject rotator;
	public bool on;
	public float speed = 500f;
	public int direction = -1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Each fan toggles on its own.
		if(Input.GetKeyDown(KeyCode.F8)){
			on=!on;
		}
		if(on){
			rotator.transform.Rotate(Vector3.up*Time.deltaTime*speed*direction);
			if(Input.GetKey(KeyCode.R)){
				// Speed grows in proportion to itself, so holding R for one second multiplies it
				// by about 2.7. F decays it toward zero.
				speed+=speed*Time.deltaTime;
			}
			if(Input.GetKey(KeyCode.F)){
				speed-=speed*Time.deltaTime;
			}
		}
	}
}

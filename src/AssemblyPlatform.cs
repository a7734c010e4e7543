using UnityEngine;

/// <summary>
/// The turntable under the build; PlatformButton starts and stops it and sets its way.
/// </summary>
public class AssemblyPlatform : MonoBehaviour {

	public bool rotating;
	public int direction;
	public float speed = 45f;

	// Update is called once per frame
	void Update () {
		// Turns about its own up axis, speed degrees per second, the way direction gives.
		if(rotating){
			transform.Rotate(Vector3.up*speed*direction*Time.deltaTime);
		}
	}
}

/*
 * Spins the assembly platform while the left button is held over this button, and highlights the
 * button on hover.
 */
using UnityEngine;

public class PlatformButton : MonoBehaviour {
	public AssemblyPlatform platform;
	public GameController ctrl;
	public int direction;

	// Use this for initialization
	void Start () {
		// Requires the platform on the button's grandparent.
		platform = transform.parent.transform.parent.GetComponent<AssemblyPlatform>();
		ctrl = Camera.main.GetComponent<GameController>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseOver()
    {
		gameObject.GetComponent<Renderer>().material.color = Color.green;
		if(Input.GetMouseButtonDown(0)){
			platform.rotating = true;
			platform.direction = direction;
		}
		if(Input.GetMouseButtonUp(0)){
			platform.rotating = false;
		}
	}

	void OnMouseExit()
    {
		gameObject.GetComponent<Renderer>().material.color = Color.white;
		// Leaving the button stops rotation even if the mouse button is still held.
		platform.rotating = false;
	}
}

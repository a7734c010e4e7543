using UnityEngine;

public class PlatformPlate : MonoBehaviour {

	public GameObject projectCanvas;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The panel is shown only while the cursor is over the plate.
	/// </summary>
	void OnMouseOver()
    {
		projectCanvas.SetActive(true);
	}

	void OnMouseExit()
    {
		projectCanvas.SetActive(false);
	}
}

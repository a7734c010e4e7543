using UnityEngine;

/// <summary>
/// Every handler is empty, so this component adds no behaviour.
/// </summary>
public class FullComputer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseOver()
    {
	
	}
}

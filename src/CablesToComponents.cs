using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on the main camera: holds the parent of the cable objects and the connector whose click
/// opened the cabling menu, and wires that menu's one button.
/// </summary>
public class CablesToComponents : MonoBehaviour {

	public GameObject cables;
	public GameObject currentConnector;
	public Button connectButton;
	public GameController ctrl;

	// Use this for initialization
	void Start () {
		ctrl = Camera.main.GetComponent<GameController>();
		connectButton.onClick.AddListener(() => ConnectCable());
	}

	/// <summary>
	/// Attaches the current connector's cable when the cable can be installed; the cabling menu
	/// closes either way.
	/// </summary>
	void ConnectCable () {
		GameObject cable = currentConnector.GetComponent<PowerConnector>().cable;
		if(cable.GetComponent<Cable>().canBeInstalled){
			cable.GetComponent<Renderer>().enabled = true;
			foreach(Transform child in cable.transform){
				child.gameObject.SetActive(true);
			}
			currentConnector.GetComponent<PowerConnector>().connected = true;
		}
		ctrl.ToggleCablingMenu();
	}
}

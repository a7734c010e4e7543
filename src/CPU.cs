/*
 * Tracks thermal paste on a CPU by swapping the material's texture: clean at start and while the
 * part is being removed, and a dot after a click in mount mode with thermal paste selected.
 */
using UnityEngine;

public class CPU : MonoBehaviour {

	public Material thermalPasteMaterial;
	public Texture2D thermalPasteClean;
	public Texture2D thermalPasteDot;
	public Texture2D thermalPasteSpread;

	public GameController ctrl;
	public Collider col;

	// Use this for initialization
	void Start () {
		ctrl = Camera.main.GetComponent<GameController>();
		col = transform.gameObject.GetComponent<Collider>();
		thermalPasteMaterial.mainTexture = thermalPasteClean;
	}
	
	// Update is called once per frame
	void Update () {
		if(GetComponent<ComponentPC>().uninstalling){
			thermalPasteMaterial.mainTexture = thermalPasteClean;
		}
		if(ctrl.mode == "mount" && ctrl.selectedItem != null){
			if(ctrl.selectedItem.GetComponent<ComponentPC>().Type=="ThermalPaste"){
				// Turns the collider on so OnMouseDown can receive the paste click while mount
				// mode is active.
				col.enabled = true;
			}
		}
	}

	void OnMouseDown()
    {
		if(ctrl.mode == "mount" && ctrl.selectedItem != null){
			if(ctrl.selectedItem.GetComponent<ComponentPC>().Type=="ThermalPaste"){
				// Only clean paste becomes a dot, so clicking again on a dot or on spread paste
				// changes nothing.
				if(thermalPasteMaterial.mainTexture==thermalPasteClean){
					thermalPasteMaterial.mainTexture = thermalPasteDot;
				}
			}
		}
	}
}

/*
 * Checks the board's parts each frame and starts the computer when P is pressed. A mounted cooler
 * spreads dotted CPU paste and blocks the CPU pin collider. StartComputer checks power cables, the
 * CPU and RAM in order and stops at the first failure. On success it marks the board running and
 * switches on every Fan in the scene two seconds later.
 */
using UnityEngine;
using System.Collections;

public class Motherboard : MonoBehaviour {
	public GameObject cpuSlot;
	public GameObject cpuCoolerSlot;
	public GameObject[] pciSlots;
	public GameObject[] pcieSlots;
	public GameObject cpuPin;
	public GameObject mainPowerCable;
	public GameObject cpuPowerCable;
	public GameObject[] fanCables;
	public GameObject[] ramSlots;

	public Fan[] fans;

	public bool cpuInstalled;
	public bool ramInstalled;
	public bool mainPowerSupplied;
	public bool cpuPowerSupplied;

	public bool computerRunning;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(cpuCoolerSlot.transform.childCount>0){
			if(cpuSlot.transform.childCount>0){
				// Only a dot turns into spread paste; clean paste stays clean under the cooler.
				if(cpuSlot.transform.GetChild(0).GetComponent<CPU>().thermalPasteMaterial.mainTexture == cpuSlot.transform.GetChild(0).GetComponent<CPU>().thermalPasteDot){
					cpuSlot.transform.GetChild(0).GetComponent<CPU>().thermalPasteMaterial.mainTexture = cpuSlot.transform.GetChild(0).GetComponent<CPU>().thermalPasteSpread;
				}
			}
			cpuPin.GetComponent<Collider>().enabled = false;
		}else{
			cpuPin.GetComponent<Collider>().enabled = true;
		}

		if(Input.GetKeyDown(KeyCode.P)){
			StartComputer();
		}
	}

	/// <summary>
	/// Returns false and logs only the first missing item, so a board with no main power reports
	/// that alone.
	/// </summary>
	public bool StartComputer(){
		if(computerRunning){
			Debug.Log("Computer already running");
			return false;
		}

		// Re-read on each attempt, so fans added since the last try are included.
		fans = FindObjectsOfType<Fan>();
		cpuInstalled = false;
		ramInstalled = false;

		if(!mainPowerCable.GetComponent<PowerConnector>().connected){
			Debug.Log("No main power");
			return false;
		}
		if(!cpuPowerCable.GetComponent<PowerConnector>().connected){
			Debug.Log("No CPU power cable");
			return false;
		}

		if(cpuSlot.transform.childCount>0){
			cpuInstalled = true;
		}else{
			Debug.Log("No CPU installed");
			return false;
		}
		// One occupied RAM slot is enough.
		foreach(GameObject go in ramSlots){
			if(go.transform.childCount>0){
				ramInstalled = true;
			}
		}
		if(!ramInstalled){
			Debug.Log("No RAM installed");
			return false;
		}
		Debug.Log("Computer started");
		StartCoroutine(StartFans());
		// Set at once, while the fans only spin up two seconds later in StartFans.
		computerRunning = true;
		return true;
	}

	public IEnumerator StartFans(){
		yield return new WaitForSeconds(2f);
		foreach(Fan f in fans){
			f.on = true;
		}
	}
}

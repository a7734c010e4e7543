/*
 * Runs one installable PC part each frame. It decides whether the part can be removed: nothing may
 * sit in its sub-slots, and no cable on its power connectors may be shown. It counts occupied
 * screw holders and toggles its collider by mode. A click in unmount mode adds the part back to
 * the controller's count, then slides it away for one second before destroying it.
 */
using UnityEngine;
using System.Collections;

public class ComponentPC : MonoBehaviour {
	public int Id;
	public string Name;
	public string Type;
	public GameObject prefab;
	public bool uninstalling;

	public GameController controller;
	public string category;

	public Collider col;

	public bool installed;
	public GameObject[] screws;
	public int screwsInstalled;
	public GameObject[] subslots;
	public PowerConnector[] powerConnectors;
	public bool canBeUninstalled = true;

	public Slot slot;

	public float DOAchance = .01f;
	public bool ok = true; //dead on arrival
	public string direction = "up";

	// Use this for initialization
	void Start () {
		controller = Camera.main.GetComponent<GameController>();
		col = GetComponent<Collider>();
		// Requires the part to have a parent that carries the Slot checked in OnMouseOver.
		slot = transform.parent.GetComponent<Slot>();
	}
	
	// Update is called once per frame
	void Update () {
		// When ok is false this check is skipped, and canBeUninstalled keeps its last value.
		if(ok){
			canBeUninstalled = true;
			foreach(GameObject o in subslots){
				if(o.transform.childCount!=0){
					canBeUninstalled = false;
					break;
				}
			}
			foreach(PowerConnector pc in powerConnectors){
				// Picks this connector's cable name by the slot order number of its grandparent's
				// Slot; a visible renderer means the cable is plugged in.
				if(pc.CToC.cables.transform.Find(pc.cableNames[pc.transform.parent.transform.parent.GetComponent<Slot>().slotOrderNumber]).gameObject.GetComponent<Renderer>().enabled){
					canBeUninstalled = false;
					break;
				}
			}
		}
		// Recomputed each frame from the screw holders: with four holders and three occupied,
		// screwsInstalled is 3 and installed is true.
		installed=false;
		screwsInstalled=0;
		foreach(GameObject o in screws){
			if(o.transform.childCount!=0){
				screwsInstalled++;
				installed=true;
			}
		}
		// Mount mode turns colliders off except on CPUs, so the CPU can still be clicked for
		// paste. Unmount mode turns them on only for removable parts.
		if(controller.mode == "mount" && col.enabled && Type != "CPU"){
			col.enabled = false;
		}else if(controller.mode == "unmount" && !col.enabled && canBeUninstalled){
			col.enabled = true;
		}else if(!canBeUninstalled){
			col.enabled = false;
		}
		// At 4 units per second along the local axis for the one-second wait, the part moves about
		// 4 units before it is destroyed.
		if(uninstalling){
			if(direction=="up"){
				transform.Translate(Vector3.up*4f *Time.deltaTime);
			}
			if(direction=="down"){
				transform.Translate(Vector3.up*-4f *Time.deltaTime);
			}
			if(direction=="right"){
				transform.Translate(Vector3.right*4f *Time.deltaTime);
			}
			if(direction=="left"){
				transform.Translate(Vector3.right*-4f *Time.deltaTime);
			}
			if(direction=="front"){
				transform.Translate(Vector3.forward*4f *Time.deltaTime);
			}
			if(direction=="back"){
				transform.Translate(Vector3.forward*-4f *Time.deltaTime);
			}
		}
	}

	void OnMouseOver()
    {
		if(Input.GetMouseButtonDown(0) && controller.mode=="unmount"){
			if(gameObject!=null){
				if(!uninstalling){
					if(!controller.paused){
						if(canBeUninstalled){
							if(!slot.lockedByCables){
								controller.itemQuantities[Id]+=1;
								uninstalling = true;
								StartCoroutine(DestroyObject());
							}
						}
					}
				}
			}
		}		
	}

	IEnumerator DestroyObject(){
		yield return new WaitForSeconds(1f);
		uninstalling = false;
		Destroy(gameObject);
	}
}

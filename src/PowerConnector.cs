/*
 * Lets the player attach or detach a power cable at a connector while the game is in cabling mode.
 * Clicking a connector whose cable is hidden opens the cabling menu and records this connector as
 * CToC.currentConnector. Clicking a connector whose cable is shown hides that cable again.
 */
using UnityEngine;

public class PowerConnector : MonoBehaviour {

    public GameController ctrl;
    public string type;
    public bool connected, displayed;
    public string[] cableNames;
    public CablesToComponents CToC;
    public GameObject cable;


    // Use this for initialization
    void Start () {
        ctrl = Camera.main.GetComponent<GameController>();
        CToC = Camera.main.GetComponent<CablesToComponents>();
    }
	
	// Update is called once per frame
	void Update () {

        // The collider, and with it clicks and hovering, is active only in cabling mode.
        if (ctrl.mode != "cabling") {
            transform.GetComponent<Collider>().enabled = false;
        }
        else
        {
            transform.GetComponent<Collider>().enabled = true;
        }

    }

    void OnMouseDown  () {

        // The cable is chosen by name: the grandparent Slot's slotOrderNumber indexes cableNames,
        // and that name is looked up among the direct children of CToC.cables.
        cable = CToC.cables.transform.Find(cableNames[transform.parent.transform.parent.GetComponent<Slot>().slotOrderNumber]).gameObject;



        if (!ctrl.cablingMenuIsShowing && !cable.GetComponent<Renderer>().enabled) {
            ctrl.ToggleCablingMenu();
            CToC.currentConnector = gameObject;
        }
        else if (cable.GetComponent<Renderer>().enabled) {
            // A cable counts as shown when its Renderer is enabled; hiding it also deactivates its
            // children.
            cable.GetComponent<Renderer>().enabled = false;
            foreach (Transform child in cable.transform) {
                child.gameObject.SetActive(false);
            }
            connected = false;
        }
    }

    void OnMouseOver () {
        if (ctrl.mode == "cabling") {
            // The mesh renderer serves as a hover highlight and is shown only in cabling mode.
            transform.GetComponent<MeshRenderer>().enabled = true;
        }
    }

    void OnMouseExit () {
        transform.GetComponent<MeshRenderer>().enabled = false;
    }
}

/*
 * Acts as an install target for one part type. A click in mount mode with a matching selected item
 * takes one unit from the inventory and stores it in part. The next Update spawns a copy 0.6 units
 * out along the part's direction, parents it here and slides it into place. Each frame the slot
 * also recomputes blocked and lockedByCables, and enables its collider only while it can take the
 * selected item.
 */
using UnityEngine;

public class Slot : MonoBehaviour {

    public GameObject part, inst;
    public string partType;
    string text;
    public bool installing;
    public Vector3 finalPosition;
    GameController controller;
    public int slotOrderNumber;
    public GameObject[] cables;
    public GameObject[] blockedBy;
    public bool blocked = false;
    public bool lockedByCables = false;
    public bool ok = true;
    /// <summary>
    /// canInstall is written each frame by other components such as latches; here it only gates the
    /// collider.
    /// </summary>
    public bool canInstall = true;

	
	void Start () {
        controller = Camera.main.GetComponent<GameController>();
    }

    void Update () {

        // ok is turned back on once the slot is empty and has no pending part.
        if (transform.childCount == 0 && ok == false && part == null) {
            ok = true;
        }

        // The collider is on only when the selected item matches partType, the slot is empty and
        // canInstall holds, so clicks and hovering reach this slot only then.
        if (controller.selectedItem && controller.selectedItem.GetComponent<ComponentPC>().Type == partType) {

            if (transform.childCount == 0 && !transform.GetComponent<Collider>().enabled && canInstall) {
                transform.GetComponent<Collider>().enabled = true;
            }

            if ((transform.childCount != 0 || !canInstall) && transform.GetComponent<Collider>().enabled) {
                transform.GetComponent<Collider>().enabled = false;
            }
        }
        else {
            transform.GetComponent<Collider>().enabled = false;
        }

        if (transform.childCount != 0 && installing) {
            // Lerping by 5 × deltaTime closes about 8% of the gap per frame at 60 fps. Starting
            // 0.6 local units away, the part gets within the 1e-5 tolerance of Vector3 equality
            // after roughly 125 frames, or about two seconds.
            inst.transform.localPosition = Vector3.Lerp(inst.transform.localPosition, finalPosition, 5.0f * Time.deltaTime);
        }

        // finalPosition is local, so the copy's local position is compared with it.
        if (transform.childCount != 0 && inst.transform.localPosition == finalPosition && installing) {
            installing = false;
        }

        // This block spawns one copy and clears part, so part is non-null only from a click until
        // this point.
        if (part != null)
        {
            if (part.GetComponent<ComponentPC>().direction == "up") {
                inst = Instantiate(part, transform.position + transform.up * 0.6f, transform.rotation) as GameObject;
            }
            if (part.GetComponent<ComponentPC>().direction == "down") {
                inst = Instantiate(part, transform.position + transform.up * -0.6f, transform.rotation) as GameObject;
            }
            if (part.GetComponent<ComponentPC>().direction == "right") {
                inst = Instantiate(part, transform.position + transform.right * 0.6f, transform.rotation) as GameObject;
            }
            if (part.GetComponent<ComponentPC>().direction == "left") {
                inst = Instantiate(part, transform.position + transform.right * -0.6f, transform.rotation) as GameObject;
            }
            if (part.GetComponent<ComponentPC>().direction == "front") {
                inst = Instantiate(part, transform.position + transform.forward * 0.6f, transform.rotation) as GameObject;
            }
            if (part.GetComponent<ComponentPC>().direction == "back") {
                inst = Instantiate(part, transform.position + transform.forward * -0.6f, transform.rotation) as GameObject;
            }

            // Parenting keeps the world position, so the copy starts offset in local space, and
            // the Lerp above pulls it to finalPosition, the slot's origin.
            inst.transform.parent = transform;
            GetComponent<Renderer>().enabled = false;
            transform.GetComponent<Collider>().enabled = false;
            installing = true;
            inst.GetComponent<ComponentPC>().Id = controller.itemsInInventory.IndexOf(part);
            finalPosition = Vector3.zero;
            part = null;
        }

        // blocked and lockedByCables are reset and recomputed every frame: a blocking object
        // counts as occupied when it has any child, and a cable counts when its renderer is
        // enabled.
        blocked = false;

        foreach (GameObject block in blockedBy)
        {
            if (block.transform.childCount > 0)
            {
                blocked = true;
            }
        }

        lockedByCables = false;

        foreach (GameObject cable in cables)
        {
            if (cable.GetComponent<Renderer>().enabled)
            {
                lockedByCables = true;
            }
        }
    }

    void OnMouseDown () {
        
        // canInstall is not tested here; a slot that cannot install has its collider off, so this
        // handler is not reached.
        if (controller.selectedItem                             != null &&
            transform.childCount                                == 0 &&
            controller.paused                                   == false &&
            ok == true &&
            controller.mode                                     == "mount" && 
            partType                                            == controller.selectedItem.GetComponent<ComponentPC>().Type &&
            !blocked)
        {
            part = controller.selectedItem;
            controller.itemQuantities[controller.itemsInInventory.IndexOf(part)] -= 1;
            // When one unit is left, the count drops to 0 and the selection is cleared so that no
            // further slot can take it.
            if (controller.itemQuantities[controller.itemsInInventory.IndexOf(part)] == 0)
            {
                controller.selectedItem = null;
            }
        }  
    }

    void OnMouseOver () {
        if (controller.selectedItem                             != null &&
            transform.childCount                                == 0 &&
            controller.paused                                   == false &&
            ok == true &&
            controller.mode                                     == "mount" && 
            partType                                            == controller.selectedItem.GetComponent<ComponentPC>().Type &&
            !blocked)
        {
            // These are the same checks as OnMouseDown; when they pass, the slot's renderer is
            // shown as a hover highlight along with a tooltip.
            text = "Install " + partType;
            GetComponent<Renderer>().enabled = true;
        }

        if (controller.mode != "mount") {
            GetComponent<Renderer>().enabled = false;
        }
    }

    void OnMouseExit () {
        text = null;
        GetComponent<Renderer>().enabled = false;
    }

    void OnGUI () {
        if (text != null)
        {
            // Input.mousePosition counts y from the bottom but GUI counts it from the top, so y is
            // flipped; for example, on a 1080-pixel screen, a mouse y of 100 draws at 980.
            GUI.Box(new Rect(Input.mousePosition.x, (Screen.height - Input.mousePosition.y), 150, 20), text);
        }
    }
}

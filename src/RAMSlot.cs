/*
 * Couples a memory slot to its two latch Pins. When the Slot receives a part, both pins are
 * toggled and start a one-second swing. The slot accepts a part, and its installed part may be
 * removed, only while both pins are open.
 */
using UnityEngine;

public class RAMSlot : MonoBehaviour {

    public GameObject pin1, pin2, slot;
    public bool ok = true;

    void Start () {
		
	}

	void Update () {
        // ok latches so the pins toggle once per stretch of non-null part, and it re-arms when
        // part is null again.
        if (slot.GetComponent<Slot>().part != null && ok)
        {
            pin1.GetComponent<Pin>().duration = 1f;
            pin1.GetComponent<Pin>().open = !pin1.GetComponent<Pin>().open;
            pin2.GetComponent<Pin>().duration = 1f;
            pin2.GetComponent<Pin>().open = !pin2.GetComponent<Pin>().open;
            ok = false;
        }
        if (slot.GetComponent<Slot>().part == null && !ok) {
            ok = true;
        }

        // Pin.open flips at the start of its swing, so permission changes as soon as a pin is
        // clicked rather than when it stops moving.
        if (!pin1.GetComponent<Pin>().open || !pin2.GetComponent<Pin>().open)
        {
            slot.GetComponent<Slot>().canInstall = false;
            if (slot.transform.childCount != 0)
            {
                slot.transform.GetChild(0).GetComponent<ComponentPC>().canBeUninstalled = false;
            }
        }
        else {
            slot.GetComponent<Slot>().canInstall = true;
            if (slot.transform.childCount != 0)
            {
                slot.transform.GetChild(0).GetComponent<ComponentPC>().canBeUninstalled = true;
            }
        }
    }
}

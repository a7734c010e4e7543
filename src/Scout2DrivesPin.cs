/*
 * Runs a hinged latch: a click toggles open and starts a one-second swing about the world up axis,
 * while a linked plastic piece slides along its own x axis. Each frame the open flag is copied to
 * the Slot and to its installed part, so installing and removing follow the latch.
 */
using UnityEngine;

public class Scout2DrivesPin : MonoBehaviour {

    public GameObject rotPoint;
    public float duration;
    public bool open;
    public GameObject plastic;
    public Slot slot;
    public int speed = 1;
    public int direction = 1;

    void Start() {

    }

    void Update() {

        slot.canInstall = open;
        if (slot.transform.childCount > 0){
            slot.transform.GetChild(0).GetComponent<ComponentPC>().ok = open;
            slot.transform.GetChild(0).GetComponent<ComponentPC>().canBeUninstalled = open;
        }

        if (duration > 0) {
            if (open)
            {
                transform.RotateAround(rotPoint.transform.position, Vector3.up * direction, speed * Time.deltaTime);
                // At 0.04 units per second, the one-second swing moves the plastic about 0.04
                // units, and closing slides it the same distance back.
                plastic.transform.Translate(Vector3.right * Time.deltaTime * 0.04f);
            }
            else
            {
                transform.RotateAround(rotPoint.transform.position, Vector3.up * direction * -1, speed * Time.deltaTime);
                plastic.transform.Translate(Vector3.right * Time.deltaTime * -0.04f);
            }
            duration -= Time.deltaTime;
        }
    }

    void OnMouseDown() {
        if (duration <= 0)
        {
            duration = 1f;
            open = !open;
        }
    }
}

/*
 * Animates a socket's latch and cover as a two-step open and close, driven by mouse clicks and
 * per-frame timers. A click on a closed socket sets opening and pinTimer. The pin swings and the
 * shield slides for 2.5 seconds, then shieldTimer takes over and the shield tilts for another 2.5
 * seconds before open becomes true. A click on an open socket runs the same steps in reverse order
 * with mirrored axes: it tilts the shield back first, then swings the pin and slides the shield
 * back. Every frame the open flag is copied onto the linked CPU Slot and onto its installed part,
 * so installing and removing follow the open state.
 */
using UnityEngine;

public class LGASlot : MonoBehaviour {

    public GameObject pinRotationPoint;
    public GameObject pin;
    public GameObject shieldRotationPoint;
    public GameObject shield;
    /// <summary>
    /// Each direction string picks an axis by exact, case-sensitive match against up, down, right,
    /// left, front or back; any other value moves nothing, while the timers still run down.
    /// </summary>
    public string pinRotationDirection;
    public string shieldMovementDirection;
    public string shieldRotationDirection;
    /// <summary>
    /// Rotation speeds are in degrees per second, so a 2.5-second step turns roughly speed × 2.5
    /// degrees; for example, a speed of 36 gives about 90 degrees.
    /// </summary>
    public int pinRotationSpeed;
    public int shieldRotationSpeed;
    public float shieldMovementSpeed;
    public float pinTimer;
    /// <summary>
    /// ok marks whether the second step of the current sequence can still be started: a click sets
    /// it true and starting the second timer sets it false. An expired timer can end the sequence
    /// only while ok is false.
    /// </summary>
    public bool opening, closing, ok = true, open;
    public float shieldTimer;
    public Slot CPUSlot;
    public GameController controller;

    void Start () {
        controller = Camera.main.GetComponent<GameController>();
    }

    void Update () {

        // open stays true through the whole closing sequence and turns false only when that
        // sequence ends, so the slot keeps accepting parts until the cover is fully shut.
        CPUSlot.canInstall = open;

        // Only the first child is treated as the installed part, and it must carry a ComponentPC.
        if (CPUSlot.transform.childCount > 0) {
            CPUSlot.transform.GetChild(0).GetComponent<ComponentPC>().ok = open;
            CPUSlot.transform.GetChild(0).GetComponent<ComponentPC>().canBeUninstalled = open;
        }

        // Opening step one is the pin swing plus the shield slide, which run for as long as
        // pinTimer is positive.
        if (opening) {
            if (pinTimer > 0) {
                if (pinRotationDirection == "up")
                {
                    // The pin's up and down directions turn about the world up axis, while the
                    // other pin directions use this socket's own right and forward axes.
                    pin.transform.RotateAround(pinRotationPoint.transform.position, Vector3.up, pinRotationSpeed * Time.deltaTime);
                }
                if (pinRotationDirection == "down")
                {
                    pin.transform.RotateAround(pinRotationPoint.transform.position, -Vector3.up, pinRotationSpeed * Time.deltaTime);
                }
                if (pinRotationDirection == "right")
                {
                    pin.transform.RotateAround(pinRotationPoint.transform.position, transform.right, pinRotationSpeed * Time.deltaTime);
                }
                if (pinRotationDirection == "left")
                {
                    pin.transform.RotateAround(pinRotationPoint.transform.position, -transform.right, pinRotationSpeed * Time.deltaTime);
                }
                if (pinRotationDirection == "front")
                {
                    pin.transform.RotateAround(pinRotationPoint.transform.position, transform.forward, pinRotationSpeed * Time.deltaTime);
                }
                if (pinRotationDirection == "back")
                {
                    pin.transform.RotateAround(pinRotationPoint.transform.position, -transform.forward, pinRotationSpeed * Time.deltaTime);
                }
                // The shield slide shares pinTimer, so during step one the shield moves about
                // shieldMovementSpeed × 2.5 units; for example, a speed of 0.04 gives 0.1.
                if (shieldMovementDirection == "up")
                {
                    shield.transform.Translate(transform.up * Time.deltaTime * shieldMovementSpeed);
                }
                if (shieldMovementDirection == "down")
                {
                    shield.transform.Translate(-transform.up * Time.deltaTime * shieldMovementSpeed);
                }
                if (shieldMovementDirection == "left")
                {
                    shield.transform.Translate(-transform.right * Time.deltaTime * shieldMovementSpeed);
                }
                if (shieldMovementDirection == "right")
                {
                    shield.transform.Translate(transform.right * Time.deltaTime * shieldMovementSpeed);
                }
                if (shieldMovementDirection == "front")
                {
                    shield.transform.Translate(transform.forward * Time.deltaTime * shieldMovementSpeed);
                }
                if (shieldMovementDirection == "back")
                {
                    shield.transform.Translate(-transform.forward * Time.deltaTime * shieldMovementSpeed);
                }
                pinTimer -= Time.deltaTime;
            }
            else if (shieldTimer <= 0 && ok)
            {
                // This branch is reached once pinTimer has run out. If ok is still true, step two
                // has not begun, so shieldTimer is started here and ok is cleared to stop it
                // restarting.
                shieldTimer = 2.5f;
                ok = false;
            }
            // This check runs in the same frame that step two is started, so the shield tilt
            // begins without a gap frame.
            if (shieldTimer > 0)
            {
                if (shieldRotationDirection == "up")
                {
                    shield.transform.RotateAround(shieldRotationPoint.transform.position, transform.up, shieldRotationSpeed * Time.deltaTime);
                }
                if (shieldRotationDirection == "down")
                {
                    shield.transform.RotateAround(shieldRotationPoint.transform.position, -transform.up, shieldRotationSpeed * Time.deltaTime);
                }
                if (shieldRotationDirection == "right")
                {
                    shield.transform.RotateAround(shieldRotationPoint.transform.position, transform.right, shieldRotationSpeed * Time.deltaTime);
                }
                if (shieldRotationDirection == "left")
                {
                    shield.transform.RotateAround(shieldRotationPoint.transform.position, -transform.right, shieldRotationSpeed * Time.deltaTime);
                }
                if (shieldRotationDirection == "front")
                {
                    shield.transform.RotateAround(shieldRotationPoint.transform.position, transform.forward, shieldRotationSpeed * Time.deltaTime);
                }
                if (shieldRotationDirection == "back")
                {
                    shield.transform.RotateAround(shieldRotationPoint.transform.position, -transform.forward, shieldRotationSpeed * Time.deltaTime);
                }
                shieldTimer -= Time.deltaTime;
            }
            else if (!ok)
            {
                // Both timers are spent and ok is false, so opening ends. During step one this
                // branch is skipped because ok is still true from the click.
                opening = false;
                open = true;
            }
        }

        // Closing mirrors opening in reverse order. The shield tilt runs first on the shieldTimer
        // set by the click, then pinTimer drives the pin swing and shield slide back, each using
        // the negated axis of its opening counterpart.
        if (closing) {
            if (shieldTimer > 0)
            {
                if (shieldRotationDirection == "up")
                {
                    shield.transform.RotateAround(shieldRotationPoint.transform.position, -transform.up, shieldRotationSpeed * Time.deltaTime);
                }
                if (shieldRotationDirection == "down")
                {
                    shield.transform.RotateAround(shieldRotationPoint.transform.position, transform.up, shieldRotationSpeed * Time.deltaTime);
                }
                if (shieldRotationDirection == "right")
                {
                    shield.transform.RotateAround(shieldRotationPoint.transform.position, -transform.right, shieldRotationSpeed * Time.deltaTime);
                }
                if (shieldRotationDirection == "left")
                {
                    shield.transform.RotateAround(shieldRotationPoint.transform.position, transform.right, shieldRotationSpeed * Time.deltaTime);
                }
                if (shieldRotationDirection == "front")
                {
                    shield.transform.RotateAround(shieldRotationPoint.transform.position, -transform.forward, shieldRotationSpeed * Time.deltaTime);
                }
                if (shieldRotationDirection == "back")
                {
                    shield.transform.RotateAround(shieldRotationPoint.transform.position, transform.forward, shieldRotationSpeed * Time.deltaTime);
                }
                shieldTimer -= Time.deltaTime;
            }
            else if (pinTimer <= 0 && ok)
            {
                // This is the same latch as in opening, with the two timers swapped.
                pinTimer = 2.5f;
                ok = false;
            }
            if (pinTimer > 0)
            {
                if (pinRotationDirection == "up")
                {
                    pin.transform.RotateAround(pinRotationPoint.transform.position, -Vector3.up, pinRotationSpeed * Time.deltaTime);
                }
                if (pinRotationDirection == "down")
                {
                    pin.transform.RotateAround(pinRotationPoint.transform.position, Vector3.up, pinRotationSpeed * Time.deltaTime);
                }
                if (pinRotationDirection == "right")
                {
                    pin.transform.RotateAround(pinRotationPoint.transform.position, -transform.right, pinRotationSpeed * Time.deltaTime);
                }
                if (pinRotationDirection == "left")
                {
                    pin.transform.RotateAround(pinRotationPoint.transform.position, transform.right, pinRotationSpeed * Time.deltaTime);
                }
                if (pinRotationDirection == "front")
                {
                    pin.transform.RotateAround(pinRotationPoint.transform.position, -transform.forward, pinRotationSpeed * Time.deltaTime);
                }
                if (pinRotationDirection == "back")
                {
                    pin.transform.RotateAround(pinRotationPoint.transform.position, transform.forward, pinRotationSpeed * Time.deltaTime);
                }
                if (shieldMovementDirection == "up")
                {
                    shield.transform.Translate(-transform.up * Time.deltaTime * shieldMovementSpeed);
                }
                if (shieldMovementDirection == "down")
                {
                    shield.transform.Translate(transform.up * Time.deltaTime * shieldMovementSpeed);
                }
                if (shieldMovementDirection == "left")
                {
                    shield.transform.Translate(transform.right * Time.deltaTime * shieldMovementSpeed);
                }
                if (shieldMovementDirection == "right")
                {
                    shield.transform.Translate(-transform.right * Time.deltaTime * shieldMovementSpeed);
                }
                if (shieldMovementDirection == "front")
                {
                    shield.transform.Translate(-transform.forward * Time.deltaTime * shieldMovementSpeed);
                }
                if (shieldMovementDirection == "back")
                {
                    shield.transform.Translate(transform.forward * Time.deltaTime * shieldMovementSpeed);
                }
                pinTimer -= Time.deltaTime;
            }
            else if (!ok)
            {
                // The sequence ends here, and only at this point does open become false.
                closing = false;
                open = false;
            }
        }
    }

    void OnMouseDown () {
        // Clicks made during either sequence fall through both branches and are ignored, because
        // opening or closing is still set.
        if (!open && !opening) {
            opening = true;
            pinTimer = 2.5f;
            // ok must be true before the sequence starts so that its second step can be latched.
            ok = true;
        }
        else if (!opening && !closing){
            closing = true;
            ok = true;
            shieldTimer = 2.5f;
        }
    }
}

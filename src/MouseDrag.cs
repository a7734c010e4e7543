using UnityEngine;

/// <summary>
/// Drags a part with physics toward the screen-centre ray and snaps it into slot on release when it
/// is within minDist.
/// </summary>
public class MouseDrag : MonoBehaviour {

    private float length;
    public float speed = 5; //used to scale movement speed when dragging
    public float maxSpeed = 15;
    public float dist;
    public float minDist;
    private Transform dragObj;
    public GameObject slot;
    public Renderer[] rend;
    public bool notRestrained = true; //used to allow restrained movement in other classes, probably not needed
    RaycastHit hit;

    public bool installed;

    // Use this for initialization
    void Start() {
        rend = GetComponentsInChildren<Renderer>();
    }

    // Update is called once per frame
    void Update() {
        dist = Vector3.Distance(transform.position, slot.transform.position);
        // The scroll wheel changes how far from the camera the dragged part is held.
        length = length + Input.GetAxis("Mouse ScrollWheel");

        //change the color if moved close
        if (dist < minDist && !installed) {
            foreach (Renderer obj in rend) {
                obj.material.color = Color.green;
            }
        }
        else {
            foreach (Renderer obj in rend) {
                obj.material.color = Color.white;
            }
        }

        //unmount slot reference if moved away
        if(dist > 0.5) {
            transform.parent = null;
        }
    }

    void OnMouseUp() {
        dragObj = null;

        //if close, snap to the plane and transform coords to magnetize to slot
        if (dist < minDist) {
            GetComponent<Rigidbody>().isKinematic = true;
            transform.parent = slot.transform;
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            installed = true;
        }
    }

    void OnMouseDrag() {
        Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));

        //do the raycast test once to determine object to move
        if (!dragObj) {
            // The ray comes from the screen centre, not the cursor, so the part that gets dragged
            // is whatever the crosshair hits first with a rigidbody.
            if (Physics.Raycast(ray, out hit) && hit.rigidbody) {
                dragObj = hit.transform;
                length = hit.distance; //distance of raycast from camera
                // The hit body is made non-kinematic, so that the velocity set on it below moves it.
                hit.rigidbody.isKinematic = false; 
                installed = false;
            }
        }
        else {
            Vector3 moveDiff = (ray.GetPoint(length) - dragObj.position) * speed;

            //rotate to static plane
            dragObj.rotation = slot.transform.rotation;

            //clamp the speed variable to serve as max velocity
            if (moveDiff.magnitude > maxSpeed) {
                // Rescaling keeps the direction and caps the length, so an offset of 30 becomes
                // 15.
                moveDiff *= maxSpeed / moveDiff.magnitude;
            }

            dragObj.GetComponent<Rigidbody>().velocity = moveDiff;
        }
    }

}

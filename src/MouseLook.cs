/*
 * Turns the camera from mouse and key axes and zooms with the scroll wheel. Update changes yaw and
 * pitch, wraps and clamps them, then KeyLookAround sets the yaw rotation before KeyLookUp
 * multiplies the pitch onto it; that order makes the final rotation yaw then pitch.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour {

	private enum Axes
    {
        MouseXandY,
        MouseX,
        MouseY
    }
	private Axes Axis = Axes.MouseXandY;

	public float rotationX;
    public float rotationY;
    public float fov;
    public float sensitivityX = 15f;
    public float sensitivityY = 15f;
    public float minimumX = -360f;
    public float maximumX = 360f;
    public float minimumY = -60f;
    public float maximumY = 60f;
    public float lookSpeed = 2f;
    public float zoomSensitivity = 15f;
    public float maxFov = 60f;
    public float minFov = 30f;

    void Update()
    {
        if (Axis == Axes.MouseXandY)
        {
            fov = Camera.main.fieldOfView;
            // Scrolling up gives a positive axis value, which lowers the field of view to zoom in:
            // 0.1 × 15 × -1 takes 1.5 degrees off, clamped to 30–60.
            fov += Input.GetAxis("Mouse ScrollWheel") * zoomSensitivity * -1f;
            fov = Mathf.Clamp(fov, minFov, maxFov);
            Camera.main.fieldOfView = fov;
            rotationX += Input.GetAxis("Mouse X") * sensitivityX;
            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;

            Adjust360andClamp();

            KeyLookAround();
            KeyLookUp();

            // Without the look-around key the rotation is rebuilt from the yaw, which drops the
            // pitch that KeyLookUp applied, so the pitch is applied again.
            if(Input.GetAxis("LookAround")==0){
            	transform.localRotation = Quaternion.AngleAxis(rotationX, Vector3.up);
            	transform.localRotation *= Quaternion.AngleAxis(rotationY, Vector3.left);
        	}

        }
    }

    /// <summary>
    /// Replaces the whole rotation with yaw alone, so it must run before KeyLookUp adds pitch.
    /// </summary>
    void KeyLookAround()
    {
        // Degrees per frame, not per second: an axis value of 1 adds 2 degrees each frame.
        rotationX += Input.GetAxis("LookAround") * lookSpeed;

        Adjust360andClamp();

        transform.localRotation = Quaternion.AngleAxis(rotationX, Vector3.up);
    }

    void KeyLookUp()
    {
        rotationY += Input.GetAxis("LookUp") * lookSpeed;

        Adjust360andClamp();

        transform.localRotation *= Quaternion.AngleAxis(rotationY, Vector3.left);
    }

    /// <summary>
    /// Wraps each angle at most once by 360, then clamps: rotationX 365 becomes 5, and rotationY 75
    /// is held at 60.
    /// </summary>
    void Adjust360andClamp()
    {
        if (rotationX < -360)
        {
            rotationX += 360;
        }
        else if (rotationX > 360)
        {
            rotationX -= 360;
        }

        if (rotationY < -360)
        {
            rotationY += 360;
        }
        else if (rotationY > 360)
        {
            rotationY -= 360;
        }

        rotationX = Mathf.Clamp(rotationX, minimumX, maximumX);
        rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
    }


    /// <summary>
    /// Keeps physics from turning the body so that only this script sets its rotation.
    /// </summary>
    void Start()
	{
	    // Make the rigid body not change rotation
	    if (GetComponent<Rigidbody>())
	        GetComponent<Rigidbody>().freezeRotation = true;
	}
}

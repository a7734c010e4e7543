using UnityEngine;

/// <summary>
/// A latch that rotates about rotPoint for about one second after each click, direction set by
/// open.
/// </summary>
public class Pin : MonoBehaviour {

    public GameObject rotPoint;
    public float duration;
    public bool open;
    public int speed = 1;
    public int direction = 1;

	void Start () {
		
	}

	void Update () {
        // The swing runs while duration is above zero, so the pin rests at its default of zero.
        if (duration > 0) {
            if (open)
            {
                transform.RotateAround(rotPoint.transform.position, Vector3.forward * direction, speed * Time.deltaTime);
            }
            else
            {
                transform.RotateAround(rotPoint.transform.position, Vector3.forward * direction * -1, speed * Time.deltaTime);
            }
            duration -= Time.deltaTime;
        }
    }

    void OnMouseDown () {
        // Clicks during a swing are ignored, so each toggle completes before the next.
        if (duration <= 0)
        {
            duration = 1f;
            open = !open;
        }
    }
}

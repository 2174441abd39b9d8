/*
 * Turns this object each frame to look straight down, with its up opposite the car's right.
 * Slerp's t of deltaTime × 90 reaches 1 at 90 fps or slower, so the turn snaps.
 */
using UnityEngine;

public class MiniMap : MonoBehaviour
{
    public GameObject car;

    float damping = 90;
    float angle = 90;
    void Update()
    {
        Vector3 up = new Vector3(0, -1, 0);
        Vector3 rotation = car.transform.right;
        Vector3 rotationl = -car.transform.forward;
        Quaternion rot = Quaternion.LookRotation(up, - rotation);
    

        transform.rotation = Quaternion.Slerp
            (transform.rotation, rot, Time.deltaTime * damping);

    }
}

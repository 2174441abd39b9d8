// Stand-in for the stock camera script SmoothLookAt, written for this project: damps the
// rotation toward the target each frame.
using UnityEngine;

public class SmoothLookAt : MonoBehaviour
{
    public Transform target;
    public float damping = 6.0f;

    void LateUpdate()
    {
        if (target)
        {
            Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
        }
    }
}

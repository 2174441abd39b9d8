using UnityEngine;

/// <summary>
/// Puts a prop's rigidbody to sleep once at load, then removes this script.
/// </summary>
public class StreetLightFall : MonoBehaviour
{

    void Awake()
    {
        // Reduce solverIterationCount to optimise the rigidbody
        rigidbody.solverIterationCount = 1;
        // fix the rigidbodies
        gameObject.rigidbody.Sleep();
        // Only this component is destroyed; the object and its rigidbody stay.
        Destroy(this);
    }

}

/*
 * Spins the wheel about its local X axis at rightRot degrees per second, but only while the linked
 * AI car's currentSpeed is above 0.1.
 */
using UnityEngine;

public class WheelRotate : MonoBehaviour {
    
    public AI_PlayerScript aiPlayer;
    public float rightRot = 500f;
    public float UpRot = 1;
    
    void Update () {
        if(aiPlayer.currentSpeed > 0.1f)
            {
                transform.Rotate(Vector3.right * Time.deltaTime * rightRot);
            }
	}
}

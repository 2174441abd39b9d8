/*
 * A car entering slows time to a tenth for 0.9 game seconds, which is about 9 real seconds; Update
 * then restores normal speed.
 */
using UnityEngine;
using System.Collections;

public class TriggerforCamera : MonoBehaviour
{
    bool onTrigger;
    float delaytime;

    void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.tag == "car")
        {
            StartCoroutine(SlowMove());
        }
    }

    void Update()
    {
        if (onTrigger && Time.time > delaytime)
        {
            Time.timeScale = 1.0f;
            Time.fixedDeltaTime = Time.timeScale * 0.02f;
            onTrigger = false;  
        }   
    }

    IEnumerator SlowMove()
    {
        yield return new WaitForSeconds(0);
        Time.timeScale = 0.1f;
        // 0.02 × 3 × 0.1 gives a 0.006 s physics step; Update sets it back to 0.02.
        Time.fixedDeltaTime = 0.02f * 3.0f * Time.timeScale;
        delaytime = Time.time + 0.9f;
        onTrigger = true;
    }
}

/*
 * Rings a phone periodically. The first ring starts after 40 s and each ring lasts 20 s; the next
 * one starts 40 to 59 s after the last stopped.
 */
using UnityEngine;
using System.Collections;

public class TelephoneRing : MonoBehaviour
{
    public AudioSource telephoneRing;
    float randomTime;
   
    float nextTime = 40.0f;
    bool Once = true;
    // Update is called once per frame
    void Update()
    {
        if (Once && Time.time > nextTime)
        {
            telephoneRing.Play();
            StartCoroutine(PlayTelephoneRing());

            Once = false;
        }
    }

    IEnumerator PlayTelephoneRing()
    {
        yield return new WaitForSeconds(20.0f);
        telephoneRing.Stop();
        Once = true;
        // The int overload of Random.Range excludes 60, so this gives whole seconds from 40 to 59.
        randomTime = Random.Range(40,60);
        nextTime = Time.time + randomTime;
    }

}

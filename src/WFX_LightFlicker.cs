/*
 * Switches the attached Light on and off every time seconds, from a coroutine started in Start.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof (Light))]
public class WFX_LightFlicker : MonoBehaviour
{
    public float time = 0.05f;
    private float timer;

    void Start()
    {
        timer = time;
        StartCoroutine("Flicker");
    }

    IEnumerator Flicker()
    {
        while (true)
        {
            GetComponent<Light>().enabled = !GetComponent<Light>().enabled;
            do
            {
                timer -= Time.deltaTime;
                yield return null;
            } while (timer > 0);
            // Resets to the full interval, so any overshoot past zero is dropped.
            timer = time;
        }
    }
}

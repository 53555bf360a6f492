/*
 * Makes a light pulse forever. After a random pause, the LightPulse coroutine raises the light's
 * intensity to maxIntensity, lowers it to minIntensity, then starts a fresh copy of itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Pulse : MonoBehaviour
{
    [SerializeField] new Light light;

    [SerializeField] float minWaitTime = 1;
    [SerializeField] float maxWaitTime = 10;
    [SerializeField] float minIntensity = 1;
    [SerializeField] float maxIntensity = 3;
    [SerializeField] float pulseInSpeed = 1;
    [SerializeField] float pulseOutSpeed = 0.5f;

    void Start()
    {
        StartCoroutine(LightPulse());
    }

    IEnumerator LightPulse()
    {
        yield return new WaitForSeconds(Random.Range(minWaitTime, maxWaitTime));
        while (light.intensity < maxIntensity)
        {
            // Each step is scaled by frame time, so intensity can pass the bound by up to one
            // frame's step.
            light.intensity += pulseInSpeed * Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        while (light.intensity > minIntensity)
        {
            light.intensity -= pulseOutSpeed * Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        StartCoroutine(LightPulse());
    }

    void Update()
    {
        
    }
}

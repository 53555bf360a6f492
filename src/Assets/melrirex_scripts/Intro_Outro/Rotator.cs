/*
 * Waits waitTime seconds after start, then spins the object about its local z axis forever at
 * rotateSpeed degrees per second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Rotator : MonoBehaviour
{
    [SerializeField] private float rotateDegrees;
    [SerializeField] private float waitTime;
    [SerializeField] private float rotateSpeed;

    private void Start()
    {
        StartCoroutine(Rotate());
    }

    private IEnumerator Rotate()
    {
        Debug.Log("Go agane!");
        // This target is only written to the log; the rotation below continues without limit.
        Vector3 targetRotation = new Vector3(0f, 0f, transform.eulerAngles.z + rotateDegrees);
        Debug.Log("Rotation targert = " + targetRotation);
        yield return new WaitForSeconds(waitTime);
        while (true)
        {
            // The rate is scaled by frame time, so a rotateSpeed of 90 gives a quarter turn per
            // second.
            transform.Rotate(new Vector3(0f, 0f, rotateSpeed* Time.deltaTime), Space.Self);

            yield return new WaitForEndOfFrame();
        }

    }
}

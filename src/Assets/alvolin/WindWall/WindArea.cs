/*
 * Pushes a player-tagged body sideways while it stays inside this trigger, with a strength held in
 * the public windForce. When alternator is set, a looping coroutine started in Start does four
 * steps and repeats: it ramps windForce up to maxWindForce, holds for windStallTime seconds, ramps
 * down to minWindForce, and holds again. It also turns the object about z to mirror the current
 * force.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WindArea : MonoBehaviour
{
    public float windForce;
    [SerializeField] float maxWindForce = 5;
    [SerializeField] float minWindForce = 5;
    [SerializeField] float windChangeSpeed = 10;
    [SerializeField] float windStallTime = 5;
    [SerializeField] bool alternator;


    void Start()
    {
        if(alternator)
        {
            StartCoroutine(AlternateWind());
        }
    }

    private IEnumerator AlternateWind()
    {
        while (true)
        {
            //Spooling up the wind force AND the aesthetics of that
            transform.eulerAngles = new Vector3(0f, 0f, 180f);
            while (windForce < maxWindForce)
            {
                windForce += windChangeSpeed * Time.deltaTime;
                // At windForce equal to maxWindForce the angle is 180; with maxWindForce 5 and
                // windForce 2.5 it is 135.
                transform.eulerAngles = new Vector3(0f, 0f, 90f * windForce / maxWindForce + 90f);
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForSeconds(windStallTime);

            //Spooling down the wind force AND the aesthetics of that
            transform.eulerAngles = new Vector3(0f, 0f, 0f);
            while (windForce > minWindForce)
            {
                windForce -= windChangeSpeed * Time.deltaTime;
                // The angle reaches 0 when windForce falls to minWindForce.
                transform.eulerAngles = new Vector3(0f, 0f, 90f * windForce / minWindForce - 90f);
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForSeconds(windStallTime);
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag != "player")
        {
            return;
        }
        else
        {
            // The force is scaled by frame time and applied on every stay callback; a positive
            // windForce pushes toward +x.
            collision.GetComponent<Rigidbody2D>().AddForce(new Vector2(windForce, 0) * Time.deltaTime);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        Debug.Log(collision.name + " left " + name);
    }


}

/*
 * Fades a white sprite's alpha by 0.25 per second, so a full fade takes about four seconds. Start
 * makes it opaque and fades it out. FadeIn fades it back to opaque and then calls
 * SceneLoader.TerminateDemo. The shared fading flag makes a fade that starts during another wait,
 * frame by frame, until that one ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DarknessFilter : MonoBehaviour
{
    private SpriteRenderer sr;
    private bool fading = false;

    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        sr.color = new Color(1, 1, 1, 1);
        StartCoroutine(FadeOut());
    }

    private IEnumerator FadeOut()
    {
        while(fading)
        {
            yield return new WaitForEndOfFrame();
        }
        fading = true;
        // Alpha can dip below zero on the last step; the loop stops once it is no longer positive.
        while (sr.color.a > 0)
        {
            sr.color = new Color(1, 1, 1, sr.color.a - (0.25f * Time.deltaTime));
            yield return new WaitForEndOfFrame();
        }
        fading = false;
    }

    /// <summary>
    /// This is an iterator, so it only runs when a caller passes it to StartCoroutine.
    /// </summary>
    public IEnumerator FadeIn()
    {
        while (fading)
        {
            yield return new WaitForEndOfFrame();
        }
        fading = true;
        while (sr.color.a < 1)
        {
            sr.color = new Color(1, 1, 1, sr.color.a + (0.25f * Time.deltaTime));
            yield return new WaitForEndOfFrame();
        }
        // Runs once alpha reaches 1, and before fading is cleared.
        FindObjectOfType<SceneLoader>().TerminateDemo();
        fading = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

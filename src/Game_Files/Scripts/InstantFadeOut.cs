/*
 * Waits one second after the object starts, then fades the assigned TextMeshPro text's color
 * toward black over two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class InstantFadeOut : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI FadeText;
    
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(FadeOut());
    }

    IEnumerator FadeOut()
    {
        yield return new WaitForSeconds(1.0f);
        FadeText.CrossFadeColor(Color.black, 2.0f, false, false);
    }
}

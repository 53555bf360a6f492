/*
 * Types an array of sentences into a TextMeshPro label one letter at a time. Update detects that a
 * sentence has finished when the label text equals it. The player can then skip with Ungrab, or
 * AutoContinue moves on after waitTime. After the last sentence the canvas is hidden and Post
 * makes the scene calls chosen by the post string.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DialogueManager : MonoBehaviour
{
    public TextMeshProUGUI DisplayText;
    public string[] sentences;
    private int index;
    public GameObject TextCanvas;
    [SerializeField] private float typeSpeed = 0.02f;
    [SerializeField] private float waitTime = 2f;
    [SerializeField] private string post;
    [SerializeField] private GameObject[] postObject;
    private bool waiting = false;

    // Start is called before the first frame update
    void Start()
    {
        TextCanvas.SetActive(false);
    }

    public void StartDialogue()
    {
        StartCoroutine(Type());
    }

    private void Update()
    {

        // sentences[index] is read every frame, so sentences must not be empty. Once the dialogue
        // closes the label is "", so this check stays false for a non-empty last sentence.
        if (DisplayText.text == sentences[index])
        {
            if (Input.GetButtonDown("Ungrab"))
            {
                // Stopping every coroutine also cancels a pending AutoContinue, so one key press
                // cannot advance the dialogue twice.
                StopAllCoroutines();
                waiting = false;
                NextSentence();
            }
            else if(!waiting)
            {
                // The waiting flag keeps this to one timer per finished sentence.
                StartCoroutine(AutoContinue());
            }
        }
    }

    private IEnumerator AutoContinue()
    {
        waiting = true;
        yield return new WaitForSeconds(waitTime);
        NextSentence();
        waiting = false;
    }

    IEnumerator Type()
    {
        TextCanvas.SetActive(true);
        foreach (char letter in sentences[index].ToCharArray())
        {
            DisplayText.text += letter;
            yield return new WaitForSeconds(typeSpeed);
        }
    }

    public void NextSentence()
    {
        // With three sentences, indices 0 and 1 advance to the next line. At index 2 the dialogue
        // closes instead.
        if (index < sentences.Length - 1)
        {
            index++;
            DisplayText.text = "";
            StartCoroutine(Type());
        }
        else
        {
            TextCanvas.SetActive(false);
            DisplayText.text = "";
            Post();
        }
    }

    public void Post()
    {
        // carrier0 needs postObject[0] to hold a Carrier and postObject[1] to hold a SwingingDoor.
        // carrier1 needs only the Carrier. Any other value does nothing.
        if(post == "carrier0")
        {
            postObject[0].GetComponent<Carrier>().finishTalking();
            postObject[1].GetComponent<SwingingDoor>().OpenDoor();
        } else if(post == "carrier1")
        {
            postObject[0].GetComponent<Carrier>().finishTalking();
        }
    }


}

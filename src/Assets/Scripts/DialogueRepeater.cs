/*
 * Each time a collider tagged "player" enters this trigger, it shows one randomly chosen sentence.
 * The sentence is typed after a one-second delay. It closes on Ungrab or after waitTime. Closing
 * clears triggered, so the next entry picks a fresh random line.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DialogueRepeater : MonoBehaviour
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
    /// <summary>
    /// Blocks a second dialogue from starting while one is still on screen.
    /// </summary>
    private bool triggered = false;

    // Start is called before the first frame update
    void Start()
    {
        TextCanvas.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "player" && !triggered)
        {
            StartDialogue();
            triggered = true;
        }
    }

    public void StartDialogue()
    {
        // The integer Random.Range excludes its upper bound. For example, with four sentences it
        // returns 0 to 3.
        index = Random.Range(0, sentences.Length);
        StartCoroutine(Type());
    }

    private void Update()
    {

        // The label equals the sentence only after Type has written its last letter.
        if (DisplayText.text == sentences[index])
        {
            if (Input.GetButtonDown("Ungrab"))
            {
                StopAllCoroutines();
                waiting = false;
                NextSentence();
            }
            else if(!waiting)
            {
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
        // The canvas stays hidden during this one-second delay.
        yield return new WaitForSeconds(1);
        TextCanvas.SetActive(true);
        foreach (char letter in sentences[index].ToCharArray())
        {
            DisplayText.text += letter;
            yield return new WaitForSeconds(typeSpeed);
        }
    }

    /// <summary>
    /// Unlike DialogueManager, this closes the line without moving the index or calling anything
    /// afterwards.
    /// </summary>
    public void NextSentence()
    {
        
        DisplayText.text = "";
        TextCanvas.SetActive(false);
        triggered = false;
    }

}

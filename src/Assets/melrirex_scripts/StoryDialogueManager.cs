/*
 * Types each string in sentences into DisplayText one character at a time, pauses, then moves to
 * the next. After the last one it fades the text to black and loads the select scene. Start hides
 * the canvas and begins typing; Type shows the canvas again. Pressing Fire1 at any time starts the
 * same ending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class StoryDialogueManager : MonoBehaviour
{
    [SerializeField] float typeSpeed = 0.02f;
    [SerializeField] float waitTime = 1f;
    public TextMeshProUGUI DisplayText;
    public string[] sentences;
    int index;
    public GameObject TextCanvas;


    // Start is called before the first frame update
    void Start()
    {
        TextCanvas.SetActive(false);
        StartDialogue();
    }

    public void StartDialogue()
    {
        StartCoroutine(Type());

    }


    private void Update()
    {
        Skip();
    }

    private void Skip()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            StartCoroutine(EndStoryDialogue());
        }
    }

    private IEnumerator StartNextScentence()
    {
        yield return new WaitForSeconds(waitTime);
        NextSentence();
    }


    IEnumerator Type()
    {
        TextCanvas.SetActive(true);

        // index starts at 0, so an empty sentences array makes this lookup throw.
        foreach (char letter in sentences[index].ToCharArray())
        {

            DisplayText.text += letter;

            // At the default 0.02 seconds per letter, a 50-character sentence takes about one
            // second to appear.
            yield return new WaitForSeconds(typeSpeed);
        }
        yield return new WaitForSeconds(waitTime);
        NextSentence();
    }

    public void NextSentence()
    {
        // index stops at the last element, so the ending starts after the final sentence finishes.
        if (index < sentences.Length - 1)
        {
            index += 1;
            // Clearing the text before each new sentence keeps only the current one visible.
            DisplayText.text = "";
            StartCoroutine(Type());
        }
        else
        {
            StartCoroutine(EndStoryDialogue());
        }
    }

    private IEnumerator EndStoryDialogue()
    {
        DisplayText.CrossFadeColor(Color.black, 2, false, false);
        yield return new WaitForSeconds(2);
        // A SceneLoader must exist in the scene for this call to work.
        FindObjectOfType<SceneLoader>().LoadSelect();

        TextCanvas.SetActive(false);
    }
}

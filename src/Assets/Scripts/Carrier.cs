/*
 * Records whether the carrier with index cInt into GameStatus.cInts has been interacted with.
 * finishTalking runs when its dialogue ends: it shows the body, sets the animator's doneTalking
 * flag and marks the index in GameStatus. GameStatus.Load calls SetInted, which hides a carrier
 * already marked.
 */
using UnityEngine;

public class Carrier : MonoBehaviour
{
    [SerializeField] GameStatus gameStatus;
    Animator animator;
    [SerializeField] GameObject body;
    [SerializeField] private int cInt;
    public bool cInted;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void finishTalking()
    {
        body.SetActive(true);
        animator.SetBool("doneTalking", true);
        gameStatus.cInted(cInt);
    }

    public void EndDemo()
    {
        FindObjectOfType<SceneLoader>().TerminateDemo();
    }

    public void SetInted()
    {
        cInted = gameStatus.GetCInted(cInt);
        Debug.Log(gameObject.name + " has been interacted with: " + cInted);
        if (cInted == true)
        {
            // Post replays the dialogue's follow-up calls before the carrier is hidden. For
            // carrier0 these include opening the door.
            gameObject.GetComponentInChildren<DialogueManager>().Post();
            gameObject.SetActive(false);
        } else
        {
            gameObject.SetActive(true);
        }
    }
}

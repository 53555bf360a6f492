/*
 * Starts the linked dialogue the first time a collider tagged "player" enters. Later entries are
 * ignored.
 */
using UnityEngine;

public class EventTrigger : MonoBehaviour
{
    [SerializeField] private DialogueManager dialogueManager;
    private bool triggered = false;
    
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "player" && !triggered)
        {
            dialogueManager.StartDialogue();
            triggered = true;
        }
    }
}

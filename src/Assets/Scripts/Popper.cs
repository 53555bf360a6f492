/*
 * Sets the Animator bool playerNear true while any collider enters this trigger, and false at
 * start and on exit.
 */
using UnityEngine;

public class Popper : MonoBehaviour
{
    [SerializeField] Animator animator;

    private void Start()
    {
        animator.SetBool("playerNear", false);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        animator.SetBool("playerNear", true);
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        animator.SetBool("playerNear", false);
    }
}

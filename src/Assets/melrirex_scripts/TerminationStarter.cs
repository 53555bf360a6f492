/*
 * When a player-tagged collider enters this trigger, it saves the game status and starts the
 * darkness filter's fade-in.
 */
using UnityEngine;

public class TerminationStarter : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "player")
        {

            FindObjectOfType<GameStatus>().Save();


            StartCoroutine(FindObjectOfType<DarknessFilter>().FadeIn());

        }
    }


}

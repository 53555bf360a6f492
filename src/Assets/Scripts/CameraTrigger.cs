/*
 * Runs when a collider tagged exactly "player" enters this trigger. It switches the scene's
 * FollowPlayer between chasing the player and easing toward camPos, then hands it camPos and
 * followSpeed.
 */
using UnityEngine;

public class CameraTrigger : MonoBehaviour
{
    [SerializeField] private Vector3 camPos;
    private FollowPlayer followPlayer;
    [SerializeField] private float followSpeed = 1;
    [SerializeField] private bool follow = false;

    // Start is called before the first frame update
    void Start()
    {
        followPlayer = FindObjectOfType<FollowPlayer>();
    }

    public Vector3 GetCamPos()
    {
        return camPos;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "player")
        {
            if(follow)
            {
                followPlayer.SetFollow(true);
            } else
            {
                followPlayer.SetFollow(false);
            }
            // The target is set in both modes because, while following, FollowPlayer keeps
            // camPos.z as the camera's depth.
            followPlayer.SetTarget(camPos, followSpeed);
            Debug.Log(this.name + " triggered by " + collision.name);
        }
    }
}

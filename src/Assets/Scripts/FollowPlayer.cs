/*
 * Moves the camera every frame in one of two modes chosen by SetFollow. In follow mode it chases
 * the player at a speed that grows with distance, holding targetPos.z as its depth. Otherwise it
 * eases toward targetPos. SetTarget only stores the target; GoToTarget works out its own rate.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    [SerializeField] private Launcher player;
    [SerializeField] private float minSpeed = 1;
    private float speed;
    private float initialDistance;
    private Vector3 targetPos;
    public bool follow = false;


    // Update is called once per frame
    void Update()
    {
        Follow();
        GoToTarget();
    }

    private void Follow()
    {
        if(follow == true)
        {
            float distance = Vector2.Distance(transform.position, player.transform.position);
            // Squared distance plus minSpeed: 2 units away with minSpeed 1 gives 5 units per
            // second.
            speed = ((distance * distance) + minSpeed);
            transform.position = Vector3.MoveTowards(transform.position, player.transform.position + new Vector3(0,0,targetPos.z), speed * Time.deltaTime);
        }
    }

    private void GoToTarget()
    {
        if (transform.position != targetPos && follow == false)
        {
            // Twice the remaining distance plus minSpeed: 3 units away gives 7 units per second.
            // Because MoveTowards never overshoots, the camera lands exactly on targetPos.
            float distance = Vector2.Distance(transform.position, targetPos) * 2 + minSpeed;
            transform.position = Vector3.MoveTowards(transform.position, targetPos, distance * Time.deltaTime);
        }
    }

    public void SetTarget(Vector3 newPos, float s)
    {
        speed = s;
        targetPos = newPos;
        initialDistance = Vector3.Distance(transform.position, targetPos);
    }

    public void SetFollow(bool f)
    {
        follow = f;
    }
}

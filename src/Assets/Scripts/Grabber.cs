/*
 * Controls one of the player's hands. Each frame it circle-casts at the hand to find a wall, snaps
 * the hand back to defaultPos and chooses the arm sprite. A hit on layer 10 is grabbable and its
 * Rigidbody2D is kept in collidingWall. Layer 11 counts as touching but supplies no body. If
 * nothing is hit while grabbing, it calls Launcher.Ungrab for this hand. Grabs go through
 * Launcher.Grab with the hand and the wall body.
 */
using System.Collections;
using UnityEngine;

public class Grabber : MonoBehaviour
{
    [SerializeField] private Launcher jumper;
    [SerializeField] public GameObject hand;
    [SerializeField] private GameObject grabTarget;
    [SerializeField] private Vector2 defaultPos;
    [SerializeField] public HingeJoint2D grabJoint;
    [SerializeField] public FixedJoint2D grabFixedJoint;
    [SerializeField] private Sprite ArmClosed;
    [SerializeField] private Sprite ArmOpen;
    /// <summary>
    /// Starts true, so if no wall is in reach on the first frame, Ungrab is called at once.
    /// </summary>
    public bool grabbing = true;
    public bool collidingWithWall = false;
    public bool tryingGrab = false;
    public float originalGrabRadius = 0.33f;
    public float grabRadius = 0.33f;
    private SpriteRenderer spriteRenderer;
    public Rigidbody2D collidingWall;

    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        CheckWallCollisions();
        resetPos();
        SetVisuals();
    }

    private void CheckWallCollisions()
    {
        RaycastHit2D hit = CheckRaycast();

        // The cast tries layer 10 first, so a layer-10 body wins when both layers overlap.
        if (hit.collider && hit.collider.gameObject.layer == 10)
        {
            collidingWall = hit.collider.gameObject.GetComponent<Rigidbody2D>();
            collidingWithWall = true;
        }
        else if (hit.collider && hit.collider.gameObject.layer == 11)
        {
            // A layer-11 hit leaves collidingWall as it was.
            collidingWithWall = true;
        }
        else if (!hit)
        {
            collidingWall = null;
            collidingWithWall = false;
            if (grabbing)
            {
                jumper.Ungrab(this);
                Debug.Log(name + "!no longer colliding with wall and ungrabbing");
            }
        }
    }

    /// <summary>
    /// Logs the body's speed and releases the grip if it moves faster than 0.0001 while grabbing.
    /// </summary>
    private void ReadVelocity()
    {
        Debug.Log(transform.name + ": " + GetComponent<Rigidbody2D>().velocity.magnitude);
        if(GetComponent<Rigidbody2D>().velocity.magnitude > 0.0001f && grabbing == true)
        {
            jumper.Ungrab(this);
        }
    }

    private void SetVisuals()
    {
        // Checked in priority order. The arm is closed and grey while holding a wall. It is open
        // and white while Launcher.tryingGrab is set and this hand is not holding. It is closed
        // and white otherwise.
        if(collidingWithWall == true && grabbing == true)
        {
            spriteRenderer.sprite = ArmClosed;
            spriteRenderer.color = Color.gray;
        }
        else if(grabbing == false && jumper.tryingGrab == true)
        {
            spriteRenderer.sprite = ArmOpen;
            spriteRenderer.color = Color.white;
        } else
        {
            spriteRenderer.sprite = ArmClosed;
            spriteRenderer.color = Color.white;
        }
    }

    /// <summary>
    /// Overwrites the hand's local offset every frame.
    /// </summary>
    private void resetPos()
    {
        hand.transform.localPosition = defaultPos;
    }

    private void Grab()
    {
        if (grabbing == false && collidingWall != null)
        {
            Debug.Log(gameObject.name + "Succesfully grabbing");
            jumper.Grab(hand, collidingWall);
        }
    }

    /// <summary>
    /// tryingGrab is set and cleared before the first yield, so it is true only during this call.
    /// </summary>
    private IEnumerator TryGrab()
    {
        tryingGrab = true;
        if (grabbing == false && collidingWall != null)
        {
            Debug.Log(gameObject.name + "Succesfully grabbing");
            jumper.Grab(hand, collidingWall);
        }

        tryingGrab = false;
        yield return new WaitForEndOfFrame();
    }

    private RaycastHit2D CheckRaycast()
    {
        RaycastHit2D hit;
        // 1 << 10 is 1024, a mask that selects only layer 10.
        int layerMask = (1 << 10);

        Debug.DrawRay(hand.transform.position, grabRadius * (grabTarget.transform.position - hand.transform.position), Color.yellow, Time.deltaTime);
        // Distance 0 makes this an overlap test at the hand. The direction toward grabTarget does
        // not extend the search.
        hit = Physics2D.CircleCast(hand.transform.position, grabRadius, grabTarget.transform.position - hand.transform.position, 0, layerMask);

        if (!hit)
        {
            layerMask = (1 << 11);
            hit = Physics2D.CircleCast(hand.transform.position, grabRadius, grabTarget.transform.position - hand.transform.position, 0, layerMask);
        }

        return hit;
    }
}

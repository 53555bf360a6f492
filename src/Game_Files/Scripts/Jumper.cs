/*
 * Controls a player body that flies, swings and clings using two Grabber hands. Each frame it
 * applies air rotation or swings around the gripping hand, checks for rest or a two-handed hold,
 * handles an Ungrab press, and turns a two-handed hold into fixed joints. Resting or holding
 * re-enables the HitSlider aim through StartLaunch. Jump then sets the body's velocity from a
 * power and an angle, counts the jump and any height loss in GameStatus, and releases every grip.
 * The launching, grabbing and latching flags and grabHand are shared between these steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Jumper : MonoBehaviour
{
    [SerializeField] private float powerMultiplier = 10.0f;
    [SerializeField] private float torqueMultipler = 10.0f;
    [SerializeField] private float walkingSpeed = 1.0f;
    [SerializeField] private GameStatus gameStatus;

    [SerializeField] private HitSlider hitSlider;
    [SerializeField] private Grabber hand;
    [SerializeField] private Grabber hand1;
    /// <summary>
    /// CheckForGround clears this when the body stops or both hands hold; Rotate acts only while it
    /// is set.
    /// </summary>
    public bool launching;
    /// <summary>
    /// Body-level grip flag: Grab sets it, and both Ungrab and FullUngrab clear it even if another
    /// hand still holds.
    /// </summary>
    public bool grabbing;
    public bool walking;
    /// <summary>
    /// Guards Latch so the fixed-joint switch happens once per two-handed hold, until an ungrab
    /// clears it.
    /// </summary>
    public bool latching;

    /// <summary>
    /// Height at the last takeoff; the next Jump compares its own takeoff height against it to
    /// count falls.
    /// </summary>
    float startHeight;
    float endHeight;

    /// <summary>
    /// Hand most recently passed to Grab, used as the pivot for swinging in Rotate.
    /// </summary>
    Grabber grabHand;

    /// <summary>
    /// Grab radius both hands get while latched; ungrabbing restores each hand's
    /// originalGrabRadius.
    /// </summary>
    [SerializeField] private float latchedGrabRadius;

    // Animations
    [SerializeField] private AnimationClip jumpAnim;
    private Animation anim;
    private Animator animator;


    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animation>();
        animator = GetComponent<Animator>(); 
        // Resets the global time scale to 1 so Time.deltaTime-based motion runs at normal speed
        // when this object starts.
        Time.timeScale = 1f;
    }

    // Update is called once per frame
    void Update()
    {
        // Rotate can grab with both hands, and CheckForGround and Latch then see that hold in the
        // same frame.
        Rotate();
        CheckForGround();
        CheckUngrab();
        Latch();
    }

    void Latch()
    {
        // Runs once per two-handed hold: each hand's grabJoint is replaced by its grabFixedJoint
        // on the wall it is touching, with the anchor recomputed in that wall's local frame.
        if (hand.grabbing && hand1.grabbing && !latching)
        {
            latching = true;

           
            hand.grabRadius = latchedGrabRadius;

            Rigidbody2D surface = hand.collidingWall;
            hand.grabFixedJoint.connectedBody = surface;
            Vector2 dist = new Vector2(hand.transform.position.x - surface.GetComponent<Transform>().position.x, hand.transform.position.y - surface.GetComponent<Transform>().position.y);
            float radius = Vector2.Distance(Vector2.zero, dist);
            Debug.Log("Radius = " + radius);

            float angle = Mathf.Atan2(hand.transform.position.y - surface.GetComponent<Transform>().position.y, hand.transform.position.x - surface.GetComponent<Transform>().position.x);

            Debug.Log("Angle = " + (angle * Mathf.Rad2Deg));
            Debug.Log("Block angle = " + (surface.transform.eulerAngles.z * Mathf.Rad2Deg));
            // The hand's offset from the wall becomes a distance and an angle, and the wall's z
            // rotation is subtracted to give the anchor in wall space. For example, offset (0, 2)
            // on a wall rotated 90° gives radius 2, angle 90°, and anchor (2, 0).
            hand.grabFixedJoint.connectedAnchor = new Vector2(radius * Mathf.Cos(angle - surface.transform.eulerAngles.z * Mathf.Deg2Rad), radius * Mathf.Sin(angle - surface.transform.eulerAngles.z * Mathf.Deg2Rad));

            hand.grabFixedJoint.enabled = true;
            Debug.Log("Setting connect anchor to " + hand.grabJoint.connectedAnchor);

            hand1.grabRadius = latchedGrabRadius;

            surface = hand1.collidingWall;
            hand1.grabFixedJoint.connectedBody = surface;
            dist = new Vector2(hand1.transform.position.x - surface.GetComponent<Transform>().position.x, hand1.transform.position.y - surface.GetComponent<Transform>().position.y);
            radius = Vector2.Distance(Vector2.zero, dist);
            Debug.Log("Radius = " + radius);

            angle = Mathf.Atan2(hand1.transform.position.y - surface.GetComponent<Transform>().position.y, hand1.transform.position.x - surface.GetComponent<Transform>().position.x);

            Debug.Log("Angle = " + (angle * Mathf.Rad2Deg));
            Debug.Log("Block angle = " + (surface.transform.eulerAngles.z * Mathf.Rad2Deg));
            hand1.grabFixedJoint.connectedAnchor = new Vector2(radius * Mathf.Cos(angle - surface.transform.eulerAngles.z * Mathf.Deg2Rad), radius * Mathf.Sin(angle - surface.transform.eulerAngles.z * Mathf.Deg2Rad));

            hand1.grabFixedJoint.enabled = true;
            Debug.Log("Setting connect anchor to " + hand1.grabJoint.connectedAnchor);

            // Drops the original joints so that only the fixed joints hold the hands to the walls.
            hand.grabJoint.enabled = false;
            hand.grabJoint.connectedBody = null;
            hand.grabJoint.connectedAnchor = new Vector2(0, 0);

            hand1.grabJoint.enabled = false;
            hand1.grabJoint.connectedBody = null;
            hand1.grabJoint.connectedAnchor = new Vector2(0, 0);
        }
    }

    void CheckUngrab()
    {
        if (Input.GetButtonDown("Ungrab"))
        {
            FullUngrab();
        }
    }

    void Walk()
    {
        if (walking && !launching && !grabbing)
        {
            if (Input.GetAxis("Horizontal") > 0)
            {
                transform.position = Vector2.MoveTowards(transform.position, new Vector2(transform.position.x + 10f, transform.position.y), walkingSpeed * Time.deltaTime);
            }
            else if (Input.GetAxis("Horizontal") < 0)
            {
                transform.position = Vector2.MoveTowards(transform.position, new Vector2(transform.position.x - 10f, transform.position.y), walkingSpeed * Time.deltaTime);
            }
        }
    }

    public void Grab(GameObject h, Rigidbody2D wall)
    {
        Grabber g = h.GetComponent<Grabber>();

        // Check if time to change the anchor position
        if (!g.grabbing)
        {
            Debug.Log("Changing anchor");
            // Only the first Grab on a hand connects grabJoint; it uses the same wall-space anchor
            // computation as Latch.
            g.grabJoint.connectedBody = wall;
            Vector2 dist = new Vector2(h.transform.position.x - wall.GetComponent<Transform>().position.x, h.transform.position.y - wall.GetComponent<Transform>().position.y);
            float radius = Vector2.Distance(Vector2.zero, dist);
            Debug.Log("Radius = " + radius);

            float angle = Mathf.Atan2(h.transform.position.y - wall.GetComponent<Transform>().position.y, h.transform.position.x - wall.GetComponent<Transform>().position.x);

            Debug.Log("Angle = " + (angle * Mathf.Rad2Deg));
            Debug.Log("Block angle = " + (wall.transform.eulerAngles.z * Mathf.Rad2Deg));
            g.grabJoint.connectedAnchor = new Vector2(radius * Mathf.Cos(angle - wall.transform.eulerAngles.z * Mathf.Deg2Rad), radius * Mathf.Sin(angle - wall.transform.eulerAngles.z * Mathf.Deg2Rad));

            g.grabJoint.enabled = true;
            Debug.Log("Setting connect anchor to " + g.grabJoint.connectedAnchor);
        }

        // These are set even when the hand was already holding, so a repeated call only moves the
        // swing pivot.
        grabHand = h.GetComponent<Grabber>();
        grabbing = true;
        grabHand.grabbing = true;

        Debug.Log(h.name + " is grabbing");
    }

    void FullUngrab()
    {
        // Releases every Grabber in the scene, not just the two assigned hands, resetting both
        // joints and the grab radius of each.
        Grabber[] grabbers = FindObjectsOfType<Grabber>();
        foreach (Grabber g in grabbers)
        {
            g.grabJoint.enabled = false;
            g.grabJoint.connectedBody = null;
            g.grabJoint.connectedAnchor = new Vector2(0, 0);

            g.grabFixedJoint.enabled = false;
            g.grabFixedJoint.connectedBody = null;
            g.grabFixedJoint.connectedAnchor = new Vector2(0, 0);

            g.grabbing = false;
            g.grabRadius = g.originalGrabRadius;
        }
        grabbing = false;
        latching = false;
    }

    /// <summary>
    /// Releases one hand but clears the body's grabbing and latching flags. Rotate then treats the
    /// body as free even if the other hand still holds.
    /// </summary>
    public void Ungrab(Grabber h)
    {
        h.grabJoint.enabled = false;
        h.grabJoint.connectedBody = null;
        h.grabJoint.connectedAnchor = new Vector2(0, 0);

        h.grabFixedJoint.enabled = false;
        h.grabFixedJoint.connectedBody = null;
        h.grabFixedJoint.connectedAnchor = new Vector2(0, 0);

        h.grabbing = false;
        h.grabRadius = h.originalGrabRadius;
        grabbing = false;
        latching = false;
    }

    IEnumerator GrabTimer()
    {
        yield return new WaitForSeconds(3.0f);
        if (!hand.grabbing || !hand1.grabbing)
        {
            FullUngrab();
        }
    }

    void Rotate()
    {
        // Airborne spin: horizontal input adds torque scaled by frame time, with positive input
        // turning clockwise. No torque is added once angular velocity passes 360 degrees per
        // second in that direction.
        if (launching && !grabbing)
        {
            if (Input.GetAxis("Horizontal") > 0f)
            {
                if (GetComponent<Rigidbody2D>().angularVelocity > -360f)
                {
                    GetComponent<Rigidbody2D>().AddTorque(-torqueMultipler * Time.deltaTime);
                }
            }
            else if(Input.GetAxis("Horizontal") < 0f)
            {
                if (GetComponent<Rigidbody2D>().angularVelocity < 360f)
                {
                    GetComponent<Rigidbody2D>().AddTorque(torqueMultipler * Time.deltaTime);
                }
            }
        }
        else
        {
            if (launching && grabbing)
            {
                // While hanging with fewer than two hands against walls, the body swings 1 degree
                // per frame around the gripping hand, so swing speed depends on frame rate.
                if (!hand.collidingWithWall || !hand1.collidingWithWall)
                {
                    if (Input.GetAxis("Horizontal") > 0f)
                    {
                        transform.RotateAround(grabHand.transform.position, Vector3.forward, 1f);
                    }
                    else if (Input.GetAxis("Horizontal") < 0f)
                    {
                        transform.RotateAround(grabHand.transform.position, Vector3.forward, -1f);
                    }
                }
            }
            // This check also runs when not launching. If both hands touch walls but at most one
            // holds, Grab runs on both and the body stops dead.
            if (hand.collidingWithWall && hand1.collidingWithWall)
            {
                if (!hand.grabbing || !hand1.grabbing)
                {
                    Debug.Log("Trying secondary grab");
                    Grab(hand.gameObject, hand.collidingWall.GetComponent<Rigidbody2D>());
                    Grab(hand1.gameObject, hand1.collidingWall.GetComponent<Rigidbody2D>());

                    GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                }
            }
        }
    }

    void CheckForGround()
    {
        // Rest is tested by exactly zero velocity. This holds every still frame, so StartLaunch
        // repeats and relies on HitSlider.StartAiming to ignore the repeats.
        if (GetComponent<Rigidbody2D>().velocity == Vector2.zero)
        {
            launching = false;
            walking = true;
            StartLaunch();
        }
        else if (hand.grabbing && hand1.grabbing)
        {
            // A two-handed hold also counts as a launch point, but with walking turned off.
            walking = false;
            launching = false;
            StartLaunch();
        }
    }

    void StartLaunch()
    {
        hitSlider.gameObject.SetActive(true);
        hitSlider.StartAiming();
    }

    public void Jump(float power, float direction)
    {
        gameStatus.AddJump();
        Debug.Log("The player jumped");
        endHeight = transform.position.y;
        // A fall means this takeoff is lower than the last one: a previous takeoff at y 5 and this
        // one at y 3 counts one fall. On the first jump startHeight is still 0.
        if (endHeight < startHeight)
        {
            gameStatus.AddFall();
            Debug.Log("The player fell last jump");
        }

        anim.clip = jumpAnim;
        anim.Play();

        // Velocity is power times powerMultiplier along the given angle in degrees: power 0.5 at
        // 90 degrees with multiplier 10 gives (0, 5).
        GetComponent<Rigidbody2D>().velocity = power * powerMultiplier * new Vector2(Mathf.Cos(direction*Mathf.Deg2Rad), Mathf.Sin(direction * Mathf.Deg2Rad));
        hitSlider.gameObject.SetActive(false);

        // Grips are released only after the velocity is set; the takeoff height is then stored for
        // the next fall check.
        FullUngrab();
        startHeight = transform.position.y;
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "block")
        {
            // Parenting to a touched block makes the player move with it while in contact.
            transform.parent = collision.transform;
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        // Any contact that ends clears the parent, including contacts that are not blocks.
        transform.parent = null;
    }
}

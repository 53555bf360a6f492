/*
 * Drives a two-handed player body. Each frame, Update polls input and physics state to charge and
 * fire launches, rotate the body in flight, fold the arm hinge joints, and grab or release walls
 * through two Grabber hands. The Launch coroutine charges a launch from how long Fire1 and the
 * arrow keys are held, then the Launch method sets the body's velocity and releases every hand.
 * Grabbing connects each hand's grabJoint to a wall. If both hands still hold after half a second,
 * TestLatch swaps in fixed joints and freezes the bodies, while GrabTimer releases everything if
 * no latch forms. The bools launching, grabbing, latching and folding are shared state that these
 * methods set and test against each other.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Launcher : MonoBehaviour
{
    [Header("Cached Refs")]
    [SerializeField] GameObject player;
    [SerializeField] GameStatus gameStatus;
    [SerializeField] HitSlider hitSlider;
    /// <summary>
    /// Each hand is a Grabber paired with a GameObject. The Grabber holds the joints and flags, and
    /// realHand (found by Grab through GetComponentInParent) supplies the position used for
    /// grabbing and distance checks.
    /// </summary>
    [SerializeField] Grabber hand;
    [SerializeField] GameObject realHand;
    [SerializeField] Grabber hand1;
    [SerializeField] GameObject realHand1;
    /// <summary>
    /// Offset from the body while a launch is charged, and put back on the body when it fires.
    /// </summary>
    [SerializeField] GameObject head;
    

    /// <summary>
    /// Grabber most recently attached by Grab.
    /// </summary>
    Grabber grabHand;

    [Header("Power Vars")]
    [SerializeField] float powerMultiplier = 10;
    [SerializeField] float torqueMultipler = 10;
    [SerializeField] float walkingSpeed = 1;
    /// <summary>
    /// Seconds after a Grab press during which NewGrab keeps trying to attach both hands.
    /// </summary>
    [SerializeField] float grabTime = 0.25f;

    [Header("Arm Refs and Variables")]
    [SerializeField] HingeJoint2D leftArmJoint;
    [SerializeField] HingeJoint2D rightArmJoint;
    /// <summary>
    /// grabRadius given to both hands once latched; Ungrab and FullUngrab restore
    /// originalGrabRadius.
    /// </summary>
    [SerializeField] float latchedGrabRadius;
    /// <summary>
    /// Normal hinge limits for both arms, restored on every frame the fold input is not active.
    /// </summary>
    [SerializeField] float armMinAngle = -20;
    [SerializeField] float armMaxAngle = 20;
    [SerializeField] float leftArmFoldMinAngle;
    [SerializeField] float leftArmFoldMaxAngle;
    [SerializeField] float rightArmFoldMinAngle;
    [SerializeField] float rightArmFoldMaxAngle;
    /// <summary>
    /// Motor speeds used to fold; unfolding uses their negatives and TrySecondaryGrab uses a tenth
    /// of them.
    /// </summary>
    [SerializeField] float rightMotorSpeed;
    [SerializeField] float leftMotorSpeed;
    /// <summary>
    /// Unfolding stops once the left jointAngle drops below leftReturnAngle or the right
    /// referenceAngle rises above rightReturnAngle.
    /// </summary>
    [SerializeField] float rightReturnAngle;
    [SerializeField] float leftReturnAngle;

    [Header("Public Bools")]
    public bool grabbing = true, latching = true, launching, walking, folding, flipping, grabTimerActive, tryingGrab, startingLaunch;

    /// <summary>
    /// Heights at the previous launch and at the current one, compared in Launch to count falls.
    /// </summary>
    float startHeight = 0, endHeight = 0;
    bool tooFast = false;

    void Start()
    {
        // Time.timeScale persists across scene loads, so this restores normal speed if an earlier
        // scene left it scaled, for example paused at 0.
        Time.timeScale = 1;
    }

    void Update()
    {
        // All per-frame behaviour is polled here in a fixed order. Control runs last, after
        // CheckStopped and the grab checks have updated the flags it tests.
        Rotate();
        CheckStopped();
        CheckUngrab();
        Latch();
        breakGrab();
        Fold();
        TrySecondaryGrab();
        CheckFlip();
        CheckPlayerIsInCamera();
        CheckGround();
        NewGrab();
        Control();
    }

    void Control()
    {
        // startingLaunch blocks a second charge while one is running, and launching blocks
        // charging while airborne until CheckStopped clears it.
        if(!startingLaunch && !launching && Input.GetButton("Fire1"))
        {
            StartCoroutine(Launch());
        }
    }

    IEnumerator Launch()
    {
        startingLaunch = true;
        float totalTime = 1;
        float total = 0;
        // Seconds held per direction: index 0 straight (neither or both arrows), 1 left, 2 right.
        float[] dirTime = new float[3]; //{ central time, left time, right time};
        for(int i = 0; i < 3; i++)
        {
            dirTime[i] = 0;
        }
        // Charging ends when Fire1 is released or the summed time reaches totalTime. Control
        // starts this only while Fire1 is held, and the first pass runs before any yield, so at
        // least one frame's time is counted. The last frame can push total slightly past 1.
        while (total < totalTime && Input.GetButton("Fire1"))
        {
            if(Input.GetKey(KeyCode.LeftArrow) && Input.GetKey(KeyCode.RightArrow) || !Input.GetKey(KeyCode.LeftArrow) && !Input.GetKey(KeyCode.RightArrow))
            {
                dirTime[0] += Time.deltaTime;
            }
            else if(Input.GetKey(KeyCode.LeftArrow))
            {
                dirTime[1] += Time.deltaTime;
            }
            else if(Input.GetKey(KeyCode.RightArrow))
            {
                dirTime[2] += Time.deltaTime;
            }
            total = 0;
            for(int i = 0; i < 3; i++)
            {
                total += dirTime[i];
            }
            // The head drops by total/10 and shifts opposite to the held arrow: left time moves it
            // right, and right time moves it left.
            head.transform.position = new Vector2(transform.position.x - dirTime[2] / 10 + dirTime[1] / 10, transform.position.y - total / 10);

            yield return new WaitForEndOfFrame();
        }
        head.transform.position = transform.position;
        // Example: 0.6 s straight then 0.4 s left gives total 1, power 1 and vector (-0.4, 0.6),
        // so direction is atan2(0.6, -0.4) ≈ 123.7 degrees, up and to the left. Holding only
        // straight gives 90 degrees.
        float power = total / totalTime;
        var vector = new Vector2((-dirTime[1] + dirTime[2]) / total, dirTime[0] / total);
        float direction = Mathf.Atan2(vector.y, vector.x) * Mathf.Rad2Deg;
        // Calls the Launch(float, float) overload, which applies the velocity and counts the jump.
        Launch(power, direction);
        startingLaunch = false;
        Debug.Log("Launch control ended with a time of " + total + " with " + dirTime[0] + " straight, " + dirTime[1] + " left, " + dirTime[2] + " right.");
    }

    void NewGrab()
    {
        // GetButtonDown fires on the press frame only; tryingGrab stops the window from restarting
        // while it is open.
        if(!tryingGrab && Input.GetButtonDown("Grab"))
        {
            StartCoroutine(TimedGrab());
        }
        if(tryingGrab)
        {
            // Retried every frame of the window. Grab itself skips a hand that is already grabbing
            // or whose position lies inside the wall collider.
            Grab(realHand, hand.collidingWall.GetComponent<Rigidbody2D>());
            Grab(realHand1, hand1.collidingWall.GetComponent<Rigidbody2D>());
        }
    }

    IEnumerator TimedGrab()
    {
        tryingGrab = true;
        yield return new WaitForSeconds(grabTime);
        tryingGrab = false;
    }

    void BreakAim()
    {
        if(GetComponent<Rigidbody2D>().velocity.magnitude > 1 && hitSlider.aiming)
        {
            hitSlider.Jump();
            Debug.Log("Player is moving again, jumping");
        }
    }

    void CheckGround()
    {
        // Parenting to whatever the body stands on makes the player move with it; leaving the
        // ground clears the parent.
        RaycastHit2D hit = GroundCast();
        if (hit)
        {
            transform.parent = hit.transform;
        }
        else
        {
            transform.parent = null;
        }
    }

    void CheckPlayerIsInCamera()
    {
        // Viewport x and y run 0..1 across the screen and z is depth in front of the camera. Any
        // value outside that range, or z <= 0, means the player is off screen or behind the
        // camera.
        Vector3 positionOnScreen = Camera.main.WorldToViewportPoint(transform.position);
        if (positionOnScreen.x < 0f || positionOnScreen.x > 1f || positionOnScreen.y < 0f || positionOnScreen.y > 1f || positionOnScreen.z <= 0f)
        {
            FindObjectOfType<FollowPlayer>().SetFollow(true);
            if (Camera.main.transform.position.z > -1)
            {
                FindObjectOfType<FollowPlayer>().SetTarget(new Vector3(0, 0, -10), 0);
            }
            Debug.LogWarning("Player is out of view and will now be followed");
        }
    }

    void CheckFlip()
    {
        // Only near the ground, because CheckRaycast looks 1 unit straight down in world space.
        if (CheckRaycast())
        {
            // Angles between 90 and 270 mean the body is more than a quarter turn from upright.
            if ((transform.eulerAngles.z > 90 && transform.eulerAngles.z < 270) || (transform.eulerAngles.z < -90 && transform.eulerAngles.z > -270))
            {
                if (!flipping && launching)
                {
                    StartCoroutine(Flip());
                }
            }
        }
    }

    IEnumerator Flip()
    {
        flipping = true;
        Debug.Log("Flipping");
        Debug.Log("transform.eulerAngles.x = " + transform.eulerAngles.z);
        // Zeroing the rotation rights the body in one step. flipping stays set until the end of
        // the frame so CheckFlip cannot start a second coroutine meanwhile.
        transform.eulerAngles = Vector3.zero;
        yield return new WaitForEndOfFrame();
        flipping = false;
    }

    RaycastHit2D GroundCast()
    {
        int layerMask = 3072; //layers 10 and 11
        float dist = 1.5f;
        Debug.DrawRay(transform.position, -transform.up * dist, Color.red);
        // Casts 1.5 units along the body's own down (-transform.up), so a tilted body looks
        // sideways relative to the world, unlike CheckRaycast.
        return Physics2D.Raycast(transform.position, -transform.up, dist, layerMask);
    }

    RaycastHit2D CheckRaycast()
    {
        int layerMask = 3072; //layers 10 and 11
        float dist = 1f;
        Debug.DrawRay(transform.position, Vector2.down, Color.blue);
        return Physics2D.Raycast(transform.position, Vector2.down, dist, layerMask);
    }

    void Fold()
    {
        JointAngleLimits2D limits;
        // Folding needs the Fold axis, a launch in flight and no hand grabbing.
        if (Input.GetAxis("Fold") > 0 && launching && !grabbing)
        {
            folding = true;
            JointMotor2D motor;
            // JointAngleLimits2D and JointMotor2D are structs, so each is copied, edited and
            // assigned back to the joint to take effect.
            limits = rightArmJoint.limits;
            limits.min = rightArmFoldMinAngle;
            limits.max = rightArmFoldMaxAngle;
            rightArmJoint.limits = limits;
                motor = rightArmJoint.motor;
                motor.motorSpeed = rightMotorSpeed;
                rightArmJoint.motor = motor;
                rightArmJoint.useMotor = true;

            limits = leftArmJoint.limits;
            limits.min = leftArmFoldMinAngle;
            limits.max = leftArmFoldMaxAngle;
            leftArmJoint.limits = limits;
                motor = leftArmJoint.motor;
                motor.motorSpeed = leftMotorSpeed;
                leftArmJoint.motor = motor;
                leftArmJoint.useMotor = true;

            // Hand colliders stay off while folded and are switched back on every frame the fold
            // input is not active.
            hand.GetComponent<CircleCollider2D>().enabled = false;
            hand1.GetComponent<CircleCollider2D>().enabled = false;

            Debug.Log("(fold) Folding");
        }
        else
        {
            limits = rightArmJoint.limits;
            limits.min = armMinAngle;
            limits.max = armMaxAngle;
            rightArmJoint.limits = limits;
            JointMotor2D motor = rightArmJoint.motor;
            // folding still set means the arms are returning, so the motors run in reverse until a
            // return angle is passed. The motors switch off on the frame after folding clears.
            if (folding)
            {
                motor.motorSpeed = -rightMotorSpeed;
                rightArmJoint.motor = motor;
                rightArmJoint.useMotor = true;
                if (leftArmJoint.jointAngle < leftReturnAngle)
                {
                    folding = false;
                }
            }
            else
            {
                // Not folding: the motor is off, so the arm swings freely within the normal
                // limits.
                motor.motorSpeed = 0;
                rightArmJoint.motor = motor;
                rightArmJoint.useMotor = false;
            }

            limits = leftArmJoint.limits;
            limits.min = armMinAngle;
            limits.max = armMaxAngle;
            leftArmJoint.limits = limits;
            motor = leftArmJoint.motor;
            if (folding)
            {
                motor.motorSpeed = -leftMotorSpeed;
                leftArmJoint.motor = motor;
                leftArmJoint.useMotor = true;
                Debug.Log("(fold) UnFolding");

                if(rightArmJoint.referenceAngle > rightReturnAngle)
                {
                    folding = false;
                }
            }
            else
            {
                motor.motorSpeed = 0;
                leftArmJoint.motor = motor;
                leftArmJoint.useMotor = false;
            }
            hand.GetComponent<CircleCollider2D>().enabled = true;
            hand1.GetComponent<CircleCollider2D>().enabled = true;
        }
    }

    public void SetPlayerPos(float[] pos, float rot) //For loading position and rotation back into game
    {
        // pos needs at least three entries (x, y, z); only the z rotation is set.
        transform.position = new Vector3(pos[0], pos[1], pos[2]);
        transform.eulerAngles = new Vector3(0, 0, rot);
    }

    void Latch()
    {
        // Both hands must hold and no latch attempt may be pending. latching stays true after a
        // failed attempt until an ungrab clears it.
        if (hand.grabbing && hand1.grabbing && !latching)
        {
            StartCoroutine(TestLatch());

        }
    }

    IEnumerator TestLatch()
    {
        latching = true;
        tryingGrab = false;
        // Both hands must keep holding for 0.5 s before the latch is made.
        yield return new WaitForSeconds(0.5f);
        if (hand.grabbing && hand1.grabbing)
        {
            hand.grabRadius = latchedGrabRadius;
            Rigidbody2D surface = hand.collidingWall;
            // The fixed joint takes over at the same anchor the grabJoint used; the grabJoint is
            // then disabled and cleared.
            hand.grabFixedJoint.connectedBody = surface;
            hand.grabFixedJoint.connectedAnchor = hand.grabJoint.connectedAnchor;

            hand1.grabRadius = latchedGrabRadius;
            surface = hand1.collidingWall;
            hand1.grabFixedJoint.connectedBody = surface;
            hand1.grabFixedJoint.connectedAnchor = hand1.grabJoint.connectedAnchor;

            hand.grabFixedJoint.enabled = true;
            hand1.grabFixedJoint.enabled = true;

            // Freezing all three bodies holds the player still until Ungrab or FullUngrab sets the
            // constraints back to None.
            player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            hand.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            hand1.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            hand.grabJoint.enabled = false;
            hand.grabJoint.connectedBody = null;
            hand.grabJoint.connectedAnchor = new Vector2(0, 0);
            hand1.grabJoint.enabled = false;
            hand1.grabJoint.connectedBody = null;
            hand1.grabJoint.connectedAnchor = new Vector2(0, 0);
            Debug.Log("(grab) Latching");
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
                transform.position = Vector2.MoveTowards(transform.position, new Vector2(transform.position.x + 10, transform.position.x), walkingSpeed * Time.deltaTime);
            }
            else if (Input.GetAxis("Horizontal") < 0)
            {
                transform.position = Vector2.MoveTowards(transform.position, new Vector2(transform.position.x - 10, transform.position.x), walkingSpeed * Time.deltaTime);
            }
        }
    }

    public void Grab(GameObject h, Rigidbody2D wall)
    {
        Collider2D collider = wall.GetComponent<Collider2D>();
        Grabber grabber = h.GetComponentInParent<Grabber>();
        // Attaches only a hand that is not already grabbing and whose position lies outside the
        // wall collider.
        if (!grabber.grabbing && !collider.OverlapPoint(h.transform.position))
        {
            grabber.grabJoint.connectedBody = wall;
            Debug.Log("Ver very special spot on wall is " + wall.transform.InverseTransformPoint(collider.ClosestPoint(grabber.hand.transform.position)));

            // The anchor is the collider point nearest the hand, converted into the wall's local
            // space because connectedAnchor is measured relative to the connected body.
            grabber.grabJoint.connectedAnchor = wall.transform.InverseTransformPoint(collider.ClosestPoint(grabber.hand.transform.position));
            grabber.grabJoint.enabled = true;

            // Only one GrabTimer runs at a time, so later grabs during it share the running
            // countdown.
            if (!grabTimerActive)
            {
                StartCoroutine(GrabTimer());
            }
            grabHand = h.GetComponentInParent<Grabber>();
            // The Launcher's grabbing flag becomes true when either hand attaches.
            grabbing = true;
            grabHand.grabbing = true;
            Debug.Log("(grab) " + h.name + " is grabbing");
            
        }
        else
        {
            Debug.Log(grabber.name + ".grabbing = " + grabber.grabbing + ". Hand is in wall: " + collider.bounds.Contains(h.transform.position));
        }
    }

    void FullUngrab()
    {

        player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        hand.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        hand1.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;

        // Releases every Grabber in the scene, not only the two hands, and restores each grab
        // radius.
        Grabber[] jumpHands = FindObjectsOfType<Grabber>();

        foreach(Grabber h in jumpHands)
        {
            h.grabJoint.enabled = false;
            h.grabJoint.connectedBody = null;
            h.grabJoint.connectedAnchor = new Vector2(0, 0);
            h.grabFixedJoint.enabled = false;
            h.grabFixedJoint.connectedBody = null;
            h.grabFixedJoint.connectedAnchor = new Vector2(0, 0);
            h.grabbing = false;
            h.grabRadius = h.originalGrabRadius;
        }
        // Clearing latching lets Latch attempt a new latch later.
        grabbing = false;
        latching = false;
        Debug.Log("Ungrabbing " + gameObject.name + "");
    }

    /// <summary>
    /// Frees a single hand, but clears the player-wide grabbing and latching flags and unfreezes
    /// all three bodies even if the other hand still holds.
    /// </summary>
    public void Ungrab(Grabber h)
    {
        player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        hand.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        hand1.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;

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

    IEnumerator TestGrab(GameObject h, Rigidbody2D wall)
    {
        yield return new WaitForEndOfFrame();
    }

    IEnumerator GrabTimer()
    {
        grabTimerActive = true;
        // This object's SpriteRenderer, used for the flashes; the local name hides the player
        // field here.
        SpriteRenderer player = GetComponent<SpriteRenderer>();

        // After a 1 s wait, each block flashes the sprite gray while the grab is unlatched, with
        // gaps that shrink. If nothing latches, the whole sequence lasts 4 s before FullUngrab.
        yield return new WaitForSeconds(1);

        if (!latching || !grabbing || !hand.grabbing && !hand1.grabbing || !hand.grabbing && !hand1.grabbing)
        {
            player.color = Color.gray;
            yield return new WaitForSeconds(0.25f);
            player.color = Color.white;

            yield return new WaitForSeconds(0.5f);
        }

        if (!latching || !grabbing || !hand.grabbing && !hand1.grabbing)
        {
            player.color = Color.gray;
            yield return new WaitForSeconds(0.125f);
            player.color = Color.white;

            yield return new WaitForSeconds(0.5f);
        }
        
        if (!latching || !grabbing || !hand.grabbing && !hand1.grabbing)
        {
            player.color = Color.gray;
            yield return new WaitForSeconds(0.125f);
            player.color = Color.white;

            yield return new WaitForSeconds(0.25f);
        }

        if (!latching || !grabbing || !hand.grabbing && !hand1.grabbing)
        {
            player.color = Color.gray;
            yield return new WaitForSeconds(0.0625f);
            player.color = Color.white;
            
            yield return new WaitForSeconds(0.25f);
        }

        if (!latching || !grabbing || !hand.grabbing && !hand1.grabbing)
        {
            player.color = Color.gray;
            yield return new WaitForSeconds(0.0625f);
            player.color = Color.white;

            yield return new WaitForSeconds(0.25f);
        }

        if (!latching || !grabbing || !hand.grabbing && !hand1.grabbing)
        {
            player.color = Color.gray;
            yield return new WaitForSeconds(0.0625f);
            player.color = Color.white;

            yield return new WaitForSeconds(0.25f);
        }

        if (!latching || !grabbing || !hand.grabbing && !hand1.grabbing)
        {
            yield return new WaitForSeconds(0.25f);
            player.color = Color.gray;
            yield return new WaitForSeconds(0.0625f);
            player.color = Color.white;
        }


        // Final check: a latch formed during the flashes keeps the hands holding; otherwise every
        // hand is released.
        if (!latching || !grabbing || !hand.grabbing && !hand1.grabbing)
        {
            Debug.Log("Grab Timer ended and still not latching");
            FullUngrab();
        }

        // Lets the next Grab start a fresh timer.
        grabTimerActive = false;

    }

    void Rotate()
    {
        // Torque is applied only in flight, and Horizontal > 0 adds negative (clockwise) torque.
        // Torque is added only while angular velocity is under 360 degrees per second in that
        // direction, which caps the spin speed.
        if (launching && !grabbing)
        {
            if (Input.GetAxis("Horizontal") > 0)
            {
                if (GetComponent<Rigidbody2D>().angularVelocity > -360)
                {
                    GetComponent<Rigidbody2D>().AddTorque(-torqueMultipler * Time.deltaTime);
                }
            }
            else if (Input.GetAxis("Horizontal") < 0)
            {
                if (GetComponent<Rigidbody2D>().angularVelocity < 360)
                {
                    GetComponent<Rigidbody2D>().AddTorque(torqueMultipler * Time.deltaTime);
                }
            }
        }
        else if (launching && grabbing)
        {
            // While grabbing, rotation is allowed only if at least one hand is not touching a
            // wall.
            if (!hand.collidingWithWall || !hand1.collidingWithWall)
            {
                if (Input.GetAxis("Horizontal") > 0)
                {
                    if (GetComponent<Rigidbody2D>().angularVelocity > -360)
                    {
                        GetComponent<Rigidbody2D>().AddTorque(-torqueMultipler * Time.deltaTime);
                    }
                }
                else if (Input.GetAxis("Horizontal") < 0)
                {
                    if (GetComponent<Rigidbody2D>().angularVelocity < 360)
                    {
                        GetComponent<Rigidbody2D>().AddTorque(torqueMultipler * Time.deltaTime);
                    }
                }
            }
        }
    }

    void TrySecondaryGrab()
    {
        // The nested checks amount to both hands touching walls with exactly one grabbing. If both
        // walls are on layer 10, Grab is retried for both hands and skips the one already holding.
        if (hand.collidingWithWall && hand1.collidingWithWall)
        {
            if (!hand.grabbing || !hand1.grabbing)
            {
                if (hand.grabbing || hand1.grabbing)
                {
                    if (hand.collidingWall.gameObject.layer == 10 && hand1.collidingWall.gameObject.layer == 10)
                    {
                        Debug.Log("(grab) Trying secondary grab");
                        Grab(realHand, hand.collidingWall.GetComponent<Rigidbody2D>());
                        Grab(realHand1, hand1.collidingWall.GetComponent<Rigidbody2D>());
                    }
                }
            }
        }

        // With exactly one hand holding and at least one not touching a wall, both arm motors run
        // at a tenth of fold speed to swing the free hand.
        if (!hand.collidingWithWall || !hand1.collidingWithWall)
        {
            if (!hand.grabbing || !hand1.grabbing)
            {
                if (hand.grabbing || hand1.grabbing)
                {

                    JointMotor2D motor = rightArmJoint.motor;
                    motor.motorSpeed = rightMotorSpeed / 10;
                    rightArmJoint.motor = motor;
                    rightArmJoint.useMotor = true;

                    motor = leftArmJoint.motor;
                    motor.motorSpeed = leftMotorSpeed / 10;
                    leftArmJoint.motor = motor;
                    leftArmJoint.useMotor = true;
                }
            }
        }
    }


    void CheckStopped()
    {
        if (launching)
        {
            // Exact zero velocity with both hands touching walls counts as resting, and the player
            // is marked walking.
            if (GetComponent<Rigidbody2D>().velocity == new Vector2(0, 0) && hand.collidingWithWall && hand1.collidingWithWall)
            {
                Debug.Log("Player is at rest");
                launching = false;
                walking = true;
                StartLaunch();
            }
            else if (hand.grabbing && hand1.grabbing)
            {
                walking = false;
                launching = false;
                StartLaunch();
            }
        }
    }

    void StartLaunch()
    {
        // Called after CheckStopped clears launching, so only aiming can block it. It saves the
        // current transform through gameStatus.SetPlayerPos.
        if (!hitSlider.aiming && !launching)
        {
            Debug.Log("(launch) Starting launch");
            gameStatus.SetPlayerPos(transform);
            Debug.LogWarning("This funtion is no longer being used!");
        }
    }

    public void Launch(float power, float direction)
    {
        // Landing lower than the previous launch height by more than this margin counts as a fall.
        float fallTolerance = 0.5f;

        gameStatus.AddJump();
        Debug.Log("(launch) Launching with a power value of " + power + ", and a direction of " + direction);


        endHeight = transform.position.y;
        // Example: last launch from y 5 and now at y 4.2; since 4.2 < 4.5, a fall is recorded.
        if(endHeight < (startHeight - fallTolerance))
        {
            gameStatus.AddFall();
            Debug.Log("(stats) Last jump was a fall");
        }


        // Velocity magnitude is power * powerMultiplier, aimed at direction degrees from +x. For
        // example, power 1, multiplier 10 and direction 90 give (0, 10).
        player.GetComponent<Rigidbody2D>().velocity = (power * powerMultiplier) * new Vector2(Mathf.Cos(direction * Mathf.Deg2Rad), Mathf.Sin(direction * Mathf.Deg2Rad));
        launching = true;
        hitSlider.gameObject.SetActive(false);
        // FullUngrab releases every hand and clears grabbing and latching, so the next landing can
        // grab and latch anew.
        FullUngrab();
        
        // Recorded after launching, for the next call's fall test.
        startHeight = transform.position.y;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
    }

    void breakGrab()
    {
        // Skipped while aiming. A hand farther than 2 units from the body is released on its own
        // through Ungrab.
        float maxDistance = 2;
        if (grabbing && !hitSlider.aiming)
        {           
            if (Vector2.Distance(transform.position, realHand.transform.position) > maxDistance)
            {
                Ungrab(hand);
                Debug.Log("hand is to far and will break. Distance = " + Vector2.Distance(transform.position, realHand.transform.position));
            }

            if (Vector2.Distance(transform.position, realHand1.transform.position) > maxDistance)
            {
                Ungrab(hand1);
                Debug.Log("hand1 is to far and will break. Distance = " + Vector2.Distance(transform.position, realHand1.transform.position));
            }
        }
    }
}

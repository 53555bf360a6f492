/*
 * Swings this object about hinge's position toward openAngle or closedAngle, chosen each frame by
 * the public open flag. OpenDoor and CloseDoor set that flag. Update turns the object by openSpeed
 * or closeSpeed degrees per second until its z angle lies within one degree of the target, then
 * snaps it exactly onto the target.
 */
using UnityEngine;

public class SwingingDoor : MonoBehaviour
{
    [SerializeField] Transform hinge;
    [SerializeField] float openSpeed;
    [SerializeField] float closeSpeed;
    [SerializeField] float openAngle;
    [SerializeField] float closedAngle;

    public bool open;

    Rigidbody2D rigidBod;
    
    // Start is called before the first frame update
    void Start()
    {
        rigidBod = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (open)
        {
            // Example: with openAngle 90, a z of 89.5 is inside the band and snaps to 90, while 87
            // keeps rotating; Unity reports z within 0 to 360.
            if (!(transform.eulerAngles.z < openAngle + 1) || !(transform.eulerAngles.z > openAngle - 1))
            {
                Debug.Log(name + " is opening and has an angle of " + transform.eulerAngles.z);
                transform.RotateAround(hinge.position, Vector3.forward, openSpeed * Time.deltaTime);
            }
            else
            {
                transform.eulerAngles = new Vector3(0, 0f, openAngle);
            }
        }

        if (!open)
        {
            if (!(transform.eulerAngles.z < closedAngle + 1) || !(transform.eulerAngles.z > closedAngle - 1))
            {
                // The sign of closeSpeed sets which way the door turns back.
                transform.RotateAround(hinge.position, Vector3.forward, closeSpeed * Time.deltaTime);
            }
            else
            {
                transform.eulerAngles = new Vector3(0, 0f, closedAngle);
            }
        }           
        
    }

    public void OpenDoor()
    {
        if (!open)
        {
            open = true;
            Debug.Log("Opening " + name);
        }
      
    }

    public void CloseDoor()
    {
        open = false;
        Debug.Log("Close " + name);
    }
}

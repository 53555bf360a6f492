/*
 * An on-screen input display toggled with F3. While it is on, six images turn onColor while their
 * input is held and offColor otherwise. They cover Fire1, Grab, Ungrab and Fold, plus the two
 * directions of Horizontal. Turning it off disables the images but leaves their last colours.
 */
using UnityEngine;
using TMPro;

public class ControlDebug : MonoBehaviour
{
    /// <summary>
    /// Both default colours are white; only alpha differs, 0.75 against 0.25.
    /// </summary>
    [SerializeField] private Color onColor = new Color(1, 1, 1, 0.75f);
    [SerializeField] private Color offColor = new Color(1, 1, 1, 0.25f);
    [SerializeField] private UnityEngine.UI.Image z;
    [SerializeField] private UnityEngine.UI.Image x;
    [SerializeField] private UnityEngine.UI.Image c;
    [SerializeField] private UnityEngine.UI.Image space;
    [SerializeField] private UnityEngine.UI.Image left;
    [SerializeField] private UnityEngine.UI.Image right;
    /// <summary>
    /// Starts false, so the first F3 press enables the images. Their enabled state before that
    /// comes from the scene.
    /// </summary>
    private bool debug = false;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void Update()
    {
        // GetKeyDown is true only on the frame the key goes down, so holding F3 toggles once.
        if(Input.GetKeyDown(KeyCode.F3))
        {
            if(!debug)
            {
                debug = true;
                z.enabled = true;
                x.enabled = true;
                c.enabled = true;
                space.enabled = true;
                left.enabled = true;
                right.enabled = true;
            } else
            {
                debug = false;
                z.enabled = false;
                x.enabled = false;
                c.enabled = false;
                space.enabled = false;
                left.enabled = false;
                right.enabled = false;
            }
        }

        // Colours are only refreshed while the display is on.
        if(debug)
        {
            if(Input.GetButton("Fire1"))
            {
                z.color = onColor;
            } else
            {
                z.color = offColor;
            }

            if(Input.GetButton("Grab"))
            {
                x.color = onColor;
            } else
            {
                x.color = offColor;
            }

            if(Input.GetButton("Ungrab"))
            {
                c.color = onColor;
            } else
            {
                c.color = offColor;
            }

            if (Input.GetButton("Fold"))
            {
                space.color = onColor;
            }
            else
            {
                space.color = offColor;
            }

            // GetAxis can return a smoothed value, so an arrow may stay lit briefly after release.
            if (Input.GetAxis("Horizontal") > 0)
            {
                right.color = onColor;
            }
            else
            {
                right.color = offColor;
            }
            // Left and right are tested separately, so at 0 both are off.
            if (Input.GetAxis("Horizontal") < 0)
            {
                left.color = onColor;
            }
            else
            {
                left.color = offColor;
            }
        }
    }
}

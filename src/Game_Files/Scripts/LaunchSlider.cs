/*
 * Runs an always-on aiming gauge. Each frame, horizontal input rotates this object and the Slider
 * on it ping-pongs between its limits at sliderSpeed per second. Holding Fire1 fully marks the
 * scene's Launcher as launching and resets the gauge's rotation and marker.
 */
using UnityEngine;
using UnityEngine.UI;

public class LaunchSlider : MonoBehaviour
{
    [SerializeField] private GameObject player;
    public float maxHitValue = 0.5f;
    [SerializeField] private GameObject maxSpot;
    [SerializeField] private float rotateSpeed;
    private float sliderSpeed = 1.0f;
    private bool oscillating = true;
    private bool direction = true;
    // Start is called before the first frame update
    void Start()
    {
        transform.rotation = Quaternion.Euler(0, 0, 0);
        oscillating = true;
        // Overrides the serialized maxHitValue with 1, which puts the marker 80 local units up.
        maxHitValue = 1.0f;
        maxSpot.transform.localPosition = new Vector2(0, maxHitValue * 80.0f);
    }

    // Update is called once per frame
    void Update()
    {
        Rotate();
        Oscillate();
        Fire();
    }

    void Rotate()
    {
        transform.Rotate(0, 0, -Input.GetAxis("Horizontal") * rotateSpeed * Time.deltaTime, Space.World);
    }

    void Fire()
    {
        // Acts only while the axis reads exactly 1, and repeats every frame it stays there.
        if (Input.GetAxis("Fire1") == 1)
        {
            FindObjectOfType<Launcher>().launching = true;
            ChangeMaxSpot();
        }

    }

    void ChangeMaxSpot()
    {
        transform.rotation = Quaternion.Euler(0, 0, 0);
        maxHitValue = 1.0f;
        maxSpot.transform.localPosition = new Vector2(0, maxHitValue * 80.0f);
    }

    void Oscillate()
    {
        Slider hitSlider = GetComponent<Slider>();
        if (oscillating)
        {
            if (direction)
            {
                if (hitSlider.value < hitSlider.maxValue)
                {
                    hitSlider.value += sliderSpeed * Time.deltaTime;
                }
                else
                {
                    // After this flip, the next if runs in the same frame, so the value starts
                    // falling with no pause at the top; the flip at the bottom waits a frame.
                    direction = false;
                }
            }
            if (!direction)
            {
                if (hitSlider.value > hitSlider.minValue)
                {
                    hitSlider.value -= sliderSpeed * Time.deltaTime;
                }
                else
                {
                    direction = true;
                }
            }
        }
    }
}

/*
 * Drives an aim-and-power input: while aiming, horizontal input rotates this object, and a Fire1
 * press starts a coroutine that sweeps a scene Slider up to its maximum and back down. The aiming
 * and startingLaunch flags gate the cycle. Jump clears both flags and zeroes the slider.
 * StartAiming reopens aiming only when the Launcher on the player is not launching.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HitSlider : MonoBehaviour
{
    [SerializeField] private GameObject player;
    private Launcher playerLauncher;
    [SerializeField] private GameObject maxSpot;
    [SerializeField] private float rotateSpeed;
    [SerializeField] private Vector2 aimConstraints;
    private Slider hitSlider;

    public float maxHitValue = 1.0f;
    private float sliderSpeed = 2.0f;
    private bool direction = true;

    public bool aiming = true;
    public bool startingLaunch;

    // Start is called before the first frame update
    void Start()
    {
        playerLauncher = player.GetComponent<Launcher>();
        // Takes the first Slider found in the scene, not one on this object.
        hitSlider = FindObjectOfType<Slider>();
        hitSlider.value = 0.0f;
        transform.rotation = Quaternion.Euler(0, 0, 0);
        // Places the marker 80 local units above the pivot per unit of maxHitValue, so the default
        // 1.0 puts it at y = 80.
        maxSpot.transform.localPosition = new Vector2(0, maxHitValue * 80.0f);
    }

    // Update is called once per frame
    void Update()
    {
        Rotate();
        Fire();
    }

    void Rotate()
    {
        if (aiming)
        {
            transform.Rotate(0, 0, -Input.GetAxis("Horizontal") * rotateSpeed * Time.deltaTime, Space.World);
        }
    }

    void Fire()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            if (aiming)
            {
                StartCoroutine(Hit());
                aiming = false;
                startingLaunch = true;
            }
            else
            {
                // A second Fire1 press after the sweep has begun ends the attempt early through
                // Jump.
                Jump();
            }
        }
    }

    IEnumerator Hit()
    {
        Debug.Log("Starting Hit");

        while (hitSlider.value < hitSlider.maxValue)
        {
            hitSlider.value += sliderSpeed * Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        while(hitSlider.value > hitSlider.minValue)
        {
            hitSlider.value -= sliderSpeed * Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        // If no launch began during the full up-and-down sweep, Jump resets the flags and the
        // slider.
        if (!playerLauncher.launching)
        {
            Jump();
        }
        
    }

    public void StartAiming()
    {
        // startingLaunch stays true from the Fire1 press until Jump runs, which keeps repeated
        // calls from reopening aiming mid-sweep.
        if(!aiming && !startingLaunch && !playerLauncher.launching)
        {
            Debug.Log("Starting aiming");
            aiming = true;
        }
    }

    public void Jump()
    {
        startingLaunch = false;
        aiming = false;
        hitSlider.value = 0;
    }

    void ChangeMaxSpot()
    {
        transform.rotation = Quaternion.Euler(0, 0, 0);
        maxHitValue = 1.0f;
        maxSpot.transform.localPosition = new Vector2(0, maxHitValue * 80.0f);
    }
}

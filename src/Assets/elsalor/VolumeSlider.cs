/*
 * Loads the saved "volume" preference into the slider and iVWH.volumeMultiplayer at start;
 * SetVolume pushes later slider values to both places.
 */
using UnityEngine;
using UnityEngine.UI;

public class VolumeSlider : MonoBehaviour
{
    [SerializeField] IncreaseVolumeWithHeight iVWH;

    private Slider volumeSlider;


    void Start()
    {

        volumeSlider = GetComponent<Slider>();
        // A missing key yields 0.
        volumeSlider.value = PlayerPrefs.GetFloat("volume");
        iVWH.volumeMultiplayer = volumeSlider.value;



    }

    public void SetVolume()
    {

        iVWH.volumeMultiplayer = volumeSlider.value;
        
        PlayerPrefs.SetFloat("volume", volumeSlider.value);


    }



}

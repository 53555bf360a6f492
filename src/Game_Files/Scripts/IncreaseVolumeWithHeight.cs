using UnityEngine;

public class IncreaseVolumeWithHeight : MonoBehaviour
{
    [SerializeField] Launcher player;
    [SerializeField] AudioSource audioSource;
    [SerializeField] float minHeight;
    [SerializeField] float maxHeight;
    public float volumeMultiplayer;

    // Start is called before the first frame update
    void Start()
    {
        // Writes a default of 0.75 on first run so the read below always finds a stored value.
        if (!PlayerPrefs.HasKey("volume"))
        {
            PlayerPrefs.SetFloat("volume", 0.75f);
        }

        volumeMultiplayer = PlayerPrefs.GetFloat("volume");
    }

    // Update is called once per frame
    void Update()
    {
        // For example, minHeight 0, maxHeight 100, y 50 and multiplier 0.75 give 0.375.
        audioSource.volume = ((player.transform.position.y - minHeight) / maxHeight) * volumeMultiplayer;
    }
}

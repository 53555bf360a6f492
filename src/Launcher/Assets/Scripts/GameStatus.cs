/*
 * Holds the game's running state: jump and fall counts, seconds played, the player's position and
 * rotation, and the cInts flags. Start keeps a single instance across scene loads. It loads saved
 * values, moves the Launcher to the saved position, tells every Carrier in the scene to update
 * itself, then starts a one-second timer. Jumps, falls and quitting each save straight away
 * through SaveSystem.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameStatus : MonoBehaviour
{
    [SerializeField] private Launcher launcher;
    public int jumps;
    public int falls;
    public float timePlayed = 0;
    public float[] playerPosition = new float[3];
    public float playerRotation;
    public bool[] cInts = new bool[6];

    // Start is called before the first frame update
    void Start()
    {
        // Destroy takes effect only at the end of the frame, so a duplicate still runs Load and
        // starts its timer on this frame.
        SetUpSingleton();
        Load();
        StartCoroutine(AddTime());
    }

    public void SetPlayerPos(Transform playerTransform)
    {
        playerPosition[0] = playerTransform.position.x;
        playerPosition[1] = playerTransform.position.y;
        playerPosition[2] = playerTransform.position.z;

        playerRotation = playerTransform.eulerAngles.z;
    }

    private void OnApplicationQuit()
    {
        Save();
    }

    public void AddJump()
    {
        jumps += 1;
        Save();
    }

    public void AddFall()
    {
        falls += 1;
        Save();
    }

    public IEnumerator AddTime()
    {
        // Realtime waiting ignores Time.timeScale. Each pass adds one second and then starts the
        // next pass.
        yield return new WaitForSecondsRealtime(1);
        timePlayed += 1;
        StartCoroutine(AddTime());
    }

    public void cInted(int c)
    {
        // c must be 0 to 5 with the default six-entry array.
        cInts[c] = true;
    }

    public bool GetCInted(int c)
    {
        Debug.Log("cInted = " + cInts[c]);
        return cInts[c];
    }

    public void Save()
    {
        SaveSystem.SaveData(this);
        // PlayerPrefs.Save writes any pending PlayerPrefs changes to disk.
        PlayerPrefs.Save();
    }

    public void Load()
    {
        GameData gameData = SaveSystem.LoadData(this);

        jumps = gameData.jumps;
        falls = gameData.falls;
        timePlayed = gameData.timePlayed;
        Debug.Log("Time played = " + timePlayed);
        for(int i = 0; i < 3; i++)
        {
            playerPosition[i] = gameData.playerPosition[i];
        }
        playerRotation = gameData.playerRotation;

        launcher.SetPlayerPos(playerPosition, playerRotation);

        // cInts must be set before the carriers are updated, because SetInted reads the flags.
        cInts = gameData.cInts;
        Carrier[] carriers = FindObjectsOfType<Carrier>();
        Debug.Log("Carriers detected: " + carriers.Length);
        foreach (Carrier carrier in carriers)
        {
            carrier.SetInted();
        }
    }

    private void SetUpSingleton()
    {
        // Counts the loaded objects of this exact type. The first one found keeps itself, and
        // later ones destroy themselves.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}

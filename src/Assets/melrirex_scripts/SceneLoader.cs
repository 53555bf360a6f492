/*
 * Each public method loads one scene by name, for buttons or other scripts to call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public void TerminateDemo()
    {
        SceneManager.LoadScene("Carrier");
    }

    public void LoadGame()
    {
        SceneManager.LoadScene("Game");
    }

    public void LoadSelect()
    {
        SceneManager.LoadScene("Game Select");
    }
}

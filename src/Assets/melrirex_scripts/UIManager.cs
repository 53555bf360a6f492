/*
 * Toggles the Menu object with the Cancel button. Each time the menu opens, the jump and fall
 * counts from the scene's GameStatus are written into the two text fields first. Closing the menu
 * leaves the text unchanged.
 */
using UnityEngine;
using TMPro;

public class UIManager : MonoBehaviour
{
    private GameStatus gameStatus;

    [SerializeField] GameObject Menu;

    [SerializeField] TextMeshProUGUI jumpsText;
    [SerializeField] TextMeshProUGUI fallsText;
    // Start is called before the first frame update
    void Start()
    {
        // Looked up once at start, so a GameStatus must already be in the scene.
        gameStatus = FindObjectOfType<GameStatus>();
    }

    // Update is called once per frame
    void Update()
    {         
        if (Input.GetButtonDown("Cancel"))
        {
            Debug.Log("Escape key pressed");
            ToggleUI(Menu);   
        }        
    }

    private void ToggleUI(GameObject ui)
    {
        if(ui.gameObject.activeSelf)
        {
            ui.gameObject.SetActive(false);
        } else
        {
            UpdateStatsText();
            ui.gameObject.SetActive(true);
        }
    }

    private void UpdateStatsText()
    {
        jumpsText.text = gameStatus.jumps.ToString() + " Jumps";
        fallsText.text = gameStatus.falls.ToString() + " Falls";
    }
}

/*
 * Keyboard navigation for a menu. Vertical input moves selectedButton through the buttons array.
 * The selector image sits leftAmount to the left of the chosen button. Fire1 invokes that button's
 * onClick. The selection starts at the last button.
 */
using UnityEngine;

public class ButtonSelector : MonoBehaviour
{
    [SerializeField] private UnityEngine.UI.Button[] buttons;
    [SerializeField] private UnityEngine.UI.Image selectImage;
    [SerializeField] private float leftAmount = 100;
    public int selectedButton;
    private int numOfButtons;

    // Start is called before the first frame update
    void Start()
    {
        numOfButtons = buttons.Length;
        // Selection starts at the highest index.
        selectedButton = numOfButtons - 1;
    }

    // Update is called once per frame
    void Update()
    {
        ChangeButton();
        ActivateButton();
        Select();
        // Runs after Select, then moves the selection one step toward index 0, or up from 0. Over
        // later frames it keeps stepping until it reaches an interactable button. For example,
        // with three buttons and index 2 disabled, it moves to 1.
        if (!buttons[selectedButton].interactable)
        {
            UnityEngine.Debug.Log("Selected button not interatable");
            selectedButton += selectedButton > 0 ? -1 : 1;
        }
    }

    private void Select()
    {
        if(Input.GetButtonDown("Fire1"))
        {
            buttons[selectedButton].onClick.Invoke();
        }
    }

    private void ActivateButton()
    {
        selectImage.transform.position = new Vector2(buttons[selectedButton].transform.position.x - leftAmount, buttons[selectedButton].transform.position.y);
    }

    private void ChangeButton()
    {
        if(Input.GetButtonDown("Vertical"))
        {
            // Positive Vertical raises the index, capped at numOfButtons - 1; negative lowers it,
            // floored at 0.
            if(Input.GetAxis("Vertical") > 0 && selectedButton < numOfButtons - 1)
            {
                selectedButton += 1;
            }
            if (Input.GetAxis("Vertical") < 0 && selectedButton > 0)
            {
                selectedButton -= 1;
            }
        }
    }
}

using UnityEngine;

public class GoToMouseOnDrag : MonoBehaviour
{
    [SerializeField] GameObject dragPoint;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnMouseDrag()
    {
        Vector3 mousePoint = Input.mousePosition;
        // The screen point's z must be its distance from the camera, so the object keeps its depth
        // after conversion.
        mousePoint.z = transform.position.z - Camera.main.transform.position.z;
        transform.position = Camera.main.ScreenToWorldPoint(mousePoint);
    }

}

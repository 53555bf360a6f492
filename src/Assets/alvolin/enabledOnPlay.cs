/*
 * Turns on the assigned sprite renderer when the scene starts.
 */
using UnityEngine;

public class enabledOnPlay : MonoBehaviour
{
    [SerializeField] SpriteRenderer enableObject;
    void Start()
    {
        enableObject.enabled = true;
    }
}

using UnityEngine;

public class FakeBlock : MonoBehaviour
{
    private SpriteRenderer renderer;
    private Launcher launcher;
    private float distance;

    // Start is called before the first frame update
    void Start()
    {
        renderer = GetComponent<SpriteRenderer>();
        launcher = FindObjectOfType<Launcher>();
        distance = renderer.size.x;
    }

    // Update is called once per frame
    void Update()
    {
        float pDistance = Vector2.Distance(transform.position, launcher.transform.position);

        // Alpha rises with distance from the launcher: 0 or less within 1 unit, and 1 at 1 +
        // width. For example, width 2 at 2 units gives 0.5.
        renderer.color = new Color(1,1,1, (pDistance - 1) / distance);
    }
}

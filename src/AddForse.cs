using UnityEngine;

public class AddForse : MonoBehaviour
{
    Transform tr;
    public float speed=0.5f;
    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1;
        tr = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        // Moves speed units each frame, so distance depends on frame rate; z becomes 0.
        tr.position = new Vector2(tr.position.x + speed, tr.position.y);
    }
}

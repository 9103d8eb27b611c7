/*
 * Moves this object left by a fixed step every frame. Once it is past x = -300, it sends the
 * object back to 600 right of its starting x at a randomly shifted height.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
    private Vector2 StartPosition;
    private float speed = 0.4f;
    private float RandomNumber;
    private float RandomY;

    // Start is called before the first frame update
    void Start()
    {
        StartPosition = this.gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        RandomNumber = UnityEngine.Random.RandomRange(0, 100);
        this.gameObject.transform.position = new Vector2(this.gameObject.transform.position.x - speed, this.gameObject.transform.position.y);
        // A roll of 0 to 99 must beat 97, so wrapping has about a 2% chance each frame. The height
        // offset adds to the current y, so shifts build up over wraps.
        if (this.gameObject.transform.position.x < -300 && RandomNumber > 97)
        {
            RandomY = UnityEngine.Random.RandomRange(-50, 50);
            this.gameObject.transform.position = new Vector2(StartPosition.x + 600, this.gameObject.transform.position.y + RandomY);
        }
    }
}

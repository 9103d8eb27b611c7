/*
 * Moves the object back and forth along its local x axis at speed units per second. It patrols
 * between its starting x and amountToMove units to the left of it.
 */
using UnityEngine;

public class ObjectMove : MonoBehaviour {

    public float amountToMove;
    public float speed;

    private float startPosX;
    private float startPosY;

    // 0 = facing right
    // 1 = facing left
    private int facing;

	// Use this for initialization
	void Start ()
    {
        startPosX = gameObject.transform.position.x;
        // Starts moving right, so the first leg goes just past the start before turning back.
        facing = 0;
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Turn checks run before moving, so a reversal takes effect in the same frame. The object
        // can overshoot either bound by at most one frame's step.
        if(facing == 1)
        {
            if(gameObject.transform.position.x < startPosX - amountToMove)
            {
                facing = 0;
            }
        }

        if (facing == 0)
        {
            if (gameObject.transform.position.x > startPosX)
            {
                facing = 1;
            }
        }

        if (facing == 0)
        {
            transform.Translate(Vector2.right * speed * Time.deltaTime);
        }

        else if (facing == 1)
        {
            transform.Translate(-Vector2.right * speed * Time.deltaTime);
        }
	}
}

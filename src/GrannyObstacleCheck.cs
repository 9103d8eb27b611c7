/*
 * Turns the character around when its obstacle trigger meets something ahead of it. Enemy,
 * enemy-item and key layers are skipped, as are items whose GrannyCanFlipOnCollision is false. The
 * IsColliding flag blocks more flips until something leaves the trigger, and no flip happens while
 * a jump is pending.
 */
using UnityEngine;

public class GrannyObstacleCheck : MonoBehaviour
{
    private Granny granny;
    private bool IsColliding = false;

    // Start is called before the first frame update
    void Start()
    {
        granny = FindObjectOfType<Granny>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!IsColliding && !granny.jump && collision.gameObject.layer != LayerMask.NameToLayer("EnemyAI") && collision.gameObject.layer != LayerMask.NameToLayer("EnemyItem") && collision.gameObject.layer != LayerMask.NameToLayer("ItemKeys"))
        {
            // A positive local x means the other object's origin lies in front, so objects behind
            // do not cause a flip.
            if (transform.InverseTransformPoint(collision.transform.position).x > 0)
            {
                //if colliding item:

                if (collision.tag == "Item")
                {
                    //should granny jump/flip or not depending on the item
                     if(collision.gameObject.GetComponent<IInventoryItem>().GrannyCanFlipOnCollision) {
                        StartFlipping();
                     }
                }
                else
                {
                    StartFlipping();
                }                
            }
        }
    }

    private void StartFlipping()
    {
        IsColliding = true;
        granny.Flip();
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Any exit clears the flag, even from an object that never caused a flip.
        if (IsColliding)
        {
            IsColliding = false;
        }
    }
}

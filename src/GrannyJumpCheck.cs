using UnityEngine;

public class GrannyJumpCheck : MonoBehaviour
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
        // Enemies, enemy items and keys never cause an automatic jump.
        if (collision.gameObject.layer != LayerMask.NameToLayer("EnemyAI") && collision.gameObject.layer != LayerMask.NameToLayer("EnemyItem") && collision.gameObject.layer != LayerMask.NameToLayer("ItemKeys"))
        {
            IsColliding = true;
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        // Jumps while something stays in the trigger and granny is grounded; what stays sets the
        // flag again, as something else leaving clears it.
        OnTriggerEnter2D(collision);
        if (IsColliding && granny.onGround == true)
        {
            IsColliding = true;
            granny.Jump();
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        IsColliding = false;
    }
}

/*
 * An inventory item that launches the granny through her TrampJump when she hits it. It clears her
 * trampoline-jump flag once she is back on the ground.
 */
using UnityEngine;


public class Trampoline : InventoryItemBase
{
    public override string Name { get { return "Trampoline"; } }

    public float oldJumpForce, oldMoveSpeed;
    
    public float jumpForce = 800;
    public float moveSpeed = 100;

    bool isTrampJump;

    Granny granny;

    
    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            granny = collision.gameObject.GetComponent<Granny>();

            isTrampJump = true;
            granny.TrampJump();
        }
    }

    private void Update()
    {
        if(granny != null)
        {
            if(isTrampJump == true && granny.onGround == true)
            {
                isTrampJump = false;
                granny.isTrampJump = false;
            }
        }

        // This Update replaces the base class's, so the drag update is called here explicitly.
        this.UpdateMethod();
    }
}

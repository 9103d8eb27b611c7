/*
 * An inventory item frozen in place until something touches it. Touching the player adds it to the
 * inventory and unfreezes it, while touching the dog makes the dog use it and destroys it.
 */
using System;
using UnityEngine;

public class EnemyItem : InventoryItemBase
{
    Rigidbody2D rb;
    DogMovement dog;
    public Inventory inventory;
    public override string Name { get { return "EnemyItem"; } }

    void Start()
    {
        rb = this.gameObject.GetComponent<Rigidbody2D>();
        rb.constraints = RigidbodyConstraints2D.FreezeAll;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Dog")
        {
            dog = collision.gameObject.GetComponent<DogMovement>();
            dog.UseItem();
            Destroy(this.gameObject);
        }
        // The contains check keeps repeated player collisions from adding the item twice.
        if (collision.gameObject.layer == LayerMask.NameToLayer("Player") && !inventory.Contains(this.gameObject.GetComponent<IInventoryItem>()))
        {
            inventory.Add(this.gameObject.GetComponent<IInventoryItem>());
            rb.constraints = RigidbodyConstraints2D.None;
        }
    }
}

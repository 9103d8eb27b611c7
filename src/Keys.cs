/*
 * An inventory item frozen in place until the player touches it. That collision adds it to the
 * inventory once and unfreezes its rigidbody.
 */
using UnityEngine;


public class Keys : InventoryItemBase
{
    Rigidbody2D rb;
    public Inventory inventory;

    public override string Name { get { return "Keys"; } }

    void Start()
    {
        rb = this.gameObject.GetComponent<Rigidbody2D>();
        rb.constraints = RigidbodyConstraints2D.FreezeAll;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // The contains check stops repeat touches from adding it twice.
        if (collision.gameObject.layer == LayerMask.NameToLayer("Player") && !inventory.Contains(this.gameObject.GetComponent<IInventoryItem>()))
        {
            inventory.Add(this.gameObject.GetComponent<IInventoryItem>());
            rb.constraints = RigidbodyConstraints2D.None;
        }
    }
}

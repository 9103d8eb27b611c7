using System;
using System.Collections.Generic;
using UnityEngine;

public class Inventory : MonoBehaviour
{
    //Number of items the inventory can hold
    private const int SLOTS = 8;

    //Event subscription method
    public event EventHandler<InventoryEventArgs> ItemAdded;
    public event EventHandler<InventoryEventArgs> ItemRemoved;

    public LayerMask layerMask;

    //Local list of all items in the inventory
    private List<IInventoryItem> mItems = new List<IInventoryItem>();

    //Inventory item game objects in the scene
    public GameObject[] inventoryItems = new GameObject[SLOTS];

    // Start is called before the first frame update
    void Start()
    {
        for(int i = 0; i < inventoryItems.Length; i++)
        {
            GameObject item = inventoryItems[i];
            if (item != null)
            {
                Add(item.GetComponent<IInventoryItem>());
            }
        }
    }

    /**
     * Add item to inventory
     */
    public void Add(IInventoryItem item)
    {
        // A ninth item is ignored with no event and no error.
        if (mItems.Count < SLOTS)
        {
            // The item must be a MonoBehaviour with a Collider2D; the collider stays off while it
            // is carried.
            Collider2D collider = (item as MonoBehaviour).GetComponent<Collider2D>();

            if (collider.enabled)
            {
                collider.enabled = false;
            }

            mItems.Add(item);
            item.OnAdded();

            //If there's someone, who signedup, let them know about the event
            if (ItemAdded != null)
            {
                ItemAdded(this, new InventoryEventArgs(item));
            }
        }
    }

    /**
     * Drop item from inventory and and place it in the world.
     * Check for collisions on drop, if there is a collision, dont drop the item.
     */
    public void DropItem(IInventoryItem item)
    {
        if (mItems.Contains(item))
        {
            
            Collider2D collider = (item as MonoBehaviour).GetComponent<Collider2D>();

           // When the drop spot is blocked, the item stays in the inventory and OnDrop gets false.
           bool hasCollisions = item.HasCollision();

            if (!hasCollisions)
            {
                // The collider comes back on before the item is placed back in the world.
                collider.enabled = true;
                mItems.Remove(item);
                item.OnDrop(true);

                //If there's someone, who signedup, let them know about the event
                if (ItemRemoved != null)
                {
                    ItemRemoved(this, new InventoryEventArgs(item));
                }
            }
            else
            {
                item.OnDrop(false);
            }
        }
    }

    /**
     * Check to see if an item exists inside of the inventory
     */
    public bool Contains(IInventoryItem item)
    {
        return mItems.Contains(item);
    }
}

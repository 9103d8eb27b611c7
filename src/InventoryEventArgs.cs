using UnityEngine;
using System;

/**
 * Event system for sending messages between components
 */

public class InventoryEventArgs : EventArgs
{
    /// <summary>
    /// The item that was added to or removed from the inventory.
    /// </summary>
    public IInventoryItem Item;

    public InventoryEventArgs(IInventoryItem item)
    {
        Item = item;
    }
}

/*
 * Forwards UI drag events on an inventory slot to its item. The first drag event starts the item's
 * own drag, and ending the drag asks the inventory to drop the item.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ItemDragHandler : MonoBehaviour, IDragHandler, IEndDragHandler
{
    public IInventoryItem Item { get; set; }
    public Inventory Inventory { get; set; }

    public void OnDrag(PointerEventData eventData)
    {
        if (Item != null && Item.Dragging == false)
        {
            Item.OnDrag();
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (Item != null)
        {
            this.Inventory.DropItem(Item);
        }
    }
}

/*
 * Keeps the inventory bar in step with the Inventory. ItemAdded fills the first empty slot with
 * the item's sprite and hands the item to that slot's drag handler. ItemRemoved clears the slot
 * whose handler holds the removed item. Each slot under the InventoryPanel child needs its image
 * as child 0 and its drag handler as child 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour
{

    public Inventory Inventory;
    public GameObject HUDPanel;

    // Start is called before the first frame update
    void Start()
    {
        // Inventory raises ItemAdded from its own Start for preset items, so those show only if
        // this subscription happens first.
        Inventory.ItemAdded += UpdateInventoryUI;
        Inventory.ItemRemoved += Inventory_ItemRemoved;
    }

    // Update is called once per frame
    void Update()
    {
        // A time scale of zero counts as paused and hides the HUD.
        if (Time.timeScale > 0)
        {
            HUDPanel.SetActive(true);
        }
        else
        {
            HUDPanel.SetActive(false);
        }
    }

    private void UpdateInventoryUI(object sender, InventoryEventArgs e)
    {
        Transform inventoryPanel = transform.Find("InventoryPanel");

        foreach(Transform slot in inventoryPanel)
        {
            Transform image = slot.GetChild(0);
            GameObject itemImage = image.gameObject;
            Image slotImage = image.GetComponent<Image>();

            ItemDragHandler itemDragHandler = slot.GetChild(1).GetComponent<ItemDragHandler>();

            // An inactive image marks a free slot. The loop stops at the first one, so if every
            // slot is full the item gets no slot.
            if (!itemImage.activeSelf)
            {
                itemImage.SetActive(true);
                slotImage.sprite = e.Item.Image;
                itemDragHandler.Inventory = Inventory;
                itemDragHandler.Item = e.Item;
                Vector3 scale = slotImage.transform.localScale;

                if (e.Item.Flip)
                {                    
                    // Mirrors the icon for items whose Flip is set, keeping the scale's size and
                    // changing only its sign.
                    scale.x = Mathf.Abs(scale.x) * -1 ;
                }
                else
                {
                    scale.x = Mathf.Abs(scale.x);
                }
                slotImage.transform.localScale = scale;
                
                break;
            }
        }
    }


    /**
     * Remove item from inventory/item bar
     */
    void Inventory_ItemRemoved(object sender, InventoryEventArgs e)
    {
        Transform inventoryPanel = transform.Find("InventoryPanel");

        foreach (Transform slot in inventoryPanel)
        {
            Transform image = slot.GetChild(0);
            GameObject itemImage = image.gameObject;
            Image slotImage = image.GetComponent<Image>();

            ItemDragHandler itemDragHandler = slot.GetChild(1).GetComponent<ItemDragHandler>();

            // Matches by the item held in the drag handler, not by slot position, so removal works
            // from any slot.
            if (itemDragHandler.Item != null && itemDragHandler.Item.Equals(e.Item))
            {
                itemImage.SetActive(false);
                slotImage.sprite = null;
                itemDragHandler.Inventory = null;
                itemDragHandler.Item = null;
                break;
            }
        }
    }
}

/*
 * An inventory item that only overrides its display name with "Stairs".
 */
using UnityEngine;


public class Stairs : InventoryItemBase
{
    public override string Name { get { return "Stairs"; } }

}

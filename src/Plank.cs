/*
 * An inventory item that only overrides its display name with "Plank".
 */
using UnityEngine;


public class Plank : InventoryItemBase
{
    public override string Name { get { return "Plank"; } }
}

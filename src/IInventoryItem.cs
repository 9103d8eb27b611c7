using UnityEngine;

/// <summary>
/// Represents an engine item that can be placed in the inventory
/// </summary>
public interface IInventoryItem
{
    /// <summary>
    /// Gets the name of the item
    /// </summary>
	string Name { get; }

    /// <summary>
    /// Gets the item image
    /// </summary>
	Sprite Image { get; }

    /// <summary>
    /// Gets if the item is beging dragged
    /// </summary>
	bool Dragging { get; }

    /// <summary>
    /// Gets if the item should flip when collided
    /// </summary>
    bool Flip { get; }

    /// <summary>
    /// true if Granny can flip on collision
    /// </summary>
    bool GrannyCanFlipOnCollision { get; }
    bool HasCollision();

    /// <summary>
    /// UpdateMethod
    /// </summary>
	void UpdateMethod();

    /// <summary>
    /// Called when the item has been added to the inventory
    /// </summary>
	void OnAdded();

    /// <summary>
    /// Called when the item is beging dragged
    /// </summary>
	void OnDrag();
    
    /// <summary>
    /// Actions taken when dropping the item in the playing area, or removing it
    /// </summary>
    /// <param name="shouldDrop">True when dropping in the area, false when removing</param>
	void OnDrop(bool shouldDrop);
}

/*
 * Holds drag state for UI inventory elements tagged UIDraggable, along with a list for UI raycast
 * results.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InventoryElementDragger : MonoBehaviour
{
    public const string DRAGGABLE_TAG = "UIDraggable";

    bool dragging;
    Vector2 originalPosition;
    Transform objectToDrag;
    Image objectToDragImage;

    List<RaycastResult> hitObjects = new List<RaycastResult>();
}

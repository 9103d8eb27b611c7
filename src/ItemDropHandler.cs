/*
 * Receives UI drop events on this object but does nothing with them.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ItemDropHandler : MonoBehaviour, IDropHandler
{
    public void OnDrop(PointerEventData eventData)
    {

    }
}

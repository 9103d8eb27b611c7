/*
 * Each frame, shows this object's first child while any listed object is active, and hides it
 * otherwise; an empty list keeps it hidden.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivateWhenActive : MonoBehaviour
{
    GameObject BlurArea;
    public List<GameObject> gameObjects = new List<GameObject>();

    void Start()
    {
        BlurArea = this.gameObject.transform.GetChild(0).gameObject;
    }

    void Update()
    {
        BlurArea.SetActive(IsActive());
    }

    bool IsActive()
    {
        bool isActive = false;
        foreach (GameObject go in gameObjects)
        {
            // Only the object's own flag is read, so a listed object under an inactive parent
            // still counts as active.
            if (go.activeSelf)
            {
                isActive = true;
                break;
            }
        }
        return isActive;
    }

}

/*
 * Shows every child of this object while the level is paused, finished, lost or showing its
 * explanation, and hides them otherwise.
 */
using UnityEngine;

public class Blur : MonoBehaviour
{
    /// <summary>
    /// The last visibility applied to the children, so they are only touched when the combined
    /// state changes.
    /// </summary>
    bool IsActive = false;
    void Update()
    {
        if ((LevelData.levelData.IsPaused || LevelData.levelData.IsFinished || LevelData.levelData.IsGameOver || LevelData.levelData.IsLevelExplanation) != IsActive)
        {
            SetChildrenActive(!IsActive);
        }
    }

    void SetChildrenActive(bool active)
    {
        for (int i = 0; i < this.gameObject.transform.childCount; i++)
        {
            this.gameObject.transform.GetChild(i).gameObject.SetActive(active);
        }
        IsActive = active;
    }
}

using UnityEngine;

/// <summary>
/// Represents the GUI 'GameOver' panel
/// </summary>
public class Panel_GameOver : MonoBehaviour {
    private bool IsActive;

    /// <summary>
    /// Hides/unhides the panel when mode changed 
    /// </summary>
    void Update()
    {
        // Only the children are toggled, so this object stays active and keeps polling. IsActive
        // starts false, so the panel appears on the first frame if the game is already over.
        if (LevelData.levelData.IsGameOver != IsActive)
        {
            SetChildrenActive(!IsActive);
        }
    }

    /// <summary>
    /// Hides/unhides the panel when mode changed 
    /// </summary>
    /// <param name="active">True if visible, false when hidden</param>
    void SetChildrenActive(bool active)
    {
        for (int child = 0; child < transform.childCount; child++)
        {
            transform.GetChild(child).gameObject.SetActive(active);
        }

        IsActive = active;
    }
}

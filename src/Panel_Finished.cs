using UnityEngine;

/// <summary>
/// Represents the GUI 'Finished' panel
/// </summary>
public class Panel_Finished : MonoBehaviour {
    private bool IsActive;

    /// <summary>
    /// Hides/unhides the panel when mode changed 
    /// </summary>
    void Update () {
        // Only the children are toggled, so this object stays active and Update keeps running.
        // IsActive starts false, so the first frame shows the panel if the level is already
        // finished.
        if (LevelData.levelData.IsFinished != IsActive)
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

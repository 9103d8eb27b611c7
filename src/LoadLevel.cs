using UnityEngine;
using UnityEngine.SceneManagement;             

public class LoadLevel : MonoBehaviour
{
    /// <summary>
    /// The time scale is reset because the level may have been left while paused or finished at
    /// time scale 0.
    /// </summary>
    public void LoadScene(string SceneName)
    {
        SceneManager.LoadScene(SceneName);
        Time.timeScale = 1;
    }

    public void NextLevel()
    {
        // Assumes the next level is the next scene in build order. This level's data goes, so the
        // next level's own LevelData takes over.
        Destroy(LevelData.levelData.gameObject);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        Time.timeScale = 1;
    }

    public void ReloadScene()

    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        Time.timeScale = 1;
    }

}

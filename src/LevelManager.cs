/*
 * Exposes the current LevelData instance's state changes as instance methods, so scene components
 * can call them without the static field. Each method only forwards the call.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    //Levels specific methods.
    public void StartGame()
    {
        LevelData.levelData.StartGame();
    }
    public void Finish()
    {
        LevelData.levelData.Finish();
    }
    public void PauseGame()
    {
        LevelData.levelData.PauseGame();
    }
    public void ResumeGame()
    {
        LevelData.levelData.ResumeGame();
    }
    public void RetryLevel()
    {
        LevelData.levelData.RetryLevel();
    }
    public void GameOver()
    {
        LevelData.levelData.GameOver();
    }
}

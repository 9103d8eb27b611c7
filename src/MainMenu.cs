/*
 * Holds references to menu panels and buttons; its per-frame update does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{

    public GameObject Pause, Explanation, BlurArea, LevelComplete, GameOver, PauseButton, RetryButton;

    void Update()
    {

    }
}

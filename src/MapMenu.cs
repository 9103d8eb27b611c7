/*
 * Prepares the map screen on entry: the options, how-to-play and unlock panels start hidden, and
 * the tutorial shows only on the player's first visit. That first-visit flag is cleared straight
 * after, so the tutorial appears once. Two unlock popups depend on totalStars reaching the area-2
 * and area-3 thresholds. Each popup is marked as seen when shown, so it never repeats. Buttons
 * call the quality, menu-toggle and quit handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Represents the map menu
/// </summary>
public class MapMenu : MonoBehaviour
{
    public GameObject TutorialMenu;

    public GameObject OptionsMenu;
    public GameObject H2Play;

    public GameObject Unlocks;
    public GameObject UnlockText;
    public GameObject UnlockImage;
    public GameObject TapScreen1;
    public GameObject TapScreen2;

    public Sprite[] SpriteArray;

	void Start () {
        OptionsMenu.SetActive(false);
        // Must read firstTime before the lines below clear it.
        TutorialMenu.SetActive(GameData.gameData.playerData.firstTime);
        H2Play.SetActive(false);

        Unlocks.SetActive(false);
        
        if(GameData.gameData.playerData.firstTime)
        {
            GameData.gameData.playerData.firstTime = false;
        }

        if (GameData.gameData.playerData.firstUnlocked == false)
        {
            // If both thresholds are reached in the same visit, both tap screens turn on and the
            // second block overwrites this image and text.
            if (GameData.gameData.playerData.totalStars >= GameData.gameData.amountOfMarblesToUnlockArea2)
            {
                Unlocks.SetActive(true);
                TapScreen1.SetActive(true);
                // SpriteArray needs at least two entries: index 0 for this unlock and index 1 for
                // the next.
                UnlockImage.GetComponent<Image>().sprite = SpriteArray[0];
                UnlockText.GetComponent<Text>().text = "Trampoline Unlocked!\n Tap To continue!";
                GameData.gameData.playerData.firstUnlocked = true;
            }
        }

        if (GameData.gameData.playerData.secondUnlocked == false)
        {
            if (GameData.gameData.playerData.totalStars >= GameData.gameData.amountOfMarblesToUnlockArea3)
            {
                Unlocks.SetActive(true);
                TapScreen2.SetActive(true);
                UnlockImage.GetComponent<Image>().sprite = SpriteArray[1];
                UnlockText.GetComponent<Text>().text = "Pickups Unlocked!\n Tap To continue!";
                GameData.gameData.playerData.secondUnlocked = true;
            }
        }
    }

    public void LowQuality()
    {
        // Indexes into the project's quality level list; 1, 3 and 5 are used for low, medium and
        // high.
        QualitySettings.SetQualityLevel(1);
    }

    public void MediumQuality()
    {
        QualitySettings.SetQualityLevel(3);
    }

    public void HighQuality()
    {
        QualitySettings.SetQualityLevel(5);
    }

    /// <summary>
    /// Called when clicking the menu button -> hides the tutorial and toggles the options menu
    /// </summary>
    public void Menu()
    {
        // Either way the tutorial is hidden, and only the options panel flips.
        if (OptionsMenu.active == true)
        {
            TutorialMenu.SetActive(false);
            OptionsMenu.SetActive(false);
            Debug.Log("false");
        }
        else
        {
            TutorialMenu.SetActive(false);
            OptionsMenu.SetActive(true);
            Debug.Log("true");
        }
    }

    /// <summary>
    /// Called when pushed quit button -> quits the game
    /// </summary>
    public void QuitGame()
    {
        Debug.Log("Quit");
        Application.Quit();
    }
}

/*
 * Shows collected marbles against the maximum for the areas unlocked so far, refreshed every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TotalMarblesTekst : MonoBehaviour {
    private Text TextComponent;
    private int maxMarbles;

    void Start()
    {
        // Recounts totalStars before the first Update reads it.
        GameData.gameData.CountTotalMarbles();
        TextComponent = gameObject.GetComponent<Text>();
    }

    void Update()
    {
        // Each unlocked area adds 15. For example, a total that meets the area-2 but not the
        // area-3 threshold shows "20 / 30".
        if(GameData.gameData.playerData.totalStars >= GameData.gameData.amountOfMarblesToUnlockArea3)
        {
            maxMarbles = 45;
        }
        else if(GameData.gameData.playerData.totalStars >= GameData.gameData.amountOfMarblesToUnlockArea2)
        {
            maxMarbles = 30;
        }
        else
        {
            maxMarbles = 15;
        }
        TextComponent.text = GameData.gameData.playerData.totalStars + " / " + maxMarbles;
    }
}

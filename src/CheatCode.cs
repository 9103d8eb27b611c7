/*
 * On its tenth click, the button marks its area's five levels as finished with three stars and a
 * best time of 1. It credits only the missing stars to the player's total, then reloads the
 * current scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;

public class CheatCode : MonoBehaviour
{
    public int areaId;
    Button btn;
    int count;
    // Start is called before the first frame update
    void Start()
    {
        count = 0;
        btn = this.gameObject.GetComponent<Button>();
        btn.onClick.AddListener(OnClick);
    }

    void OnClick()
    {
        count++;
        // The unlock runs only on exactly the tenth click; later clicks push the count past 10 and
        // do nothing until the scene reloads.
        if (count == 10)
        {
            int from = 1;
            int to = 5;
            // Area 2 maps to levels 6 to 10, area 3 to levels 11 to 15, and any other value to
            // levels 1 to 5.
            if(areaId == 2)
            {
                from = 6;
                to = 10;
            } else if (areaId == 3)
            {
                from = 11;
                to = 15;
            }
            for (int i = from; i <= to; i++)
            {
                int stars = 3;
                Level level = new Level { levelId = i, finished = true, firstTime = false, bestTime = 1, stars = 3 };
                if (GameData.gameData.playerData.levels.Where(l => l.levelId == i).FirstOrDefault() == null)
                {
                    //Add to list if it is not already in it.
                    GameData.gameData.playerData.levels.Add(level);
                }
                else
                {
                    //Replace old level.
                    int index = GameData.gameData.playerData.levels.IndexOf(GameData.gameData.playerData.levels.Where(l => l.levelId == i).First());
                    if (index != -1)
                    {
                        // A saved level with 2 stars adds 3 - 2 = 1 to the total, while a level
                        // not yet saved adds all 3.
                        stars = stars - GameData.gameData.playerData.levels[index].stars;
                        GameData.gameData.playerData.levels[index] = level;
                    }
                }
                GameData.gameData.playerData.totalStars += stars;
            }

            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
}

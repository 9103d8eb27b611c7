using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class GameData : MonoBehaviour
{

    public static GameData gameData;
    public int prevLevelId;
    public PlayerData playerData = new PlayerData();

    //The amount of marbles needed to unlock area 2- and 3 in-game:
    public int amountOfMarblesToUnlockArea2 = 12;
    public int amountOfMarblesToUnlockArea3 = 24;

    /// <summary>
    /// Only the first instance is kept, so duplicates in reloaded scenes are destroyed.
    /// </summary>
    void Awake()
    {
        //Check to make sure it doesnt delete our instance between 'till we load again (dont destroy on load)
        if (gameData == null)
        {
            DontDestroyOnLoad(gameObject);
            gameData = this;
        } 
        else if (gameData != this)
        {
            Destroy(gameObject);
        }
    }

    /**
     * Load on activation and save on deactivation of game (to make sure we save the game, no matter if game closes as expected or just through close button)
     */

    private void OnEnable()
    {
        Load();
    }

    private void OnDisable()
    {
        Save();
    }


    public void Save()
    {
        //Save data
        File.WriteAllText(Application.persistentDataPath + "/saveFile.dat", JsonUtility.ToJson(gameData.playerData));
    }


    public void Load()
    {
        // A missing file or one JsonUtility rejects falls through to fresh defaults below.
        if (File.Exists(Application.persistentDataPath + "/saveFile.dat"))
        {
            PlayerData loaded = null;
            try
            {
                loaded = JsonUtility.FromJson<PlayerData>(File.ReadAllText(Application.persistentDataPath + "/saveFile.dat"));
            }
            catch (System.ArgumentException)
            {
            }

            if (loaded != null)
            {
                playerData = loaded;

                //Count marbles:
                CountTotalMarbles();
                return;
            }
        }

        playerData = new PlayerData
        {
            levels = new List<Level> { }, totalStars = 0, firstTime = true, firstUnlocked = false, secondUnlocked = false, muteSound = false
        };
    }

    public void CountTotalMarbles()
    {
        int count = 0;
        playerData.levels.ForEach(delegate (Level level)
        {
            // Negative star values are ignored.
            if (level.stars > 0)
            {
                count += level.stars;
            }
        });

        if (playerData.totalStars != count)
        {
            Debug.LogError("There is something wrong with the total marbles... old count: " + playerData.totalStars + " and new count: " + count);
            playerData.totalStars = count;
        }
    }
}

[System.Serializable]
public class PlayerData
{
    public bool firstTime;
    public float totalStars;
    public bool firstUnlocked;
    public bool secondUnlocked;
    public bool muteSound;
    public List<Level> levels = new List<Level>{};
}

[System.Serializable]
public class Level
{
    public int levelId;
    public bool finished;
    public int stars;
    public float bestTime;
    public bool firstTime;
}

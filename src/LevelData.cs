/*
 * Holds one level's run state in a single surviving instance and links it to the player's saved
 * record for that level. Awake keeps the first instance across scene loads and destroys later
 * duplicates. Start binds the static level record and freezes time behind the explanation. The
 * state methods set flags and time scale, Finish scores the run into the record, and OnDisable
 * writes the record back.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelData : MonoBehaviour
{
    /// <summary>
    /// The instance other scripts reach; only the surviving Awake sets it.
    /// </summary>
    public static LevelData levelData;
    public int levelId;
    public float ThreeStarTime;
    public float TwoStarTime;
    public int amountOfStarsThisRound;
    public bool IsFinished;
    public bool IsPaused;
    public bool IsGameOver;
    public bool IsLevelExplanation;
    public float Timer;
    /// <summary>
    /// RefreshData points this at the player's saved entry, so edits to it change the save
    /// directly.
    /// </summary>
    public static Level level = new Level();

    private void Awake()
    {
        if (levelData != null && !levelData.Equals(this))
        {
            // Destroys the duplicate's whole root hierarchy, leaving the kept instance as the only
            // one.
            Destroy(this.transform.root.gameObject);
            return;
        }

        DontDestroyOnLoad(this.transform.root.gameObject);

        levelData = this;

        // The handler removes this object on entering the Map scene; OnDisable unsubscribes it.
        SceneManager.activeSceneChanged += DestroyOnMapScreen;
    }

    private void DestroyOnMapScreen(Scene oldScene, Scene newScene)
    {
        if (this.gameObject != null && newScene.name.Equals("Map"))
        {
            Destroy(this.gameObject);
        }
    }

    void Start()
    {
        RefreshData();
        GameData.gameData.prevLevelId = levelId;

        // Time stays stopped until StartGame or RetryLevel sets the scale back to 1.
        Time.timeScale = 0;
    }

    /// <summary>
    /// Refreshes the current level data.
    /// </summary>
    private void RefreshData()
    {
        // Reuses the saved record object, or adds the new one, so changes to level edit the player's
        // saved entry directly.
        Level oldLevel = GameData.gameData.playerData.levels.Where(l => l.levelId == levelId).FirstOrDefault();
        if (oldLevel != null)
        {
            //load
            level = oldLevel;
        } else
        {
            //new
            level = new Level { levelId = levelId, finished = false, firstTime = true, bestTime = 0, stars = 0 };
            GameData.gameData.playerData.levels.Add(level);
        }

        IsFinished = false;
        IsPaused = false;
        IsGameOver = false;
        IsLevelExplanation = true;
    }

    // Update is called once per frame
    void Update()
    {
        // This clock restarts on each scene load, so reloading restarts the run's time.
        Timer = Time.timeSinceLevelLoad;
    }

    #region StateChanges
    public void StartGame()
    {
        IsLevelExplanation = false;
        IsPaused = false;
        IsGameOver = false;
        IsFinished = false;
        Time.timeScale = 1;
    }

    public void Finish()
    {
        Time.timeScale = 0;

        amountOfStarsThisRound = CalculateStars();
        // Stars only rise: finishing with 2 after a saved 3 gives -1 and changes nothing, while 3
        // after a saved 1 adds 2 to the total.
        int diffStars = amountOfStarsThisRound - level.stars;
        if (diffStars > 0)
        {
            //Update levelData levels
            level.stars = amountOfStarsThisRound;
            //Update playerdata total stars
            GameData.gameData.playerData.totalStars += diffStars;
        }
        // A best time of 0 marks a level never finished, so the first finish always records its
        // time.
        if (level.bestTime == 0 || Timer < level.bestTime)
        {
            //Update levelData best time
            level.bestTime = Timer;
        }

        //Update levelData finished bool
        level.finished = true;

        IsFinished = true;
        level.firstTime = false;
    }


    public void PauseGame()
    {
        Time.timeScale = 0;
        IsPaused = true;
    }

    public void ResumeGame()
    {
        Time.timeScale = 1;
        IsPaused = false;
    }

    public void RetryLevel()
    {
        IsLevelExplanation = false;
        IsPaused = false;
        IsGameOver = false;
        IsFinished = false;
        Time.timeScale = 1;
    }

    public void GameOver()
    {
        IsGameOver = true;
        Time.timeScale = 0;
    }
    #endregion

    private void OnDisable()
    {
        // Only the kept instance saves: a duplicate destroyed in Awake holds no record of its own.
        if (!this.Equals(levelData))
        {
            return;
        }
        //Save level data.
        if (GameData.gameData.playerData.levels.Where(l => l.levelId == levelId).FirstOrDefault() == null)
        {
            //Add to list if it is not already in it.
            GameData.gameData.playerData.levels.Add(level);
        } else
        {
            //Replace old level.
            int index = GameData.gameData.playerData.levels.IndexOf(GameData.gameData.playerData.levels.Where(l => l.levelId == levelId).First());
            if(index != -1)
            {
                GameData.gameData.playerData.levels[index] = level;
            }
        }
        SceneManager.activeSceneChanged -= DestroyOnMapScreen;
    }

    public int CalculateStars()
    {
        // The comparisons are strict: with thresholds of 30 and 60, a time of 45 earns 2 stars and
        // exactly 60 earns 1. Every finish earns at least one.
        if (this.Timer < ThreeStarTime)
        {
            return 3;
        }
        else if (this.Timer < TwoStarTime)
        {
            return 2;
        }
        return 1;
    }
}

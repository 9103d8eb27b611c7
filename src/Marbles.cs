using UnityEngine;

/// <summary>
/// Represents the amount of marbles (depending on the amount of finished stars
/// </summary>
public class Marbles : MonoBehaviour {
    private GameObject Marble1;
    private GameObject Marble2;
    private GameObject Marble3;

    /// <summary>
    /// Gets the marble objects
    /// </summary>
    void Start () {
        Marble1 = gameObject.transform.GetChild(0).gameObject;
        Marble2 = gameObject.transform.GetChild(1).gameObject;
        Marble3 = gameObject.transform.GetChild(2).gameObject;
	}

    /// <summary>
    /// Updates the state of the marbles
    /// </summary>
    void Update()
    {
        // The first marble is shown for any finish. The second needs at least 2 stars, and the
        // third needs exactly 3.
        if (LevelData.levelData.IsFinished)
        {
            Marble1.SetActive(true);
            Marble2.SetActive(LevelData.levelData.amountOfStarsThisRound >= 2);
            Marble3.SetActive(LevelData.levelData.amountOfStarsThisRound == 3);
        }
    }

    /// <summary>
    /// Updates the amount of marbles
    /// </summary>
    public void OnFinish()
    {
        // Same rule as Update, for callers that want the marbles set immediately.
        if (LevelData.levelData.IsFinished)
        {
            Marble1.SetActive(true);
            Marble2.SetActive(LevelData.levelData.amountOfStarsThisRound >= 2);
            Marble3.SetActive(LevelData.levelData.amountOfStarsThisRound == 3);
        }
    }
}

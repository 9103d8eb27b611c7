/*
 * Sets up a level-select house: it ties the button to loading its level, decides whether the house
 * is playable from saved progress, and shows up to three star markers. Levels are grouped 1–5,
 * 6–10 and 11–15. The first level of a group is always shown shining and playable. Every other
 * level in the group is shown that way only once the group's first level is saved as finished. All
 * of this is read once in Start from GameData.gameData.playerData.levels, so progress made while
 * the map is open is not reflected until the scene reloads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Linq;

/// <summary>
/// Represents a map house used as part of a level selection
/// </summary>
public class MapHouses : MonoBehaviour 
{
    private Button btn;
    private Image img;

    /// <summary>
    /// Picks both the group this house belongs to and the scene it loads.
    /// </summary>
    public int LevelId;

	public Sprite ImageNoShine;
    public Sprite ImageShine;

	void Start()
	{
		//get button and image components
        btn = gameObject.GetComponent<Button>();
        img = gameObject.GetComponent<Image>();

        btn.onClick.AddListener(OnClick);
        // A LevelId of 0 or below also takes this branch; 16 or above matches no branch and keeps
        // the sprite and interactable state set in the scene.
        if (LevelId < 6)
        {
            // A level with no saved entry yields null here and counts as unfinished.
            var firstLevel = GameData.gameData.playerData.levels.Where(l => l.levelId == 1).FirstOrDefault();

            if ((firstLevel != null && firstLevel.finished) || LevelId == 1)
            {
                RenderWithShine();
            }
            else
            {
                RenderWithNoShine();
            }
        }
        else if (LevelId >= 6 && LevelId < 11)
        {
            var firstLevel = GameData.gameData.playerData.levels.Where(l => l.levelId == 6).FirstOrDefault();

            if ((firstLevel != null && firstLevel.finished) || LevelId == 6)
            {
                RenderWithShine();
            }
            else
            {
                RenderWithNoShine();
            }
        }
        else if (LevelId >= 11 && LevelId < 16)
        {
            var firstLevel = GameData.gameData.playerData.levels.Where(l => l.levelId == 11).FirstOrDefault();

            if ((firstLevel != null && firstLevel.finished) || LevelId == 11)
            {
                RenderWithShine();
            }
            else
            {
                RenderWithNoShine();
            }
        }

		//set stars per level
		var level = GameData.gameData.playerData.levels.Where(l => l.levelId == LevelId).FirstOrDefault();

        // Children 0, 1 and 2 are the star markers. For example, stars = 2 shows the first two and
        // hides the third; a missing level shows none.
        gameObject.transform.GetChild(0).gameObject.SetActive(level != null && level.stars >= 1);
	    gameObject.transform.GetChild(1).gameObject.SetActive(level != null && level.stars >= 2);
	    gameObject.transform.GetChild(2).gameObject.SetActive(level != null && level.stars >= 3);
	}

	void RenderWithShine()
	{
        img.sprite = ImageShine;
        btn.interactable = true;
	}

    void RenderWithNoShine()
    {
        img.sprite = ImageNoShine;
        btn.interactable = false;
    }
	
	/// <summary>
	/// Called when button clicked -> load level
	/// </summary>
    public void OnClick()
    {
        // The scene name is built from the id, so LevelId 7 loads "Level7".
        SceneManager.LoadScene("Level" + LevelId);
        // Sets normal time speed for the loaded level.
        Time.timeScale = 1f;
    }
}

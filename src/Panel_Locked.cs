using UnityEngine;

/// <summary>
/// Covers the area with a lock overlay until totalStars reaches that area's unlock count; any other
/// areaId stays locked.
/// </summary>
public class Panel_Locked : MonoBehaviour
{
    GameObject child;

    public int areaId;

    // Start is called before the first frame update
    void Start()
    {
        child = this.gameObject.transform.GetChild(0).gameObject;
        child.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (areaId == 2 && GameData.gameData.playerData.totalStars >= GameData.gameData.amountOfMarblesToUnlockArea2)
        {
            child.SetActive(false);
        }
        else if (areaId == 3 && GameData.gameData.playerData.totalStars >= GameData.gameData.amountOfMarblesToUnlockArea3)
        {
            child.SetActive(false);
        } else
        {
            child.SetActive(true);
        }
    }
}

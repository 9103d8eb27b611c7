using UnityEngine;
using UnityEngine.UI;

public class CurrentTimeText : MonoBehaviour
{
    float seconds;
    float minutes;

    // Update is called once per frame
    void Update()
    {
        // Whole seconds only; 125.7 seconds shows as 02:05.
        minutes = (int)LevelData.levelData.Timer / 60;
        seconds = (int)LevelData.levelData.Timer % 60;
        //set text
        this.gameObject.GetComponent<Text>().text = minutes.ToString("00") + ":" + seconds.ToString("00");

    }
}

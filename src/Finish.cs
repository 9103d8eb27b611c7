/*
 * Ends the level through LevelData when an object tagged Player enters this trigger.
 */
using UnityEngine;

public class Finish : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            //Finish game
            LevelData.levelData.Finish();            
        }
    }
}

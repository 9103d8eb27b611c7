/*
 * Applies the saved mute setting to the global audio volume when the scene starts.
 */
using UnityEngine;

public class Audio : MonoBehaviour
{

    void Start()
    {
        //Mute/unmute sound
        AudioListener.volume = GameData.gameData.playerData.muteSound ? 0 : 1;
    }
}

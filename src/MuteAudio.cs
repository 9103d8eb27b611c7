/*
 * Binds a toggle to the saved mute setting. On start the toggle shows the saved value, and each
 * change sets the global listener volume to 0 or 1 and saves the choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class MuteAudio : MonoBehaviour
{
    Toggle toggle;
    // Start is called before the first frame update
    void Start()
    {
        toggle = this.gameObject.GetComponent<Toggle>();
        toggle.isOn = GameData.gameData.playerData.muteSound;
        toggle.onValueChanged.AddListener(OnToggle);
    }

    public void OnToggle(bool toggled)
    {
        if (toggled == true)
        {
            AudioListener.volume = 0;
            GameData.gameData.playerData.muteSound = true;
        }
        else if (toggled == false)
        {
            AudioListener.volume = 1;
            GameData.gameData.playerData.muteSound = false;
        }
    }

}

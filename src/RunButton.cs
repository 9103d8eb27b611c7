/*
 * Links a UI button to the character's sprint: clicking calls Granny.Run, and the image fill shows
 * cooldown progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class RunButton : MonoBehaviour
{
    public Granny granny;
    private Image image;
    private Button button;

    // Start is called before the first frame update
    void Start()
    {
        image = gameObject.GetComponent<Image>();
        button = gameObject.GetComponent<Button>();
        button.onClick.AddListener(Run);
    }

    // Update is called once per frame
    void Update()
    {
        if (granny.running)
        {
            button.interactable = false;
        }

        if (granny.energyTimer > 0)
        {
            // The fill rises from 0 to 1 as the cooldown drains: 14 s left of 28 gives 1 - 0.5 =
            // 0.5. The button stays disabled until the cooldown ends.
            image.fillAmount = 1 - (granny.energyTimer / granny.energyTime);
            button.interactable = false;
        }
        else
        {
            image.fillAmount = 1;
            button.interactable = true;
        }

    }
    private void Run()
    {
        granny.Run();
    }
}

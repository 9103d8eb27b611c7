using UnityEngine;

/// <summary>
/// Only the area panel on the current scroll page accepts clicks.
/// </summary>
public class AreaLogic : MonoBehaviour
{
    public ScrollSnapRect scrollSnapRect;
    public int pageNumber;
    CanvasGroup canvasGroup;
    // Start is called before the first frame update
    void Start()
    {
        canvasGroup = this.gameObject.GetComponent<CanvasGroup>();
    }

    // Update is called once per frame
    void Update()
    {
        if(scrollSnapRect._currentPage != pageNumber)
        {
            canvasGroup.interactable = false;
            canvasGroup.blocksRaycasts = false;
        }
        else
        {
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
        }
    }
}

/*
 * Each frame, disables the previous button on the first page and the next button on the last page
 * of the linked scroll view, and enables them on other pages.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollButtons : MonoBehaviour
{
    public ScrollSnapRect scrollSnapRect;
    Button prevButton;
    Button nextButton;

    // Start is called before the first frame update
    void Start()
    {
        // The first two children must be the previous and next buttons, in that order.
        prevButton = this.gameObject.transform.GetChild(0).GetComponent<Button>();
        nextButton = this.gameObject.transform.GetChild(1).GetComponent<Button>();
    }

    // Update is called once per frame
    void Update()
    {
        if(scrollSnapRect._currentPage == 0)
        {
            prevButton.interactable = false;
        }
        else
        {
            prevButton.interactable = true;
        }

        // Pages count from zero: with 3 pages, page 2 is the last.
        if(scrollSnapRect._currentPage+1 == scrollSnapRect._pageCount)
        {
            nextButton.interactable = false;
        } else
        {
            nextButton.interactable = true;
        }
    }
}

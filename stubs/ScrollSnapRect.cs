// Stand-in for the third-party ScrollSnapRect script that the map's scripts read: a paging scroll
// view whose first child holds the pages side by side. Prev and Next step _currentPage within the
// pages, and the content moves so that the current page is on the screen.
using UnityEngine;
using UnityEngine.UI;

public class ScrollSnapRect : MonoBehaviour
{
    public int _currentPage;
    public int _pageCount;
    public GameObject prevButton;
    public GameObject nextButton;
    Transform content;

    void Start()
    {
        content = transform.GetChild(0);
        _pageCount = content.childCount;
        prevButton.GetComponent<Button>().onClick.AddListener(() => SetPage(_currentPage - 1));
        nextButton.GetComponent<Button>().onClick.AddListener(() => SetPage(_currentPage + 1));
    }

    void SetPage(int page)
    {
        _currentPage = System.Math.Clamp(page, 0, _pageCount - 1);
    }

    void Update()
    {
        float offset = content.GetChild(_currentPage).localPosition.x - content.GetChild(0).localPosition.x;
        content.localPosition = new Vector3(-offset, 0, 0);
    }
}

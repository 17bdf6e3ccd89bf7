/*
 * Tracks the current guide page. The CurrentPage setter shows or hides the page buttons, treating
 * the static instance's pageNum as the last page.
 */
using UnityEngine;

public class PageChange : MonoBehaviour
{
    static int currentPage = 1;
    public static GameObject MaskObject;
    public int pageNum;
    public static PageChange instance;
    public static GameObject pageUpBtn;
    public static GameObject pageDownBtn;
    public static int CurrentPage
    {
        get { return currentPage; }
        set 
        { 
            currentPage = value;
            // With pageNum 3, page 1 hides the down button and shows the up button, and page 3
            // does the reverse. With pageNum 1, both buttons are hidden.
            if (currentPage == 1)
            {
                pageDownBtn.SetActive(false);
            }
            else
            {
                pageDownBtn.SetActive(true);
            }
            if (currentPage == instance.pageNum)
            {
                pageUpBtn.SetActive(false);
            }
            else
            {
                pageUpBtn.SetActive(true);
            }
        }
    }
    void Start()
    {
        instance = this;
        // This assigns the field directly, bypassing the setter, so the button states are not
        // updated here.
        currentPage = 1;
        MaskObject = gameObject;
        pageDownBtn = GameObject.Find("GuidePanel_Root").transform.Find("Btn_PageDown").gameObject;
        pageUpBtn = GameObject.Find("GuidePanel_Root").transform.Find("Btn_PageUp").gameObject;
    }
}

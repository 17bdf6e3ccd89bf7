/*
 * Scrolls the page strip one 910-unit step over 0.2 s: Btn_PageUp moves it left and increments
 * PageChange.CurrentPage, Btn_PageDown moves it right and decrements it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class PageChangeBtn : MyButton
{
    /// <summary>
    /// Static, so it blocks clicks on every page button until the running slide's OnComplete clears
    /// it.
    /// </summary>
    static bool clickLock = false;

    /// <summary>
    /// 执行滑动处理
    /// </summary>
    protected override void ConcreteClickEvent()
    {
        if(clickLock){
            return;
        }

        clickLock = true;
        RectTransform mask = PageChange.MaskObject.GetComponent<RectTransform>();
        if (gameObject.name == "Btn_PageUp")
        {
            PageChange.CurrentPage++;
            // SetUpdate(true) runs the tween on unscaled time, so it still moves while
            // Time.timeScale is 0.
            mask.DOAnchorPosX(mask.anchoredPosition.x - 910, 0.2f).SetUpdate(true).OnComplete(()=>{
                clickLock = false;
            });
        }
        else if (gameObject.name == "Btn_PageDown")
        {
            PageChange.CurrentPage--;
            mask.DOAnchorPosX(mask.anchoredPosition.x + 910, 0.2f).SetUpdate(true).OnComplete(() => {
                clickLock = false;
            });
        }
    }
}

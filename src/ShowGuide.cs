/*
 * Pops a guide panel open with a scale animation and calls TimeController.ControlTimeSpeed on
 * opening and again after closing; the static show flag, cleared on first display, hides later
 * instances.
 */
using UnityEngine;
using DG.Tweening;
public class ShowGuide : MonoBehaviour {

	public GameObject panel;
    static bool clickLock;
    public static bool show = true;
	void Start () {
        clickLock = false;
        panel = transform.Find("GuidePanel_Root").gameObject;
        if (!show)
        {
            gameObject.SetActive(false);
            return;
        }
        TimeController.ControlTimeSpeed();
        show = false;
        panel.transform.localScale=Vector3.zero;

        // SetUpdate(true) runs the tweens on unscaled time, so they play even if Time.timeScale is
        // zero.
        panel.transform.DOScale(1.1f, 0.3f).SetDelay(0.1f).SetUpdate(true).OnComplete(()=>
        {
            panel.transform.DOScale(1f, 0.2f).SetUpdate(true);
        });


    }
    public void ControlGuide()
    {
        // Ignores repeat clicks during the close animation; only Start clears the lock.
        if (clickLock) return;
        clickLock = true;
        panel.transform.DOScale(1.1f, 0.2f).SetDelay(0.1f).SetUpdate(true).OnComplete(()=>
        {
            panel.transform.DOScale(0f, 0.3f).SetUpdate(true).OnComplete(()=>
            {
                gameObject.SetActive(false);
                TimeController.ControlTimeSpeed();
            });
        });

    }



}

/*
 * Each toggle shows or hides PausePanel, flips the Blur on UICamera and calls
 * TimeController.ControlTimeSpeed; Btn_Pause first plays a quick squeeze.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;

public class PausePanel : MyButton
{
    /// <summary>
    /// Static so the static CallPausePanel can reach them; the most recent instance's Start sets
    /// them, and they stay null until a Start has run.
    /// </summary>
    static Blur blur;
    static GameObject pausePanel;

    void Start()
    {
        pausePanel = GameObject.Find("FrontUI Canvas").transform.Find("PausePanel").gameObject;
        blur = GameObject.Find("UICamera").GetComponent<Blur>();
    }

    protected override void ConcreteClickEvent()
    {
        if (name == "Btn_Pause")
        {
            // Shrinks to 0.9 and back to 1.0 over 0.05 s each on unscaled time, so the toggle
            // follows about 0.1 s later even while paused.
            transform.DOScale(0.9f, 0.05f).SetUpdate(true).OnComplete(()=> {
                transform.DOScale(1.0f, 0.05f).SetUpdate(true).OnComplete(()=> {
                    CallPausePanel();
                });
            });
        }
        else
        {
            CallPausePanel();
        }

    }

    /// <summary>
    /// 显示暂停面板，并且模糊场景
    /// </summary>
    public static void CallPausePanel()
    {
        pausePanel.SetActive(!pausePanel.activeInHierarchy);
        blur.enabled = !blur.enabled;
        TimeController.ControlTimeSpeed();
    }

}

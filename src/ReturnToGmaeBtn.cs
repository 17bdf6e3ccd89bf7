/*
 * Runs PausePanel_Root's click handling with null event data, toggling the pause panel and blur.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class ReturnToGmaeBtn : MyButton
{
    protected override void ConcreteClickEvent()
    {
        GameObject.Find("PausePanel_Root").GetComponent<PausePanel>().OnPointerClick(null);
    }
}

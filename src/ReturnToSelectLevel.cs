/*
 * After 0.2 s saves win.level under "currentLevel", loads build index 1 and sets Time.timeScale
 * back to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class ReturnToSelectLevel : MyButton
{
    protected override void ConcreteClickEvent()
    {
        StartCoroutine(MyInvoke.Delay(()=>{
            PlayerPrefs.SetInt("currentLevel", win.level);
            SceneManager.LoadScene(1);
            Time.timeScale = 1;
        }, 0.2f));
    }
}

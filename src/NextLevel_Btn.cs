/*
 * Sets ShowGuide.show, then after 0.2 s loads "Level" plus the next number, so win.level 3 loads
 * "Level4"; at level 5 it loads build index 1 instead.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class NextLevel_Btn : MyButton
{
    protected override void ConcreteClickEvent()
    {
        ShowGuide.show = true;
        if (win.level != 5)
        {
            StartCoroutine(MyInvoke.Delay(()=> {
                SceneManager.LoadScene("Level" + (win.level + 1));
            }, 0.2f));
        }
        else {
            StartCoroutine(MyInvoke.Delay(() =>
            {
                SceneManager.LoadScene(1);
            }, 0.2f));
        }
    }

}

/*
 * Loads the scene at build index 0 about 0.1 s after the click, through a MyInvoke.Delay
 * coroutine.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class HomePageBtn : MyButton
{
    protected override void ConcreteClickEvent()
    {
        StartCoroutine(MyInvoke.Delay(() => {
            SceneManager.LoadScene(0);
        }, 0.1f));
    }
}

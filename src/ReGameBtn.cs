/*
 * After 0.2 s reloads the active scene, zeroing GameUI.move and setting Time.timeScale back to 1
 * so a restart from pause runs at normal speed.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class ReGameBtn : MyButton
{
    protected override void ConcreteClickEvent()
    {
       
        StartCoroutine(MyInvoke.Delay(() => {
            GameUI.move = 0;
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            Time.timeScale = 1;
        }, 0.2f));
    }
}

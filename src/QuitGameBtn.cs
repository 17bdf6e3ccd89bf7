/*
 * Quits the application on click; in the Editor Application.Quit has no effect.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class QuitGameBtn : MyButton
{
    protected override void ConcreteClickEvent()
    {
        print(1);
        Application.Quit();
    }
}

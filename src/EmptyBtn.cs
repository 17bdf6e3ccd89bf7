/*
 * A click does nothing beyond MyButton's optional sound and scale feedback.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class EmptyBtn : MyButton
{
    protected override void ConcreteClickEvent()
    {

    }
}

/*
 * Each click flips the static MoveModeController.UseSliding flag; the instance property finds the
 * button on first use.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class ChangeMoveModeBtn : MyButton
{
    private static ChangeMoveModeBtn _instance;

    public static ChangeMoveModeBtn instance
    {
        get
        {
            // A destroyed instance also counts as missing here, so the search runs again after a
            // scene reload.
            if (!_instance)
            {
                _instance = FindObjectOfType<ChangeMoveModeBtn>();
            }

            return _instance;
        }
    }

    protected override void ConcreteClickEvent()
    {
        MoveModeController.UseSliding = !MoveModeController.UseSliding;
    }
}

/*
 * Each click flips the static SoundController.UseSound flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class SoundBtn : MyButton {

    protected override void ConcreteClickEvent()
    {
        SoundController.UseSound = !SoundController.UseSound;
    }
}

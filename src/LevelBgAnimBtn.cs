/*
 * Each click restarts the Animator state named after currentBigStage, so a value of 2 replays
 * state "2" from its beginning.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
public class LevelBgAnimBtn : MyButton
{
    public int currentBigStage;
    Animator anim;
    string animName;

    void Start()
    {
        anim = GetComponent<Animator>();
        animName = currentBigStage.ToString();
    }

    protected override void ConcreteClickEvent()
    {
        anim.Play(animName,0,0);
    }
}

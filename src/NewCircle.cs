/*
 * A switch fired by any contact from an object tagged hero or sepHero.
 */
using UnityEngine;

public class NewCircle : Mechanism
{
    protected override void OnTriggerEnter(Collider other)
    {
        if (other.tag == "hero" || other.tag == "sepHero")
        {
            JudgeAndChangeTargetCondition();
        }
    }
}

/*
 * A switch fired only by the hero while it stands upright, read from roll on the object named
 * Hero.
 */
using UnityEngine;

public class NewCross : Mechanism
{
    private roll rl;

    void Start()
    {
        rl = GameObject.Find("Hero").GetComponent<roll>();
    }

    protected override void OnTriggerEnter(Collider other)
    {
        if (other.tag == "hero" && rl.con == roll.condition.stand)
        {
            JudgeAndChangeTargetCondition();
        }
    }
}

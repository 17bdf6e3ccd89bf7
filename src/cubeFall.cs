/*
 * Tracks whether the hero or a sepHero-tagged object is on this platform, and drops the platform
 * under the hero. Trigger enter and exit set standMe, which the FloatingCube on the same object
 * reads to sink or rise. Both handlers do nothing while lose.flag is true.
 */
using UnityEngine;

public class cubeFall :MonoBehaviour
{

    public bool standMe;
    public bool haveFall;
    public GameObject hero;
    lose lose;
    roll Roll;
    FloatingCube fc;

    // Use this for initialization
    void Start()
    {
        // anim_Hero must exist in the scene. roll is searched from it up through its parents.
        hero = GameObject.Find("anim_Hero");
        lose = hero.GetComponent<lose>();
        Roll = hero.GetComponentInParent<roll>();
        fc = GetComponent<FloatingCube>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (lose.flag == false)
        {
            if (other.gameObject == hero)
            {
                standMe = true;
                //站在平台上，英雄的移动状态为静止 && 平台处于floating状态
                if (Roll.con == roll.condition.stand && fc.currentCondition == true)
                {
                    Fall();
                    //英雄已经掉落

                }

            }
            if (other.tag == "sepHero")
            {
                standMe = true;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (!lose.flag)
        {
            if (other.gameObject == hero)
            {
                standMe = false;
            }
            if (other.tag == "sepHero")
            {
                standMe = false;
            }
        }
    }

    /// <summary>
    /// Disabling FloatingCube stops its Update from setting the position. This lets the rigidbody,
    /// made non-kinematic here, fall under gravity.
    /// </summary>
    void Fall()
    {
        GetComponent<FloatingCube>().enabled = false;
        //下降
        gameObject.GetComponent<Rigidbody>().isKinematic = false;
        gameObject.GetComponent<Rigidbody>().useGravity = true;
        //英雄标记的值设为真
        lose.Flag = true;
        haveFall = true;
    }
    void Update()
    {
    }
}

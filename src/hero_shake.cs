/*
 * Each time it is enabled, waits 0.8 scaled seconds, turns on the roll script in its parents if
 * one exists, then disables itself.
 */
using UnityEngine;

/// <summary>
/// 主要是控制传送门出来的出发，开始运动
/// </summary>
public class hero_shake : MonoBehaviour
{
    void Awake()
    {

    }

    void OnEnable()
    {
        Invoke("startRoll", 0.8f);
    }

    public void startRoll()
    {
        if(gameObject.GetComponentInParent<roll>())
            gameObject.GetComponentInParent<roll>().enabled = true;

        enabled = false; // 启用脚本后，停用本脚本
    }
}

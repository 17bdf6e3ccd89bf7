/*
 * Runs an action after a real-time delay, so it still fires while timeScale is 0; start it with
 * StartCoroutine.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// 用于需要延迟执行但是时间流速为 0 的场合
/// </summary>
public class MyInvoke : MonoBehaviour
{
    public static IEnumerator Delay(Action action, float time)
    {
        yield return new WaitForSecondsRealtime(time);
        action(); // 执行委托
    }
}

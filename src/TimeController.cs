/*
 * Toggles pause: a timeScale of 1 becomes 0, and any other value becomes 1.
 */
using UnityEngine;

/// <summary>
/// 开启或停止时间
/// </summary>
public class TimeController : MonoBehaviour
{
    public static void ControlTimeSpeed()
    {
        Time.timeScale = Time.timeScale == 1 ? 0 : 1;
    }
}

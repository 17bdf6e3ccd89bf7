/*
 * Holds a static highest-level value that starts at 40.
 */
using UnityEngine;

public class save : MonoBehaviour
{
    public static int highestLevel = 40; // 默认40代表全开,用于开发测试

    void Start() {}
}

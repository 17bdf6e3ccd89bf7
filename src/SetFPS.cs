/*
 * Asks the engine for a target of 60 frames per second as soon as the object wakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetFPS : MonoBehaviour
{
    void Awake()
    {
        Application.targetFrameRate = 60;
    }
}

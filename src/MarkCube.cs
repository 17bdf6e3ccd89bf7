/*
 * At Start, records whether the cube sits above y = -2, meaning raised, or not; Mechanism later
 * flips this flag.
 */
using UnityEngine;
using DG.Tweening;

public class MarkCube : MonoBehaviour
{
    public bool markCubeCondition; //false:位于下方，true:位于上方;

    void Start()
    {
        if (transform.position.y > -2)
            markCubeCondition = true;
        else
            markCubeCondition = false;
    }
}

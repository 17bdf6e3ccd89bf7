/*
 * Base for floor switches. When a subclass trigger fires, the switch toggles a group of mark cubes
 * between raised and lowered and turns the linked border objects on or off. The first cube's state
 * decides the direction for the whole group. foreverTrue stops a raised group from being lowered,
 * and foreverFalse stops a lowered group from being raised. The cubes then slide about 4 units
 * over 0.4 s in a coroutine and are snapped to fixed heights.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/* 机关逻辑:
 * 每个机关（Mechanism）都会有至少一个目标物块（targetObject）和至少一个目标边界（targetBorder）
 * 触发机关，使所有机关物块改变状态（false:位于下方，true:位于上方）
 * 从而启用或关闭目标边界（targetBorder）
 * 更新机关物块的位置
 * 可设置机关只上升（foreverFalse）或只下沉（foreverTrue）机关物块*/



public abstract class Mechanism : MonoBehaviour
{
    //存储被机关作用的物体
    public List<GameObject> targetObject = new List<GameObject>();
    //存储该机关对应的边界
    public List<GameObject> targetBorder;
    //可设置的机关启用条件
    public bool foreverTrue;
    public bool foreverFalse;
    //存储目标物块的当前状态
    private bool targetCondition;
    //机关移动目标物块的速度
    private float speed = 10;
    //存储机关的触发音效和目标物块移动音效
    public AudioSource triggerAudio;
    public AudioSource riseAudio;

    void Awake()
    {
        // The sounds are found by scene object name, so the scene must contain objects named
        // TriggerMechanism and MarkCubeRise.
        triggerAudio = GameObject.Find("TriggerMechanism").GetComponent<AudioSource>();
        riseAudio = GameObject.Find("MarkCubeRise").GetComponent<AudioSource>();

    }
    //判断目标物体现在是上浮状态还是下沉状态,并交更改本机关所对应的目标边界的可通行性
    protected void JudgeAndChangeTargetCondition()
    {
        // The trigger sound plays even when a forever flag then blocks the toggle.
        triggerAudio.Play();
        // Only targetObject[0] is read. All cubes are then set to the opposite of its state, so
        // the group ends in one state whatever they held before.
        targetCondition = targetObject[0].GetComponent<MarkCube>().markCubeCondition;
        if (foreverTrue && targetCondition)
            return;
        if (foreverFalse && !targetCondition)
            return;
        // Borders follow the state before the toggle, so they stand over cubes that go down. They
        // change only when the cubes move.
        ChangeBorderCondition();

        foreach (GameObject go in targetObject)
        {
            go.GetComponent<MarkCube>().markCubeCondition=!targetCondition;
        }
        StartCoroutine(MoveMarkCube());
    }
    //移动目标物体
    protected IEnumerator MoveMarkCube()
    {
        riseAudio.Play();  
        float time=0;
        int ratio;
        // A raised group (true) moves down with ratio -1; a lowered group moves up with ratio +1.
        ratio = targetCondition ? -1 : 1;
        // With speed 10 the loop runs for about 4/10 = 0.4 s, moving each cube about 10 × 0.4 = 4
        // units. Any overshoot caused by frame time is removed by AdjustMarkCubePos.
        while (time <= 4/speed)
        {
            
            foreach (GameObject go in targetObject)
            {
                go.transform.position += new Vector3(0, Time.deltaTime * speed* ratio, 0);
            }
            time += Time.deltaTime;
            
            yield return null;
        }
        AdjustMarkCubePos();
    }

    //改变边界的碰撞器
    protected void ChangeBorderCondition()
    {
        
        foreach (GameObject go in targetBorder)
        {
            go.SetActive(targetCondition);
        }
    }

    //微调一下机关移动以后的位置 
    private void AdjustMarkCubePos()
    {
        float height=0;
        foreach (GameObject go in targetObject)
        {
            // Cubes at or below -2 snap to the low height -4.25, and all others to -0.25; x and z
            // are rounded to whole units. For example, a cube that ends at y = -4.1 is set to
            // -4.25.
            height = go.transform.position.y <= -2 ? -4.25f : -0.25f;
            go.transform.position = new Vector3(Mathf.Round(go.transform.position.x), 
                                                height, 
                                                Mathf.Round(go.transform.position.z));
        }
    }

    /// <summary>
    /// Each subclass decides which colliders fire the switch and then calls
    /// JudgeAndChangeTargetCondition.
    /// </summary>
    protected abstract void OnTriggerEnter(Collider other);
}

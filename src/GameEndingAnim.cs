/*
 * When the hero's trigger enters, stops the transfer-door effect, disables the hero's roll script
 * and zooms the orthographic camera in. Once the zoom finishes, it hides the surrounding objects
 * and gives control back. hero is stored before the coroutine starts because the coroutine reads
 * it at the end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 游戏快结束时的镜头移动动画
/// </summary>
public class GameEndingAnim : MonoBehaviour
{
    public Camera main_camera;
    public TransferDoor td;  // 传送门特效
    public GameObject obj_need_hide;
    GameObject hero;        // 英雄

    void Start ()
    {
        main_camera = Camera.main;
        td = GameObject.Find("TransferDoor (2)").GetComponent<TransferDoor>();
        obj_need_hide = GameObject.Find("AllNeedToHide");
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "hero")
        {
            // 停止传送特效
            td.enabled = false;

            hero = other.gameObject;
            // 锁定滚动
            other.GetComponentInParent<roll>().enabled = false;

            StartCoroutine(ReduceCameraSize());
        }
    }

    /// <summary>
    /// 缩小镜头
    /// </summary>
    /// <returns></returns>
    IEnumerator ReduceCameraSize()
    {
        while (main_camera.orthographicSize >= 7)
        {
            // Lerp with Time.deltaTime moves a fraction of the gap each frame, e.g. 10 → 9.9 at
            // 0.02 s. The target of 5 lies below 7, so the loop ends.
            main_camera.orthographicSize = Mathf.Lerp(main_camera.orthographicSize, 5, Time.deltaTime);
            yield return null;
        }

        obj_need_hide.SetActive(false);
        hero.GetComponentInParent<roll>().enabled = true;
    }

    /// <summary>
    /// 隐藏其他物体
    /// </summary>
    /// <returns></returns>
    IEnumerator GraduallyHideAround()
    {
        while (true)
        {
            obj_need_hide.SetActive(false);
            yield return null;
        }
    }
}

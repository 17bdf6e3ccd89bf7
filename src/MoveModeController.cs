/*
 * Switches between button movement and swipe movement. Start caches the move button, the
 * FingerGestures component and both toggle sprites in static fields, then applies the stored mode.
 * Setting UseSliding stores the mode and applies it at once, so Start must run before the setter
 * is used. The static flag carries the choice into each scene whose Start reapplies it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveModeController : MonoBehaviour
{
    static bool useSliding = false;
    static GameObject moveBtn;
    static GameObject changeMoveModeBtn;
    static FingerGestures fingerGestures;
    private static Sprite arrowKey;
    private static Sprite sliding;

    public static bool UseSliding
    {
        get { return useSliding; }
        set
        {
            useSliding = value;
            ChangeMoveMode(useSliding);
        }
    }

    void Start()
    {
        changeMoveModeBtn = GameObject.Find("FrontUI Canvas").transform.Find("PausePanel/Btn_ChangeMoveMode").gameObject;
        moveBtn = GameObject.Find("MoveBtn");
        fingerGestures = GameObject.Find("FingerGestures").GetComponent<FingerGestures>();
        arrowKey = Resources.Load<Sprite>("ArrowKey");
        sliding = Resources.Load<Sprite>("Sliding");
        ChangeMoveMode(useSliding);
    }

    public static void ChangeMoveMode(bool useSliding)
    {
        moveBtn.SetActive(!useSliding);
        fingerGestures.enabled = useSliding;
        changeMoveModeBtn.GetComponent<Image>().sprite = useSliding ? sliding : arrowKey;
    }
}

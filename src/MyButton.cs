using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Base button: optional sound and scale, then the subclass action, always in that order.
/// </summary>
public abstract class MyButton : MonoBehaviour,IPointerClickHandler {

    public bool useSound = false;
    public bool useScaleChange = false;
    protected AudioSource clickAudio;

    void Awake()
    {
    }

    void OnEnable()
    {
    }

    /// <summary>
    /// The click sound is the AudioSource on "buttonclick", looked up here because subclasses such
    /// as SelectLevelBtn declare their own Awake.
    /// </summary>
    protected virtual void ButtonSound()
    {
        if (!clickAudio)
            clickAudio = GameObject.Find("buttonclick").GetComponent<AudioSource>();
        clickAudio.Play();
    }

    /// <summary>
    /// 缩放大小使用-> *1.05 rigisterEvent scale recover /1.05
    /// </summary>
    protected virtual void ButtonScale()
    {
        gameObject.transform.localScale *= 1.05f;
        StartCoroutine(MyInvoke.Delay(()=> {
            gameObject.transform.localScale /= 1.05f;
        }, 0.06f));
    }

    /// <summary>
    /// 按钮点击后需要完成的具体操作。
    /// </summary>
    protected abstract void ConcreteClickEvent();

    /// <summary>
    /// 点击后触发的事件。
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (useSound)
        {
            ButtonSound();
        }
        if (useScaleChange)
        {
            ButtonScale();
        }
        ConcreteClickEvent();
    }

}

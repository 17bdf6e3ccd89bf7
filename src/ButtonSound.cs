/*
 * Gives a UI button click feedback and resets its look when the pointer leaves it. A click plays a
 * shared sound and briefly enlarges the button by 5 percent.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class buttonSound : MonoBehaviour, IPointerExitHandler, IPointerClickHandler
{
    public AudioSource clickAudio;
    public bool useClickAudio = true;
    // Use this for initialization
    void Awake()
    {
        // useClickAudio must already be set when Awake runs. When it is false, clickAudio is not
        // looked up and OnPointerClick never plays it.
        if (useClickAudio)
            clickAudio = GameObject.Find("buttonclick").GetComponent<AudioSource>();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Turning the Button component off and on again refreshes its visual state as the pointer
        // leaves.
        gameObject.GetComponent<Button>().enabled = false;
        gameObject.GetComponent<Button>().enabled = true;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (useClickAudio)
            clickAudio.Play();
        this.gameObject.transform.localScale *= 1.05f;
        // Each click multiplies the scale once and divides it once, 0.06 s later. Overlapping
        // clicks therefore still end at the original size.
        StartCoroutine(MyInvoke.Delay(() => { this.gameObject.transform.localScale /= 1.05f; }, .06f));
    }
}

/*
 * On a click, starts loading the SelectLevel scene in the background while a white overlay fades
 * in. The new scene is allowed to activate only once the overlay is fully opaque. Start finds the
 * overlay under Canvas. OnPointerClick and the FadeAndLoad coroutine share the async load
 * operation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class ClickToNextScene : MonoBehaviour, IPointerClickHandler
{
    public Image fadeImage;
    private AsyncOperation async;

    // Use this for initialization
    void Start()
    {
        fadeImage = GameObject.Find("Canvas").transform.Find("Image_Fade").gameObject.GetComponent<Image>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks during the first second after load, or once the load has begun, are ignored.
        if (Time.timeSinceLevelLoad < 1.0f || async != null)
            return;
        async = SceneManager.LoadSceneAsync("SelectLevel");
        // Holding back activation keeps the current scene on screen while the fade runs.
        async.allowSceneActivation = false;
        StartCoroutine(FadeAndLoad());
    }

    public IEnumerator FadeAndLoad()
    {
        fadeImage.gameObject.SetActive(true);
        // Alpha starts below zero, so the first steps draw nothing. It then rises by 0.05 every
        // fixed step, taking about 22 steps to pass 1.0.
        float alpha = -.1f;
        while (alpha <= 1.0f)
        {
        alpha += .05f;
        fadeImage.color = new Color(1, 1, 1, alpha);
        yield return new WaitForFixedUpdate();
        }
        // The load may already be complete by now; this releases it so the scene switches.
        async.allowSceneActivation = true;
    }
}

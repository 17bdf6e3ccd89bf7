/*
 * Fades a white overlay in while the level scene loads in the background, and lets the scene
 * activate only when the fade is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class SelectLevelBtn : MyButton
{
    public Image fadeImage;

    private AsyncOperation async = null;

    public string levelName;

   void Awake()
    {
        // The scene name is the object name from its eighth character, e.g. "Button_Level2" gives
        // "Level2"; names shorter than seven characters throw.
        levelName = gameObject.name.Substring(7);
        fadeImage = GameObject.Find("Canvas").transform.Find("Image_Fade").gameObject.GetComponent<Image>();
    }

    protected override void ConcreteClickEvent()
    {
        if (async != null) return;
        // The coroutine runs only up to its first yield here, so async is assigned before the
        // coroutine reads it.
        StartCoroutine(FadeAndLoad());
        async = SceneManager.LoadSceneAsync(levelName);
        async.allowSceneActivation = false;
    }

    public IEnumerator FadeAndLoad()
    {
        fadeImage.gameObject.SetActive(true);
        // Starting at −0.1 and adding 0.1 per frame, alpha goes 0.0, 0.1 … 1.0 over about eleven
        // frames before activation.
        float alpha = -0.1f;
        while(alpha <= 0.95f)
        {
            alpha += 0.1f;
            fadeImage.color = new Color(1, 1, 1, alpha);
            yield return null;
        }
        async.allowSceneActivation = true;
    }
}

/*
 * Level buttons load the scene named after themselves. A button called Level3 loads scene Level3
 * in the background and holds its activation while a white image fades in; the scene is activated
 * only when the fade ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// 挂载到关卡的按钮上，用于读取指定关卡
/// </summary>
public class LevelOpenTemp : MyButton
{

    private string sceneNum; // 脚本挂载在关卡按钮上，获取该按钮名字，以此显示不同关卡
    static Image fadeImage; // 淡出效果
    AsyncOperation async; // 作用同 SceneManager.LoadScene()，但这主要用于预加载场景，更快进入场景

    void Start()
    {
        sceneNum = gameObject.name.Substring("Level".Length);
        fadeImage = GameObject.Find("Canvas").transform.Find("Image_Fade").GetComponent<Image>();
    }

    protected override void ConcreteClickEvent()
    {
        // If a load has already started, a repeated click does nothing.
        if (async != null) return;
        async = SceneManager.LoadSceneAsync("Level" + sceneNum);
        async.allowSceneActivation = false;
        StartCoroutine(FadeAndLoad());
    }

    public IEnumerator FadeAndLoad()
    {
        fadeImage.gameObject.SetActive(true);
        float alpha = -0.1f;
        // Starting from -0.1 in steps of 0.05, the loop runs about 22 fixed updates and ends near
        // alpha 1.
        while (alpha <= 0.95f)
        {
            alpha += 0.05f;
            fadeImage.color = new Color(1, 1, 1, alpha);
            yield return new WaitForFixedUpdate();
        }

        async.allowSceneActivation = true; // Calling this to activate a scene that was loaded with allowSceneActivation set to false.
    }
}

/*
 * Measures frame rate on real time, so a timeScale of zero does not stop it. Update counts frames
 * and, every updateInterval seconds, divides them by the elapsed time. A coroutine copies the
 * latest value to the Text every half second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FPS : MonoBehaviour
{
    double lastInterval; // Last interval end time
    int frames = 0; // Frames over current interval
    public float updateInterval = 0.5f; // How often should the number be updated
    float fps; // The current FPS
    public Text fpsText;

    void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;

        fpsText = GetComponent<Text>();

        StartCoroutine(ShowFps());
    }

    void Update()
    {
        ++frames;
        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval)
        {
            // For example, 30 frames over 0.5 s gives 60.
            fps = (float)(frames / (timeNow - lastInterval));
            frames = 0;
            lastInterval = timeNow;
        }
    }

    IEnumerator ShowFps()
    {
        while (true)
        {
            print(fps);
            fpsText.text = fps.ToString();
            yield return new WaitForSeconds(0.5f);
        }
    }
}

/*
 * Slides the LevelCubes row 20 units sideways per click: Right_Btn moves it left and Left_Btn
 * moves it right. Clicks are ignored while isPulling marks a slide in progress.
 */
using UnityEngine;
using System.Collections;

public class PullLevelCubeBtn : MyButton
{
    GameObject levelCubes;
    bool isPulling = false;
    float speed = 5f, distance = 20f;

    void Start()
    {
        levelCubes = GameObject.Find("LevelCubes");
    }

    protected override void ConcreteClickEvent()
    {
        if (gameObject.name == "Right_Btn" && !isPulling)
        {
            StartCoroutine(Translation(levelCubes.transform.position.x - distance));
        }
        if (gameObject.name == "Left_Btn" && !isPulling)
        {
            StartCoroutine(Translation(levelCubes.transform.position.x + distance));
        }
    }

    IEnumerator Translation(float x)
    {
        isPulling = true;
        while (Mathf.Abs(levelCubes.transform.position.x - x) >= 0.5f)
        {
            // At 60 fps each frame covers about 8% of the remaining gap, with y and z forced to 0.
            // Once within 0.5 of the target, the loop ends and x snaps to the target.
            levelCubes.transform.position = new Vector3(Mathf.Lerp(levelCubes.transform.position.x, x, Time.deltaTime * speed), 0, 0);
            yield return 0;
        }
        levelCubes.transform.position = new Vector3(x, 0, 0);
        isPulling = false;
    }
}

/*
 * Prepares the level select screen. Awake sums the saved stars for each big stage, enables the
 * first five stage buttons, and scrolls the background to the page of the saved current level.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelOpen : MonoBehaviour
{
    public RectTransform canvasPos;
    public int currentBigStage = 1;
    public static List<int> bigStageStarNum = new List<int>();
    public static int needStarNum = 15;

    void Awake()
    {
        //每一大关的信息
        bigStageStarNum = new List<int>();
        bigStageStarNum.Add(0);
        // i runs 1, 6, …, 46. After the leading 0 entry, index k holds the star total of levels
        // 5k-4 to 5k for stages 1 to 10.
        for (int i = 1; i <= 46; i += 5)
        {
            bigStageStarNum.Add(
                GameInitScript.GetLevelInfo(i).star +
                GameInitScript.GetLevelInfo(i + 1).star +
                GameInitScript.GetLevelInfo(i + 2).star +
                GameInitScript.GetLevelInfo(i + 3).star +
                GameInitScript.GetLevelInfo(i + 4).star);
        }
        //当前界面
        canvasPos = GameObject.Find("Image_Bg").GetComponent<RectTransform>();

        //每一个关卡数的定义
        LevelInit();

        // x is 2474 minus 600 per page. Levels 1 to 4 give page 0, and level 12 gives 12/5-1 = 1,
        // so x is 1874. Level 50 subtracts 2, so it shares level 49's page 8 at x -2326. With no
        // saved level, currentBigStage 1 gives page 0.
        if (PlayerPrefs.GetInt("currentLevel") != 0)
        {
            if(PlayerPrefs.GetInt("currentLevel") <= 4)
            {
                canvasPos.anchoredPosition = new Vector2(2474f - (PlayerPrefs.GetInt("currentLevel") / 5 * 600), -1.499847f);
            }
            else if(PlayerPrefs.GetInt("currentLevel") == 50)
            {
                canvasPos.anchoredPosition = new Vector2(2474f - ((PlayerPrefs.GetInt("currentLevel") / 5 - 2) * 600), -1.499847f);
            }
            else
            {
                canvasPos.anchoredPosition = new Vector2(2474f - ((PlayerPrefs.GetInt("currentLevel") / 5 - 1) * 600), -1.499847f);
            }
        }
        else
        {
            canvasPos.anchoredPosition = new Vector2(2474f - (Mathf.Max(0, currentBigStage - 2) * 600), -1.499847f);
        }
    }

    void LevelInit()
    {
        for (int i = 1; i <= 5; i++)
        {
            //关卡打开
            OpenLevel(i);
        }
    }

    void OpenLevel(int levelNum)
    {
        GameObject button = GameObject.Find("Button_Stage" + levelNum.ToString());
        button.transform.GetChild(0).GetComponent<Image>().enabled = false; button.GetComponent<Image>().enabled = true;
        button.GetComponent<Button>().enabled = true;
    }
}

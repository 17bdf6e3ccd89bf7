/*
 * Animation helpers for the victory panel: they play panel animations, fill in the least step
 * count for the current level, play the star and button sounds, and show the trial panel once. The
 * trial panel shares the saved show_content flag with GameController_Temp, so whichever shows it
 * first clears it for both.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StopAnim : MonoBehaviour
{
    AudioSource starBackAudio, btnBackAudio;
    void Start()
    {
        starBackAudio = GameObject.Find("StarBackSound").GetComponent<AudioSource>();
        btnBackAudio = GameObject.Find("BtnBackSound").GetComponent<AudioSource>();
    }

    void StopPlayAnim(int starNum)
    {
        // Only the star count that matches VictoryAnim.starNum triggers the button animation.
        if (starNum == VictoryAnim.starNum)
        {
            GetComponent<Animator>().Play("ButtonAppear");
        }
    }

    public void ShowLeastSteps()
    {
        transform.Find("Text_YourLeastSteps").gameObject.GetComponent<Text>().text =
            "您在当前关卡的最少步数: " + GameInitScript.GetLevelInfo(win.level).least_step;
        GetComponent<Animator>().Play("LeastSteps");
    }

    public void ShowShiWanPanel()
    {
        // 当完成5关后显示下载游戏面板
        if (SceneManager.GetActiveScene().name == "Level5"
            && GameController_Temp.show_content)
        {
            transform.parent.Find("ShiWan").gameObject.SetActive(true);
            GameController_Temp.show_content = false;
        }
    }

    public void PlayStarAudio()
    {
        starBackAudio.Play();
    }

    public void PlayBtnBackAudio()
    {
        btnBackAudio.Play();
    }
}

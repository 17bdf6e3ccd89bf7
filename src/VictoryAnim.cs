/*
 * Runs the victory sequence. Start subscribes ShowVictoryPanel to the win script's Win event. The
 * handler plays the victory sound, opens the panel behind a blurred camera after a delay, and
 * counts the step display up to GameUI.move. When the count ends, the star result is computed, its
 * animation plays and the level's saved record is updated. Escape opens the pause panel until the
 * level is won.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class VictoryAnim : MonoBehaviour
{
    Text stepNumText;
    win winScript;
    Animator starAnim;
    public static int starNum = 0;
    AudioSource addStepAudio;
    AudioSource winAudio;

    void Start()
    {
        winScript = GameObject.Find("ending").GetComponent<win>();
        winScript.Win += ShowVictoryPanel;
        stepNumText = transform.Find("VictoryPanel/Text_StepNumInVictory").gameObject.GetComponent<Text>();
        starAnim = transform.Find("VictoryPanel").gameObject.GetComponent<Animator>();
        addStepAudio = GameObject.Find("AddStepSound").GetComponent<AudioSource>();
        winAudio = GameObject.Find("VictoryPanelSound").GetComponent<AudioSource>();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !win.isWin)
        {
            PausePanel.CallPausePanel();
        }
    }

    void ShowVictoryPanel(object sender, System.EventArgs e)
    {
        winAudio.Play();
        StartCoroutine(MyInvoke.Delay(() =>
        {
            transform.Find("VictoryPanel").gameObject.SetActive(true);
            GameObject.Find("UICamera").GetComponent<UnityStandardAssets.ImageEffects.Blur>().enabled = true;
            StartCoroutine(AddVictoryStepNum());
        }, 0.5f));
    }

    IEnumerator AddVictoryStepNum()
    {
        addStepAudio.PlayDelayed(0.4f);
        int finalStepNum = GameUI.move;
        int currentNum = 0;
        yield return new WaitForSeconds(0.6f);
        // Counts one step per physics tick, so 12 moves take 12 fixed updates after the 0.6-second
        // pause.
        while (currentNum < finalStepNum)
        {
            currentNum++;
            stepNumText.text = currentNum.ToString();
            yield return new WaitForFixedUpdate();
        }
        addStepAudio.Stop();
        GetScore();
    }
    /// <summary>
    /// Keeps the best saved result: star takes the larger of the stored and new values, and
    /// least_step takes the smaller.
    /// </summary>
    void GetScore()
    {
        //获得星星
        starNum = score.GetStar(win.level, GameUI.move);
        StartCoroutine(MyInvoke.Delay(()=>{ starAnim.Play("GetStar"); }, 0.3f));
        //更新信息
        GameInitScript.SetLevelInfo(win.level, new Level(0, 10000)
        {
            star = System.Math.Max(GameInitScript.GetLevelInfo(win.level).star, starNum),
            least_step = System.Math.Min(GameUI.move, GameInitScript.GetLevelInfo(win.level).least_step)
        });
    }
}

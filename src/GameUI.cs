/*
 * Wires up the in-game menu. Start finds the panels by name, hides them and resets the static step
 * counter move, which VictoryAnim later reads. Menu and returnToGame show or hide the menu
 * together with its mask, and quit passes Application.Quit to MyInvoke.Delay with 0.2.
 */
using UnityEngine;

public class GameUI : MonoBehaviour
{
    GameObject pausePanel;
    public static int move;
    public GameObject panel;
    public GameObject losePanel;
    public GameObject maskPanel;
    public GameObject hero;
    private Animator cube_anim;

    void Start()
    {
        pausePanel = transform.Find("PausePanel").gameObject;
        hero = GameObject.Find("Hero");
        losePanel = GameObject.Find("losePanel");
        panel = GameObject.Find("menuPanel");
        maskPanel = GameObject.Find("maskPanel");
        maskPanel.SetActive(false);
        panel.SetActive(false);
        losePanel.SetActive(false);
        move = 0;
    }

    public void Menu()
    {
        maskPanel.SetActive(true);
        panel.SetActive(true);
    }
    public void returnToGame()
    {
        maskPanel.SetActive(false);
        panel.SetActive(false);
    }
    public void quit()
    {
        StartCoroutine(MyInvoke.Delay(() => { Application.Quit(); }, 0.2f));
    }
}

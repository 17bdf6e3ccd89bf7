/*
 * Watches for the hero to reach the point two units above this object. On arrival, once per level,
 * it stops the hero's input, lets the hero fall, plays the win sound, raises Win and raises the
 * saved highest level to the next one.
 */
using UnityEngine;
using System;

public class win : MonoBehaviour
{
    public GameObject hero;
    Vector3 winPos;
    public static int level; // 当前关卡
    public static bool isWin;
    public AudioSource audio;
    public Animator anim;
    public GameObject victoryPanel;

    public event EventHandler Win;

    void Awake()
    {
        GameUI.move = 0;
        // The scene name after its first five characters is the level number, e.g. Level12 → 12.
        level = Convert.ToInt32(Application.loadedLevelName.Substring(5));
        victoryPanel = GameObject.Find("VictoryPanel_Root");
    }

    void Start()
    {
        hero = GameObject.Find("Hero");
        winPos = (transform.position += new Vector3(0, 2, 0));
        audio = GameObject.Find("win").GetComponent<AudioSource>();
        anim = GameObject.Find("Cubes").GetComponent<Animator>();
        isWin = false;
    }

    void Update()
    {
        if (hero.transform.position == winPos && !isWin)
        {
            hero.GetComponent<roll>().canMove = false;
            hero.GetComponentInChildren<Rigidbody>().useGravity = true;
            audio.Play(5000);
            isWin = true;

            Win(this, new EventArgs());

            // 更新最高关卡记录
            if (level + 1 > GameInitScript.HighestLevel)
                GameInitScript.HighestLevel = level + 1;
        }
    }
}

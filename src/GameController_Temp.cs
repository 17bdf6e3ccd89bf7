/*
 * Shows the trial panel once, after at least four levels are recorded. The flag is saved through
 * ES2 and defaults to true when it is absent.
 */
using UnityEngine;

public class GameController_Temp : MonoBehaviour
{
    public GameObject shiwan_panel;

    public static bool show_content
    {
        get { return ES2.Exists("show_content") ? ES2.Load<bool>("show_content") : true; }
        set { ES2.Save(value, "show_content"); }
    }

    void Start()
    {
        // 试玩末尾广告
        if (GameInitScript.levelInfo.Count >= 4 && show_content)
        {
            shiwan_panel.SetActive(true);
            show_content = false;
        }
    }
}

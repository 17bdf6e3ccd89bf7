using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Creates scenes in code, in place of Unity's scene files: objects named as the scripts look them
/// up, the scripts attached and their inspector fields set.
/// </summary>
public static class Build
{
    public static GameObject Obj(string name, GameObject parent = null, Vector3 position = default, params Type[] types)
    {
        var g = new GameObject(name, types);
        g.transform.parent = parent?.transform;
        g.transform.position = position;
        return g;
    }

    /// <summary>A UI object: its transform is a RectTransform.</summary>
    public static GameObject UI(string name, GameObject parent, params Type[] types)
    {
        var all = new List<Type>(types) { typeof(RectTransform) };
        return Obj(name, parent, default, all.ToArray());
    }

    public static Text Text(string name, GameObject parent, string text = "")
    {
        var t = UI(name, parent, typeof(Text)).GetComponent<Text>();
        t.text = text;
        return t;
    }

    public static void Audio(params string[] names)
    {
        foreach (var n in names) Obj(n, null, default, typeof(AudioSource));
    }

    public static BoxCollider Box(GameObject g, Vector3 size, bool trigger, Vector3 center = default)
    {
        var box = g.AddComponent<BoxCollider>();
        box.size = size;
        box.center = center;
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// A board from rows of cells 2 units wide, row r at z = -2r and column c at x = 2c: '.' a tile,
    /// 'S' the tile the block starts on, 'G' the goal ("ending"), a space no tile. Every empty cell
    /// within one cell of the board gets a border trigger box. Returns the Hero.
    /// </summary>
    public static GameObject Board(params string[] rows)
    {
        var cubes = Obj("Cubes", null, default, typeof(Animator));
        var border = Obj("Border");
        GameObject hero = null;
        for (int r = -1; r <= rows.Length; r++)
            for (int c = -1; c <= rows.Max(row => row.Length); c++)
            {
                char cell = r >= 0 && r < rows.Length && c >= 0 && c < rows[r].Length ? rows[r][c] : ' ';
                var at = new Vector3(2 * c, 0, -2 * r);
                if (cell == ' ')
                {
                    var b = Obj("border", border, at + new Vector3(0, 0.5f, 0));
                    b.tag = "border";
                    Box(b, new Vector3(1.8f, 2, 1.8f), true);
                    continue;
                }
                if (cell == 'G') Obj("ending", null, at, typeof(win));
                else Obj("Cube", cubes, at + new Vector3(0, -0.25f, 0)).transform.localScale = new Vector3(2, 0.5f, 2);
                if (cell == 'S') hero = Hero(at + new Vector3(0, 2, 0));
            }
        return hero;
    }

    /// <summary>The 2x2x4 block: Hero carries roll (off until land enables it) and land; its child
    /// anim_Hero carries lose, the collider, the rigidbody and the mesh.</summary>
    public static GameObject Hero(Vector3 position)
    {
        var hero = Obj("Hero", null, position, typeof(land), typeof(roll));
        hero.GetComponent<roll>().enabled = false;
        var body = Obj("anim_Hero", hero, position, typeof(MeshRenderer), typeof(Rigidbody), typeof(lose));
        body.tag = "hero";
        body.GetComponent<Rigidbody>().useGravity = false;
        Box(body, new Vector3(2, 4, 2), true);
        return hero;
    }

    /// <summary>The objects that every level's scripts look up: sounds, step counter, panels, blur.</summary>
    public static void LevelUI()
    {
        Audio("roll", "land", "win", "AddStepSound", "VictoryPanelSound");
        Obj("GameInit", null, default, typeof(GameInitScript));
        Obj("UICamera", null, default, typeof(Camera), typeof(Blur)).GetComponent<Blur>().enabled = false;
        var front = UI("FrontUI Canvas", null, typeof(GameUI));
        UI("PausePanel", front).SetActive(false);
        UI("losePanel", front);
        UI("menuPanel", front);
        UI("maskPanel", front);
        Text("Text_StepNum", front, "0");
        var victory = UI("VictoryPanel_Root", null, typeof(VictoryAnim));
        var panel = UI("VictoryPanel", victory, typeof(Animator));
        Text("Text_StepNumInVictory", panel, "0");
        panel.SetActive(false);
    }

    /// <summary>Level1: start at the top left, goal at the bottom right; right, right, down, down wins.</summary>
    public static void Level1()
    {
        LevelUI();
        Board("S...",
              "....",
              "....",
              "...G");
    }
}

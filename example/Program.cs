/*
 * Runs Level1 with nothing drawn. It registers Build.Level1 as the only scene, loads it and prints
 * any saved record, then turns each line of standard input into an arrow key. For each move it
 * holds the key until roll reports a roll under way, releases it, waits for the roll to finish and
 * prints the step counter's text. A win prints the victory panel's figures and ends the run; a
 * fall waits for the old Hero to go and for the new one to accept moves.
 */
using System;
using System.Collections.Generic;
using Host;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part for Level1: loads the scene, then rolls the block by the moves read from
/// standard input (up, down, left, right, one a line) and prints what the screen shows.
/// </summary>
public static class Program
{
    /// <summary>
    /// Lookup is exact after trimming, so "Up" or "u" only gets the usage message.
    /// </summary>
    static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
    {
        ["up"] = KeyCode.UpArrow, ["down"] = KeyCode.DownArrow, ["left"] = KeyCode.LeftArrow, ["right"] = KeyCode.RightArrow
    };

    public static void Main()
    {
        Engine.Scenes.Add(("Level1", Build.Level1));
        Engine.Load("Level1");
        var record = GameInitScript.GetLevelInfo(1);
        Console.WriteLine(GameInitScript.levelInfo.ContainsKey(1)
            ? $"Saved record for Level1: {record.star} stars, least steps {record.least_step}"
            : "No saved record for Level1 yet");
        WaitForControl();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!keys.TryGetValue(line.Trim(), out var key))
            {
                Console.WriteLine("Moves are up, down, left and right");
                continue;
            }
            // Taken before the move because after a fall this Hero is destroyed and a new one
            // appears under the same name, and the fall branch waits on this very reference.
            var hero = GameObject.Find("Hero");
            Engine.Hold(key);
            Engine.Until(() => roll.isrolling);
            Engine.Release(key);
            Engine.Until(() => !roll.isrolling);
            Console.WriteLine("Steps: " + Shown("Text_StepNum"));
            Engine.Frame();
            if (win.isWin)
            {
                var stars = GameObject.Find("VictoryPanel_Root").transform.Find("VictoryPanel").GetComponent<Animator>();
                Engine.Until(() => stars.state == "GetStar");
                Console.WriteLine($"Victory! Steps: {Shown("Text_StepNumInVictory")}, stars: {VictoryAnim.starNum}");
                return;
            }
            if (hero.GetComponentInChildren<lose>().flag)
            {
                // Waits until this Hero counts as destroyed, so the following WaitForControl finds
                // the Hero of the reloaded scene and not the old one.
                Engine.Until(() => !hero);
                Console.WriteLine("The block fell off the board. Level1 starts again, steps: " + Shown("Text_StepNum"));
                WaitForControl();
            }
        }
    }

    static string Shown(string textName) => GameObject.Find(textName).GetComponent<Text>().text;

    /// <summary>
    /// Like every Until here, this gives up silently after its default 10 seconds of frames.
    /// </summary>
    static void WaitForControl() => Engine.Until(() => GameObject.Find("Hero").GetComponent<roll>() is roll r && r.enabled && r.canMove);
}

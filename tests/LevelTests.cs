/*
 * Plays Level1 and small boards through Host.Engine. It drives the block with keys, the roll
 * methods and simulated time, then checks its positions, step count, win and fall handling, saved
 * records and the star bounds of levels 1 to 5. The expected positions show a standing block
 * centred at y 2, a lying one at y 1, and tiles 2 units wide.
 */
using System.IO;
using Host;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>Playing Level1.</summary>
public class LevelTests : Play
{
    [Fact]
    public void BlockDropsInLandsAndGetsControl()
    {
        Engine.Scenes.Add(("Level1", Build.Level1));
        Engine.Load("Level1");
        var hero = GameObject.Find("Hero");
        // The block drops in from y 32. It is still above its resting height at 0.9 s and rests
        // standing at (0, 2, 0) by 0.98 s.
        Assert.Equal(32, hero.transform.position.y);
        Engine.Seconds(0.9f);
        Assert.True(hero.transform.position.y > 2);
        Engine.Seconds(0.08f);
        Assert.Equal(new Vector3(0, 2, 0), hero.transform.position);
        // Landing plays the land sound and gives this hero the move controls, but rolling stays
        // off for about another half second.
        Assert.True(GameObject.Find("land").GetComponent<AudioSource>().isPlaying);
        Assert.Same(hero, moveButton.objInControl);
        Assert.False(hero.GetComponent<roll>().enabled);
        Engine.Seconds(0.52f);
        Assert.True(hero.GetComponent<roll>().enabled);
    }

    [Fact]
    public void KeysAndFlagsRollTheBlockThroughEachOrientation()
    {
        var hero = Level(Build.Level1);
        var rl = hero.GetComponent<roll>();
        // Worked positions: standing at x 0, a roll right lays the block along x with its centre
        // at x 3, and the next roll stands it at x 6. Down then lays it along z at z -3, and left
        // moves it one tile sideways, to x 4.
        Roll(KeyCode.RightArrow);
        Assert.Equal(new Vector3(3, 1, 0), hero.transform.position);
        Assert.Equal(roll.condition.horilie, rl.con);
        // The on-screen button methods roll as the keys do. The first Until waits for the roll to
        // start, the second for it to end.
        rl.rightBtnDown();
        Engine.Until(() => roll.isrolling);
        Engine.Until(() => !roll.isrolling);
        Assert.Equal(new Vector3(6, 2, 0), hero.transform.position);
        Assert.Equal(roll.condition.stand, rl.con);
        Roll(KeyCode.DownArrow);
        Assert.Equal(new Vector3(6, 1, -3), hero.transform.position);
        Assert.Equal(roll.condition.verlie, rl.con);
        rl.leftBtnDown();
        Engine.Until(() => roll.isrolling);
        Engine.Until(() => !roll.isrolling);
        Assert.Equal(new Vector3(4, 1, -3), hero.transform.position);
        Assert.Equal("4", Shown("Text_StepNum"));
        // The pose stays whole quarter turns, and the long axis lies along z.
        var e = hero.transform.eulerAngles;
        Assert.True(e.x % 90 == 0 && e.y % 90 == 0 && e.z % 90 == 0);
        Assert.Equal(1, Mathf.Abs((hero.transform.rotation * Vector3.up).z), 4);

        // A held key keeps rolling: after 8 frames a fifth move is counted and holding on gives a
        // sixth. After release the block ends two tiles left, at x 0.
        Engine.Hold(KeyCode.LeftArrow);
        Engine.Frame(8);
        Assert.Equal(5, GameUI.move);
        Engine.Until(() => GameUI.move == 6);
        Engine.Release(KeyCode.LeftArrow);
        Engine.Until(() => !roll.isrolling);
        Assert.Equal(new Vector3(0, 1, -3), hero.transform.position);
    }

    [Fact]
    public void StandingOnTheGoalWinsShowsVictoryAndKeepsTheBestRecord()
    {
        var hero = Level(Build.Level1);
        // R, R, D, D ends standing at (6, 2, -6), which wins Level1.
        foreach (var k in new[] { KeyCode.RightArrow, KeyCode.RightArrow, KeyCode.DownArrow, KeyCode.DownArrow }) Roll(k);
        Engine.Frame();
        Assert.True(win.isWin);
        Assert.False(hero.GetComponent<roll>().canMove);
        Assert.True(hero.GetComponentInChildren<Rigidbody>().useGravity);
        var panel = GameObject.Find("VictoryPanel_Root").transform.Find("VictoryPanel").gameObject;
        Assert.False(panel.activeSelf);
        Engine.Seconds(0.52f);
        Assert.True(panel.activeSelf);
        Assert.True(GameObject.Find("UICamera").GetComponent<Blur>().enabled);
        Assert.True(Engine.Until(() => panel.GetComponent<Animator>().state == "GetStar"));
        Assert.Equal("4", Shown("Text_StepNumInVictory"));
        // Four moves is within level 1's three-star bound of 22, so the win gives 3 stars and
        // level 2 becomes the highest level reached.
        Assert.Equal(3, VictoryAnim.starNum);
        Assert.Equal(2, GameInitScript.HighestLevel);
        Assert.Contains("LevelInfo", File.ReadAllText(Path.Combine(Application.persistentDataPath, "ES2.json")));

        // A new process reads the record back, and a worse win (36 moves, one star) keeps it.
        GameInitScript.levelInfo.Clear();
        hero = Level(Build.Level1);
        Assert.Equal(3, GameInitScript.GetLevelInfo(1).star);
        // Each right-left pair returns the block to its start, so the four winning rolls make 36
        // moves. That is past the two-star bound of 35, so the win gives one star, while the saved
        // best keeps 4 steps and 3 stars.
        for (int i = 0; i < 32; i++) Roll(i % 2 == 0 ? KeyCode.RightArrow : KeyCode.LeftArrow);
        foreach (var k in new[] { KeyCode.RightArrow, KeyCode.RightArrow, KeyCode.DownArrow, KeyCode.DownArrow }) Roll(k);
        Assert.True(Engine.Until(() => VictoryAnim.starNum == 1 && GameInitScript.GetLevelInfo(1).least_step == 4));
        Assert.Equal(3, GameInitScript.GetLevelInfo(1).star);
    }

    [Fact]
    public void LyingHalfOffTheBoardFallsAndRestartsTheLevel()
    {
        // A 2-by-2 board: rolling right from S lays the block over the second column and one tile
        // past the edge.
        var hero = Level(() => { Build.LevelUI(); Build.Board("S.", ".G"); });
        Roll(KeyCode.RightArrow);
        Assert.Equal("1", Shown("Text_StepNum"));
        var body = hero.transform.Find("anim_Hero");
        // The half-off pose marks the body as losing, freezes the controls, turns on gravity and
        // leaves no active Border.
        Assert.True(body.GetComponent<lose>().flag);
        Assert.False(hero.GetComponent<roll>().canMove);
        Assert.True(body.GetComponent<Rigidbody>().useGravity);
        Assert.Null(GameObject.Find("Border"));
        Engine.Seconds(0.2f);
        // The body sinks below y 1 within 0.2 s. The level then reloads: the old hero is
        // destroyed, the move count returns to 0 and a new hero drops from y 32.
        Assert.True(body.position.y < 1);
        Assert.True(Engine.Until(() => !hero, 0.5f));
        Assert.Equal(0, GameUI.move);
        Assert.Equal("0", Shown("Text_StepNum"));
        Assert.Equal(32, GameObject.Find("Hero").transform.position.y);
    }

    /// <summary>
    /// Up to `three` moves earns 3 stars, up to `two` earns 2, and more earns 1. For level 1: 22
    /// gives 3, 23 and 35 give 2, 36 gives 1.
    /// </summary>
    [Theory]
    [InlineData(1, 22, 35)]
    [InlineData(2, 55, 70)]
    [InlineData(3, 20, 25)]
    [InlineData(4, 53, 75)]
    [InlineData(5, 200, 300)]
    public void StarsFollowEachLevelsBounds(int level, int three, int two)
    {
        Assert.Equal(3, score.GetStar(level, three));
        Assert.Equal(2, score.GetStar(level, three + 1));
        Assert.Equal(2, score.GetStar(level, two));
        Assert.Equal(1, score.GetStar(level, two + 1));
    }
}

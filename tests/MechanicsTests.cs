/*
 * Builds small levels through the Play base class, rolls the block with arrow keys while stepping
 * the engine clock, and asserts what switches, doors, translation marks, rings, floating and
 * orange tiles, force cells, shake and the ending do to the block and scene. Each test builds its
 * scene inside the Level callback and keeps the objects it needs in outer locals, so the
 * assertions can reach them afterwards. Board, Tile, Switch, Half, RollHalf and Split share the
 * same layout: board cells lie 2 units apart along x and z, and tiles sit at y -0.25. An upright
 * block's centre is at y 2, and a lying block's centre is at y 1, midway between the two cells it
 * covers.
 */
using System;
using System.Collections.Generic;
using Host;
using UnityEngine;
using Xunit;

/// <summary>Tiles and mechanisms, met through the block's box overlaps.</summary>
public class MechanicsTests : Play
{
    /// <summary>
    /// Every level needs these pieces: the level UI, one audio source per named sound, the board
    /// from the rows, and an ending object carrying win at z 50.
    /// </summary>
    static void Board(params string[] rows)
    {
        Build.LevelUI();
        // Sounds are later found by name, as the switch test does with TriggerMechanism.
        Build.Audio("TriggerMechanism", "MarkCubeRise", "TransferDoorSound", "TranslationSound", "RingSound", "ChangeSepHeroSound");
        Build.Board(rows);
        Build.Obj("ending", null, new Vector3(0, 0, 50), typeof(win));
    }

    /// <summary>A tile at a cell whose trigger reaches into the block above it.</summary>
    static GameObject Tile(float x, float z, params Type[] types)
    {
        // The trigger is 1.5 tall and lifted 0.5 above a centre at -0.25, so it spans y -0.5 to
        // 1.0. Its 1.6 width leaves a 0.4 gap to the next cell's box 2 units away.
        var g = Build.Obj("Tile", null, new Vector3(x, -0.25f, z), types);
        Build.Box(g, new Vector3(1.6f, 1.5f, 1.6f), true, new Vector3(0, 0.5f, 0));
        return g;
    }

    /// <summary>
    /// Builds a switch of mechanism type T on the row at x, with one target cube and its border at
    /// cubeX on z 20. A raised cube starts at y -0.25 with its border hidden. A lowered cube sits
    /// at -4.25 with its border shown.
    /// </summary>
    static T Switch<T>(float x, float cubeX, bool raised, out GameObject cube, out GameObject border) where T : Mechanism
    {
        cube = Build.Obj("MarkCube", null, new Vector3(cubeX, raised ? -0.25f : -4.25f, 20), typeof(MarkCube));
        border = Build.Obj("border", null, new Vector3(cubeX, 0.5f, 20));
        border.SetActive(!raised);
        var m = Tile(x, 0, typeof(T)).GetComponent<T>();
        m.targetObject = new List<GameObject> { cube };
        m.targetBorder = new List<GameObject> { border };
        return m;
    }

    /// <summary>
    /// From x 0, the first right roll lays the block over 2 and 4, and the second stands it upright
    /// on 6. Rolling left lays it over 2 and 4 again, so the circle at 2 is pressed twice and is
    /// expected to raise c1 and then lower it. The foreverTrue cube c2 stays raised throughout, and
    /// the foreverFalse cube c3 stays down.
    /// </summary>
    [Fact]
    public void SwitchesMoveCubesAndBordersUnlessAForeverFlagKeepsThem()
    {
        GameObject c1 = null, b1 = null, c2 = null, b2 = null, c3 = null, b3 = null;
        Level(() =>
        {
            Board("S....");
            Switch<NewCircle>(2, 20, false, out c1, out b1);
            Switch<NewCircle>(4, 22, true, out c2, out b2).foreverTrue = true;
            Switch<NewCross>(6, 24, false, out c3, out b3).foreverFalse = true;
        });
        Roll(KeyCode.RightArrow);
        Engine.Seconds(0.6f);
        Assert.Equal(-0.25f, c1.transform.position.y);
        Assert.False(b1.activeSelf);
        Assert.Equal(-0.25f, c2.transform.position.y);
        Assert.False(b2.activeSelf);
        // The sound is stopped first, so isPlaying afterwards shows that the cross press played it
        // again.
        var click = GameObject.Find("TriggerMechanism").GetComponent<AudioSource>();
        click.Stop();
        Roll(KeyCode.RightArrow);
        Engine.Seconds(0.6f);
        Assert.True(click.isPlaying);
        Assert.Equal(-4.25f, c3.transform.position.y);
        Assert.True(b3.activeSelf);
        Roll(KeyCode.LeftArrow);
        Engine.Seconds(0.6f);
        Assert.Equal(-4.25f, c1.transform.position.y);
        Assert.True(b1.activeSelf);
        Assert.Equal(-0.25f, c2.transform.position.y);
    }

    /// <summary>
    /// The pair door far points at the Hero object, not at the first door. Standing on far for a
    /// second without moving shows the block is not sent on.
    /// </summary>
    [Fact]
    public void DoorSendsTheUprightBlockToItsPairAndNotBack()
    {
        GameObject far = null;
        var hero = Level(() =>
        {
            Board("S...", "....", "....");
            far = Tile(0, -4, typeof(TransferDoor));
            Tile(6, 0, typeof(TransferDoor)).GetComponent<TransferDoor>().anotherDoor = far;
            far.GetComponent<TransferDoor>().anotherDoor = GameObject.Find("Hero");
        });
        var rl = hero.GetComponent<roll>();
        var material = hero.GetComponentInChildren<MeshRenderer>().material;
        Roll(KeyCode.RightArrow);
        Roll(KeyCode.RightArrow);
        // The block is expected to lose control and switch to a transparent shader, then fade out
        // before it is moved.
        Assert.False(rl.canMove);
        Assert.Equal("Legacy Shaders/Transparent/Diffuse", material.shader.name);
        Assert.True(Engine.Until(() => material.color.a == 0, 0.6f));
        // far sits at y -0.25, so adding 2.25 gives y 2, the centre of an upright block.
        var arrived = far.transform.position + new Vector3(0, 2.25f, 0);
        Engine.Frame();
        Assert.Equal(arrived, hero.transform.position);
        Assert.False(rl.canMove);
        Assert.True(Engine.Until(() => rl.canMove, 0.6f));
        Assert.Equal(1, material.color.a);
        Assert.Equal("Diffuse", material.shader.name);
        Engine.Seconds(1);
        Assert.Equal(arrived, hero.transform.position);
        // The static flag is expected to be back to true once the trip is over.
        Assert.True(TransferDoor.canTransfer);
    }

    /// <summary>
    /// After two rolls the block stands on the mark at 6 and slides one cell right, to (8, 2, 0).
    /// </summary>
    [Fact]
    public void TranslationMarkSlidesTheUprightBlockOneCell()
    {
        var hero = Level(() =>
        {
            Board("S....");
            // Boxes are taken axis-aligned while the block turns, so the mark's trigger lies in the far
            // part of its cell, which the block reaches as it comes upright.
            var mark = Build.Obj("Mark", null, new Vector3(6, 0, 0), typeof(TranslationMark));
            Build.Box(mark, new Vector3(0.7f, 1, 1.6f), true, new Vector3(0.65f, 0, 0));
            mark.GetComponent<TranslationMark>().direct = direction.right;
        });
        Roll(KeyCode.RightArrow);
        Roll(KeyCode.RightArrow);
        Assert.False(hero.GetComponent<roll>().canMove);
        Assert.True(Engine.Until(() => hero.GetComponent<roll>().canMove, 1));
        Assert.Equal(new Vector3(8, 2, 0), hero.transform.position);
        // The slide ends on the row's last tile without reaching the border beyond it.
        Assert.False(hero.GetComponentInChildren<lose>().flag);
        // Rolling left from upright at 8 lays the block over 4 and 6, with its centre at (5, 1,
        // 0).
        Roll(KeyCode.LeftArrow);
        Assert.Equal(new Vector3(5, 1, 0), hero.transform.position);
    }

    /// <summary>
    /// Builds one half of the split block, parked at (100, 1, 100) with gravity off. It has a 2.1
    /// by 2 by 2.1 trigger and a boxCanvas child renderer.
    /// </summary>
    static GameObject Half(string name)
    {
        var g = Build.Obj(name, null, new Vector3(100, 1, 100), typeof(sepHeroRoll), typeof(FXManage), typeof(Animator), typeof(Rigidbody));
        g.tag = "sepHero";
        g.GetComponent<Rigidbody>().useGravity = false;
        Build.Box(g, new Vector3(2.1f, 2, 2.1f), true);
        Build.Obj("boxCanvas", g, default, typeof(MeshRenderer));
        return g;
    }

    /// <summary>
    /// Holds the key only until the half starts rolling, then releases it and waits for the roll to
    /// end plus two frames. This way the key is no longer down when the next step starts.
    /// </summary>
    static void RollHalf(GameObject half, KeyCode key)
    {
        var r = half.GetComponent<sepHeroRoll>();
        Engine.Hold(key);
        Engine.Until(() => r.isrolling);
        Engine.Release(key);
        Engine.Until(() => !r.isrolling);
        Engine.Frame(2);
    }

    /// <summary>Level with a ring at (6, 0) that splits the block into halves at (2, 1, -4) and (6, 1, -4).</summary>
    static GameObject Split(Action<GameObject, GameObject> extra)
    {
        // extra runs after both halves exist but before lose is added to them and before the ring
        // is set up. Tests use it to keep references or add pieces.
        return Level(() =>
        {
            Board("S...", "....", "....");
            var h1 = Half("sepHero1");
            var h2 = Half("sepHero2");
            extra(h1, h2);
            h1.AddComponent<lose>();
            h2.AddComponent<lose>();
            var canvas = Build.UI("UI Canvas", null, typeof(tap));
            Build.UI("Btn_ChangeSepHero", canvas, typeof(changeSepHeroBtn)).SetActive(false);
            var ring = Tile(6, 0, typeof(ring)).GetComponent<ring>();
            ring.sepHero = new List<GameObject> { null, null };
            ring.sepHeroPos = new List<Vector3> { new Vector3(2, 1, -4), new Vector3(6, 1, -4) };
        });
    }

    /// <summary>
    /// The ring at 6 takes the block once it stands there. The block hides within 0.2 s, and by 0.5
    /// s both halves and the switch button show.
    /// </summary>
    [Fact]
    public void RingSplitsTheBlockIntoHalvesThatSwapControlAndRejoin()
    {
        GameObject h1 = null, h2 = null;
        var hero = Split((a, b) => { h1 = a; h2 = b; a.AddComponent<combine>(); });
        var button = GameObject.Find("UI Canvas").transform.Find("Btn_ChangeSepHero").gameObject;
        Roll(KeyCode.RightArrow);
        Roll(KeyCode.RightArrow);
        Engine.Seconds(0.2f);
        Assert.False(hero.activeSelf);
        Assert.False(h1.activeSelf);
        Engine.Seconds(0.3f);
        Assert.True(h1.activeSelf && h2.activeSelf && button.activeSelf);
        Assert.Same(h1, moveButton.objInControl);
        RollHalf(h1, KeyCode.UpArrow);
        // One roll up moves h1 one cell, from z -4 to -2. The move count reads 3: two rolls of the
        // whole block plus this one.
        Assert.Equal(new Vector3(2, 1, -2), h1.transform.position);
        Assert.Equal(3, GameUI.move);

        // An arrow held with the switch key moves neither half.
        Engine.Hold(KeyCode.UpArrow);
        Press(KeyCode.Space);
        Engine.Release(KeyCode.UpArrow);
        Assert.Same(h2, moveButton.objInControl);
        Assert.Equal(3, GameUI.move);
        Engine.Click(button);
        Engine.Frame();
        Assert.Same(h1, moveButton.objInControl);
        GameObject.Find("UI Canvas").SendMessage("OnTap", new TapGesture());
        Engine.Frame();
        Assert.Same(h2, moveButton.objInControl);
        // h2 moves from x 6 to 4, then h1 comes back down to (2, 1, -4). The halves now touch
        // along x and rejoin lying across x 2 and 4, centred at x 3, with five moves counted.
        RollHalf(h2, KeyCode.LeftArrow);
        Press(KeyCode.Space);
        RollHalf(h1, KeyCode.DownArrow);

        Assert.True(hero.activeSelf);
        Assert.False(h1.activeSelf || h2.activeSelf || button.activeSelf);
        Assert.Equal(new Vector3(3, 1, -4), hero.transform.position);
        Assert.Equal(roll.condition.horilie, hero.GetComponent<roll>().con);
        Assert.Same(hero, moveButton.objInControl);
        Assert.Equal(5, GameUI.move);
    }

    /// <summary>
    /// The first roll lays the block over both the near tile at 2 and the cell at 4. The near tile
    /// is expected to sink below -0.98 without losing, and to float back to -0.25 once the block
    /// leaves.
    /// </summary>
    [Fact]
    public void FloatingTileSinksUnderALyingBlockAndDropsAnUprightOne()
    {
        GameObject near = null, far = null;
        var hero = Level(() =>
        {
            Board("S...");
            near = Tile(2, 0, typeof(FloatingCube), typeof(cubeFall), typeof(Rigidbody));
            far = Tile(6, 0, typeof(FloatingCube), typeof(cubeFall), typeof(Rigidbody));
            foreach (var t in new[] { near, far }) t.GetComponent<Rigidbody>().isKinematic = true;
        });
        Roll(KeyCode.RightArrow);
        Engine.Seconds(1);
        Assert.True(near.transform.position.y < -0.98f);
        Assert.False(hero.GetComponentInChildren<lose>().flag);
        Roll(KeyCode.LeftArrow);
        Engine.Seconds(0.5f);
        Assert.Equal(-0.25f, near.transform.position.y);
        // Two rolls leave the block upright on the far tile, which is expected to fall and set the
        // lose flag.
        Roll(KeyCode.RightArrow);
        Roll(KeyCode.RightArrow);
        Assert.True(far.GetComponent<cubeFall>().haveFall);
        Assert.True(hero.GetComponentInChildren<lose>().flag);
        Engine.Seconds(0.2f);
        Assert.True(far.transform.position.y < -0.5f);
    }

    /// <summary>
    /// The lying block covers the orange tile at 2 without setting the flag. Standing upright on
    /// the tile at 6 sets it.
    /// </summary>
    [Fact]
    public void OrangeTileMarksOnlyTheUprightBlock()
    {
        orangeCube orange = null;
        Level(() =>
        {
            Board("S...");
            orange = GameObject.Find("anim_Hero").AddComponent<orangeCube>();
            Tile(2, 0).tag = "orangeCube";
            Tile(6, 0).tag = "orangeCube";
        });
        Roll(KeyCode.RightArrow);
        Engine.Frame(3);
        Assert.False(orange.cube_beginFall);
        Roll(KeyCode.RightArrow);
        Assert.True(orange.cube_beginFall);
    }

    /// <summary>
    /// The cell has a solid box spanning y -0.6 to -0.1. The block rolling right onto it is
    /// expected to clear the static flag within 0.5 s and leave the body moving at 10 along x and
    /// upward faster than 5.
    /// </summary>
    [Fact]
    public void FallingBlockIsPushedAwayFromTheCellItHits()
    {
        var hero = Level(() =>
        {
            Board("S.");
            var cell = Build.Obj("Cell", null, new Vector3(2, -0.25f, 0), typeof(Cube_AddForce));
            Build.Box(cell, new Vector3(2, 0.5f, 2), false, new Vector3(0, -0.1f, 0));
        });
        var body = hero.transform.Find("anim_Hero").GetComponent<Rigidbody>();
        Roll(KeyCode.RightArrow);
        Assert.True(Engine.Until(() => !Cube_AddForce.flag, 0.5f));
        Assert.Equal(10, body.velocity.x);
        Assert.True(body.velocity.y > 5);
    }

    [Fact]
    public void LowCellsStopRenderingAndShakeHandsBackTheRoll()
    {
        var hero = Level(() => Board("S"));
        // AdjustAlpha is expected to keep the renderer on at y -3 and turn it off at -4.1.
        var cell = Build.Obj("Cell", null, new Vector3(0, -3, 4), typeof(MeshRenderer), typeof(AdjustAlpha));
        Engine.Frame(2);
        Assert.True(cell.GetComponent<MeshRenderer>().enabled);
        cell.transform.position = new Vector3(0, -4.1f, 4);
        Engine.Frame();
        Assert.False(cell.GetComponent<MeshRenderer>().enabled);

        var rl = hero.GetComponent<roll>();
        // roll starts disabled, so only hero_shake can turn it back on. That is expected between
        // 0.76 and 0.82 s, after which hero_shake disables itself.
        rl.enabled = false;
        var shake = hero.transform.Find("anim_Hero").gameObject.AddComponent<hero_shake>();
        Engine.Seconds(0.76f);
        Assert.False(rl.enabled);
        Engine.Seconds(0.06f);
        Assert.True(rl.enabled);
        Assert.False(shake.enabled);
    }

    /// <summary>
    /// The second roll is held until roll disables itself, which happens when the block reaches the
    /// ending tile at 6. The door named TransferDoor (2) is then disabled, and AllNeedToHide stays
    /// visible at first.
    /// </summary>
    [Fact]
    public void EndingHoldsTheBlockWhileTheCameraClosesIn()
    {
        GameObject hide = null;
        Camera camera = null;
        var hero = Level(() =>
        {
            Board("S...");
            Build.Obj("TransferDoor (2)", null, new Vector3(0, 0, 30), typeof(TransferDoor));
            hide = Build.Obj("AllNeedToHide");
            var cam = Build.Obj("Main Camera", null, default, typeof(Camera));
            cam.tag = "MainCamera";
            camera = cam.GetComponent<Camera>();
            camera.orthographicSize = 10;
            Tile(6, 0, typeof(GameEndingAnim));
        });
        Roll(KeyCode.RightArrow);
        Engine.Hold(KeyCode.RightArrow);
        Engine.Until(() => !hero.GetComponent<roll>().enabled);
        Engine.Release(KeyCode.RightArrow);
        Assert.False(GameObject.Find("TransferDoor (2)").GetComponent<TransferDoor>().enabled);
        Assert.False(hero.GetComponent<roll>().enabled);
        Assert.True(hide.activeSelf);
        // Within 3 s the group hides, the camera zooms in from size 10 to under 7, and roll is
        // enabled again.
        Assert.True(Engine.Until(() => !hide.activeSelf, 3));
        Assert.True(camera.orthographicSize < 7);
        Assert.True(hero.GetComponent<roll>().enabled);
    }

    /// <summary>
    /// h2 rolls left from (6, 1, -4) onto the door at (4, -4) and is sent to far at (0, -4).
    /// Rolling right then brings it to (2, 1, -4), the cell below h1 at (2, 1, -2). Both halves are
    /// now in one column, so they rejoin lying along z at (2, 1, -3).
    /// </summary>
    [Fact]
    public void HalfTakesADoorAndHalvesInOneColumnRejoinAlongZ()
    {
        GameObject far = null, h1 = null, h2 = null;
        var hero = Split((a, b) =>
        {
            h1 = a;
            h2 = b;
            Build.Obj("Rejoin", null, default, typeof(combineSepHero));
            Button<moveButton>("Btn_Up");
            far = Tile(0, -4, typeof(TransferDoor));
            Tile(4, -4, typeof(TransferDoor)).GetComponent<TransferDoor>().anotherDoor = far;
        });
        Roll(KeyCode.RightArrow);
        Roll(KeyCode.RightArrow);
        Engine.Seconds(0.6f);
        Engine.Click(GameObject.Find("Btn_Up"));
        Engine.Until(() => h1.GetComponent<sepHeroRoll>().isrolling);
        Engine.Until(() => !h1.GetComponent<sepHeroRoll>().isrolling);
        Assert.Equal(new Vector3(2, 1, -2), h1.transform.position);
        Press(KeyCode.Space);
        RollHalf(h2, KeyCode.LeftArrow);
        Assert.True(Engine.Until(() => h2.GetComponent<sepHeroRoll>().canMove, 1.2f));
        // far's y of -0.25 plus 1.25 gives y 1, the centre height of a half.
        Assert.Equal(far.transform.position + new Vector3(0, 1.25f, 0), h2.transform.position);
        RollHalf(h2, KeyCode.RightArrow);
        Assert.True(hero.activeSelf);
        Assert.False(h1.activeSelf || h2.activeSelf);
        Assert.Equal(new Vector3(2, 1, -3), hero.transform.position);
        Assert.Equal(new Vector3(270, 0, 0), hero.transform.eulerAngles);
        Assert.Equal(roll.condition.verlie, hero.GetComponent<roll>().con);
    }
}

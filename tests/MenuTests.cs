/*
 * Checks the menu scenes: the title's timed and click-driven move to level select, and the back
 * and quit controls. It also covers stage unlocking from saved stars, level buttons with their
 * sound, fade and stars, the stage strip and panel, and grid sizing. Each test calls Start with a
 * scene name and a builder, then reads Active for the name of the loaded scene. Engine.Load
 * returns to a scene between cases, and tests change stored values such as currentLevel or
 * win.level before reloading.
 */
using System;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Title, select screens and their buttons.</summary>
public class MenuTests : Play
{
    /// <summary>
    /// Begin is expected to leave the title between 0.16 and 0.26 s after the call.
    /// </summary>
    [Fact]
    public void TitleBeginsAfterADelayAndTheScreenClickFadesAfterOneSecond()
    {
        Image fade = null;
        GameObject title = null;
        Start("BeginMenu", () => { fade = Fade(); title = Build.Obj("Title", null, default, typeof(BeginAndQuit), typeof(ClickToNextScene)); });
        title.GetComponent<BeginAndQuit>().Begin();
        Engine.Seconds(0.16f);
        Assert.Equal("BeginMenu", Active);
        Assert.True(Engine.Until(() => Active == "SelectLevel", 0.1f));

        Engine.Load("BeginMenu");
        // A click right after loading shows no fade. After a one-second wait, two clicks 0.2 s
        // apart bring the fade in above 0.3 alpha. The scene changes within a second, with alpha
        // by then above 0.95.
        Engine.Click(title);
        Engine.Frame();
        Assert.False(fade.gameObject.activeSelf);
        Engine.Seconds(1);
        Engine.Click(title);
        Engine.Seconds(0.2f);
        Engine.Click(title);
        Assert.True(fade.gameObject.activeSelf && fade.color.a > 0.3f);
        Assert.Equal("BeginMenu", Active);
        Assert.True(Engine.Until(() => Active == "SelectLevel", 1));
        Assert.True(fade.color.a > 0.95f);
    }

    [Fact]
    public void BackAndQuitButtons()
    {
        GameObject back = null, quitDialog = null, quit = null;
        Start("SelectLevel", () =>
        {
            back = Build.UI("Back", null, typeof(returntomainmenu), typeof(selectLevelQuit), typeof(HomePageBtn));
            quitDialog = Build.UI("QuitDialog", null);
            quit = Build.UI("Quit", null, typeof(QuitGame), typeof(QuitGameBtn), typeof(GameUI));
            quit.GetComponent<QuitGame>().quitGameObj = quitDialog;
            foreach (var n in new[] { "PausePanel", "losePanel", "menuPanel", "maskPanel" }) Build.UI(n, quit);
        });
        // Each of the three back handlers is called with a null event and must reach BeginMenu
        // within 0.3 s of a fresh load.
        foreach (var back2 in new Action[] { () => back.GetComponent<returntomainmenu>().OnPointerClick(null),
                                             () => back.GetComponent<selectLevelQuit>().OnPointerClick(null),
                                             () => back.GetComponent<HomePageBtn>().OnPointerClick(null) })
        {
            Engine.Load("SelectLevel");
            back2();
            Assert.True(Engine.Until(() => Active == "BeginMenu", 0.3f));
        }
        Engine.Load("SelectLevel");
        // The first Escape press after the load is expected to leave the dialog closed. The second
        // press opens it.
        Engine.Hold(KeyCode.Escape);
        Engine.Frame(2);
        Assert.False(quitDialog.activeSelf);
        Engine.Release(KeyCode.Escape);
        Engine.Hold(KeyCode.Escape);
        Engine.Frame();
        Assert.True(quitDialog.activeSelf);
        Engine.Click(quit);
        Assert.True(Application.quitAsked);
        // The flag is reset so the delayed quit from GameUI can be seen separately. It is expected
        // to be absent at once and present within 0.22 s.
        Application.quitAsked = false;
        quit.GetComponent<GameUI>().quit();
        Assert.False(Application.quitAsked);
        Engine.Seconds(0.22f);
        Assert.True(Application.quitAsked);
    }

    /// <summary>
    /// Builds the background, five stage buttons with their image and button turned off and a Lock
    /// child each, and the LevelOpen object.
    /// </summary>
    static void Stages()
    {
        Build.UI("Image_Bg", null);
        for (int i = 1; i <= 5; i++)
        {
            var stage = Build.UI("Button_Stage" + i, null, typeof(Image), typeof(Button));
            stage.GetComponent<Image>().enabled = stage.GetComponent<Button>().enabled = false;
            Build.UI("Lock", stage, typeof(Image));
        }
        Build.Obj("LevelOpen", null, default, typeof(LevelOpen));
    }

    [Fact]
    public void LevelOpenSumsStarsOpensStagesAndPlacesTheBackground()
    {
        // Levels 1 and 2 hold 3 and 2 stars, giving a sum of 5 at index 1. Level 6's single star
        // gives 1 at index 2, and index 0 stays 0.
        GameInitScript.SetLevelInfo(1, new Level(3, 9));
        GameInitScript.SetLevelInfo(2, new Level(2, 9));
        GameInitScript.SetLevelInfo(6, new Level(1, 9));
        PlayerPrefs.SetInt("currentLevel", 12);
        Start("SelectLevel", Stages);
        Assert.Equal(new[] { 0, 5, 1, 0 }, LevelOpen.bigStageStarNum.GetRange(0, 4));
        var stage = GameObject.Find("Button_Stage5");
        Assert.True(stage.GetComponent<Image>().enabled && stage.GetComponent<Button>().enabled);
        Assert.False(stage.transform.GetChild(0).GetComponent<Image>().enabled);
        // The background's x depends on currentLevel: 1874 with 12 and 2474 with 0.
        Assert.Equal(1874, GameObject.Find("Image_Bg").GetComponent<RectTransform>().anchoredPosition.x);
        PlayerPrefs.SetInt("currentLevel", 0);
        Engine.Load("SelectLevel");
        Assert.Equal(2474, GameObject.Find("Image_Bg").GetComponent<RectTransform>().anchoredPosition.x);
    }

    [Fact]
    public void UnlockedLevelsShowTheirNumberAndLoadLockedOnesDoNot()
    {
        // No level info is set here. Select1 is expected to show its number and load Level1, while
        // Select2 shows its lock and ignores a click.
        Start("SelectLevel", () =>
        {
            foreach (var n in new[] { "1", "2" })
            {
                var button = Build.UI("Select" + n, null, typeof(selectLevel));
                Build.Text("Text", button, n);
                Build.UI("lock", button, typeof(Image));
            }
        });
        var open = GameObject.Find("Select1").transform;
        var locked = GameObject.Find("Select2").transform;
        Assert.False(open.Find("lock").gameObject.activeSelf);
        Assert.True(open.Find("Text").gameObject.activeSelf);
        Assert.False(locked.Find("Text").gameObject.activeSelf);
        Assert.True(locked.Find("lock").gameObject.activeSelf);
        Engine.Click(locked.gameObject);
        Engine.Frame();
        Assert.Equal("SelectLevel", Active);
        Engine.Click(open.gameObject);
        Engine.Frame();
        Assert.Equal("Level1", Active);
    }

    [Fact]
    public void LevelButtonsFadeThenLoadTheirLevelAndShowSavedStars()
    {
        // Level 3 saved with 2 stars lights Image_Star2 and leaves Image_Star3 off.
        GameInitScript.SetLevelInfo(3, new Level(2, 9));
        Image fade = null;
        Start("SelectLevel", () =>
        {
            fade = Fade();
            Build.Audio("buttonclick");
            var button = Button<SelectLevelBtn>("Button_Level3");
            button.useSound = true;
            var stars = Build.UI("Stars", button.gameObject, typeof(LevelLoadStar));
            for (int i = 1; i <= 3; i++) Button<Image>("Image_Star" + i, stars).enabled = false;
            Button<LevelOpenTemp>("Level4");
        });
        var stars3 = GameObject.Find("Stars").transform;
        Assert.True(stars3.Find("Image_Star2").GetComponent<Image>().enabled);
        Assert.False(stars3.Find("Image_Star3").GetComponent<Image>().enabled);
        // The first click plays the sound. The click five frames later shows the fade, and the
        // scene is expected to change only after it, within 0.4 s.
        Engine.Click(GameObject.Find("Button_Level3"));
        Assert.True(GameObject.Find("buttonclick").GetComponent<AudioSource>().isPlaying);
        Engine.Frame(5);
        Engine.Click(GameObject.Find("Button_Level3"));
        Assert.True(fade.gameObject.activeSelf);
        Assert.Equal("SelectLevel", Active);
        Assert.True(Engine.Until(() => Active == "Level3", 0.4f));

        Engine.Load("SelectLevel");
        // LevelOpenTemp is checked the same way, with 15 frames between clicks.
        Engine.Click(GameObject.Find("Level4"));
        Engine.Frame(15);
        Engine.Click(GameObject.Find("Level4"));
        Assert.Equal("SelectLevel", Active);
        Assert.True(Engine.Until(() => Active == "Level4", 0.4f));
    }

    [Fact]
    public void StageStripPullsBothWaysAndStagePanelNamesAndSwings()
    {
        GameObject right = null, left = null, cubes = null, panel = null;
        // win.level 7 gives small stage 2 and big stage Ⅱ. A reload with 10 gives small stage 5,
        // still in Ⅱ.
        win.level = 7;
        Start("SelectLevel", () =>
        {
            cubes = Build.Obj("LevelCubes");
            right = Build.UI("Right_Btn", null, typeof(PullLevelCubeBtn));
            left = Build.UI("Left_Btn", null, typeof(PullLevelCubeBtn));
            panel = Build.UI("StagePanel", null, typeof(StagePanelInit), typeof(Animator), typeof(LevelBgAnimBtn));
            panel.GetComponent<LevelBgAnimBtn>().currentBigStage = 2;
            Build.Text("Text_SmallStage", panel);
            Build.Text("Text_BigStage", panel);
        });
        // Two right clicks three frames apart take the strip to x -20, and one left click brings
        // it back to 0.
        Engine.Click(right);
        Engine.Frame(3);
        Engine.Click(right);
        Assert.True(Engine.Until(() => cubes.transform.position.x == -20, 2));
        Engine.Click(left);
        Assert.True(Engine.Until(() => cubes.transform.position.x == 0, 2));

        Assert.Equal("2", panel.transform.Find("Text_SmallStage").GetComponent<Text>().text);
        Assert.Equal("Ⅱ", panel.transform.Find("Text_BigStage").GetComponent<Text>().text);
        win.level = 10;
        Engine.Load("SelectLevel");
        Assert.Equal("5", panel.transform.Find("Text_SmallStage").GetComponent<Text>().text);
        Assert.Equal("Ⅱ", panel.transform.Find("Text_BigStage").GetComponent<Text>().text);
        // Clicking the panel turns it about y, and it settles back to zero rotation within 1.2 s.
        // The animator state then reads 2, the currentBigStage set in the builder.
        Engine.Click(panel);
        Engine.Seconds(0.2f);
        Assert.NotEqual(0, panel.transform.eulerAngles.y);
        Engine.Seconds(1);
        Assert.Equal(Vector3.zero, panel.transform.eulerAngles);
        Assert.Equal("2", panel.GetComponent<Animator>().state);
    }

    [Fact]
    public void GridFitsFourCellsAcrossTheView()
    {
        GameObject cell = null;
        Start("SelectLevel", () =>
        {
            var view = Build.UI("View", null, typeof(adjustGrid));
            view.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 400);
            var content = Build.UI("GridContent", view, typeof(GridLayoutGroup));
            cell = Build.UI("Cell", content, typeof(adjustScale));
        });
        // The 600-wide view split four ways gives 150 by 150 cells. The content's right offset is
        // expected at 2400, and the cell keeps unit scale.
        Assert.Equal(150, GameObject.Find("GridContent").GetComponent<GridLayoutGroup>().cellSize.x);
        Assert.Equal(150, GameObject.Find("GridContent").GetComponent<GridLayoutGroup>().cellSize.y);
        Assert.Equal(2400, GameObject.Find("GridContent").GetComponent<RectTransform>().offsetMax.x);
        Assert.Equal(Vector3.one, cell.transform.localScale);
    }
}

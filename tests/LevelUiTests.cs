/*
 * Checks the level's UI scripts and smaller components. Each case builds its scene through Build,
 * clicks, presses keys and advances frames through Host.Engine, then reads back panels, texts,
 * sprites, sounds, Time.timeScale and the active scene. Static state that the scripts read when
 * they start, such as win.level, GameUI.move, VictoryAnim.starNum and saved level records, is set
 * before the scene loads.
 */
using System;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>The in-level UI and the small parts.</summary>
public class LevelUiTests : Play
{
    /// <summary>
    /// Builds Level1 and then the extra objects a case needs, so the scripts under test start along
    /// with the level.
    /// </summary>
    static GameObject Level1(Action extra) => Level(() => { Build.Level1(); extra(); });
    static GameObject Front => GameObject.Find("FrontUI Canvas");
    /// <summary>
    /// Looked up on each use, so it follows the current scene. Transform.Find reaches the panel
    /// even while it is inactive.
    /// </summary>
    static GameObject PausePanel => Front.transform.Find("PausePanel").gameObject;

    [Fact]
    public void GameUIHidesItsPanelsAndTheMenuShowsThem()
    {
        Level(Build.Level1);
        var ui = Front.GetComponent<GameUI>();
        // GameUI hides its lose, menu and mask panels at start. Menu shows the menu and mask
        // panels, and returnToGame hides both.
        Assert.All(new[] { "losePanel", "menuPanel", "maskPanel" }, n => Assert.False(ui.transform.Find(n).gameObject.activeSelf));
        ui.Menu();
        Assert.True(ui.panel.activeSelf && ui.maskPanel.activeSelf);
        ui.returnToGame();
        Assert.False(ui.panel.activeSelf || ui.maskPanel.activeSelf);
    }

    [Fact]
    public void PauseStopsTimeUntilResumedAndEscapeWorksOnlyBeforeTheWin()
    {
        Level1(() =>
        {
            Button<PausePanel>("Btn_Pause", Front);
            var root = Button<PausePanel>("PausePanel_Root", PausePanel);
            Button<ReturnToGmaeBtn>("Btn_Return", root.gameObject);
        });
        var blur = GameObject.Find("UICamera").GetComponent<Blur>();
        // The pause panel opens late: it is still hidden after 2 frames, then shown with the blur
        // after 5 more, and time stops.
        Engine.Click(GameObject.Find("Btn_Pause"));
        Engine.Frame(2);
        Assert.False(PausePanel.activeSelf);
        Engine.Frame(5);
        Assert.True(PausePanel.activeSelf && blur.enabled);
        Assert.Equal(0, Time.timeScale);
        // Return hides the panel and the blur and restores timeScale 1.
        Engine.Click(GameObject.Find("Btn_Return"));
        Assert.False(PausePanel.activeSelf || blur.enabled);
        Assert.Equal(1, Time.timeScale);

        // Escape pauses, and pressing it again resumes.
        Press(KeyCode.Escape, 2);
        Assert.True(PausePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Press(KeyCode.Escape);
        Assert.Equal(1, Time.timeScale);
        // Once the four winning rolls have landed, Escape no longer opens the pause panel.
        foreach (var k in new[] { KeyCode.RightArrow, KeyCode.RightArrow, KeyCode.DownArrow, KeyCode.DownArrow }) Roll(k);
        Engine.Frame();
        Engine.Hold(KeyCode.Escape);
        Engine.Frame();
        Assert.False(PausePanel.activeSelf);
    }

    [Fact]
    public void RestartBackAndNextLoadTheirScenes()
    {
        Start("Level1", () =>
        {
            Button<ReGameBtn>("Again");
            Button<ReturnToSelectLevel>("Back");
            Button<NextLevel_Btn>("Next");
        });
        win.level = 1;
        GameUI.move = 7;
        Time.timeScale = 0;
        var again = GameObject.Find("Again");
        Engine.Click(again);
        // Again reloads Level1, which destroys the old button, resets the move count and restarts
        // time.
        Assert.True(Engine.Until(() => !again, 0.3f));
        Assert.Equal("Level1", Active);
        Assert.Equal(0, GameUI.move);
        Assert.Equal(1, Time.timeScale);
        Engine.Frame();
        Time.timeScale = 0;
        Engine.Click(GameObject.Find("Back"));
        Assert.True(Engine.Until(() => Active == "SelectLevel", 0.3f));
        // Back switches to SelectLevel and stores the level just left, 1, as currentLevel.
        Assert.Equal(1, PlayerPrefs.GetInt("currentLevel"));
        Assert.Equal(1, Time.timeScale);

        // Next after level 1 loads Level2, and after level 5 returns to SelectLevel. Both set
        // ShowGuide.show.
        foreach (var (level, next) in new[] { (1, "Level2"), (5, "SelectLevel") })
        {
            Engine.Load("Level1");
            win.level = level;
            ShowGuide.show = false;
            Engine.Click(GameObject.Find("Next"));
            Assert.True(ShowGuide.show);
            Assert.True(Engine.Until(() => Active == next, 0.3f));
        }
    }

    [Fact]
    public void SoundButtonMutesEverySoundAndSwapsItsSprite()
    {
        Level1(() =>
        {
            var sound = Button<Image>("Btn_Sound", PausePanel);
            sound.gameObject.AddComponent<SoundBtn>();
            Build.Audio("BgSound", "buttonclick");
            var controller = Build.Obj("Audio Controller", null, default, typeof(SoundController));
            Build.Obj("Effect", controller, default, typeof(AudioSource));
        });
        // The three sources, including Effect under the Audio Controller, must mute and unmute
        // together.
        var sources = new[] { "BgSound", "buttonclick", "Effect" }.Select(n => GameObject.Find(n).GetComponent<AudioSource>()).ToList();
        var button = PausePanel.transform.Find("Btn_Sound").gameObject;
        Assert.Equal("openSound", button.GetComponent<Image>().sprite.name);
        // Each click toggles mute and swaps the sprite between openSound and closeSound.
        Engine.Click(button);
        Assert.All(sources, s => Assert.True(s.mute));
        Assert.Equal("closeSound", button.GetComponent<Image>().sprite.name);
        Engine.Click(button);
        Assert.All(sources, s => Assert.False(s.mute));
        Assert.Equal("openSound", button.GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void MoveModeSwitchesBetweenArrowButtonsAndSwipesThatBothRoll()
    {
        var hero = Level1(() =>
        {
            Button<Image>("Btn_ChangeMoveMode", PausePanel)
                .gameObject.AddComponent<ChangeMoveModeBtn>();
            var arrows = Build.UI("MoveBtn", null);
            Button<moveButton>("Btn_Right", arrows);
            Build.Obj("FingerGestures", null, default, typeof(FingerGestures), typeof(swipe), typeof(MoveModeController));
        });
        var mode = PausePanel.transform.Find("Btn_ChangeMoveMode").gameObject;
        var fingers = GameObject.Find("FingerGestures");
        // Arrow mode at start: ArrowKey sprite and gestures off. Btn_Right rolls the block from
        // standing at x 0 to lying at x 3.
        Assert.Equal("ArrowKey", mode.GetComponent<Image>().sprite.name);
        Assert.False(fingers.GetComponent<FingerGestures>().enabled);
        Engine.Click(GameObject.Find("Btn_Right"));
        Engine.Until(() => roll.isrolling);
        Engine.Until(() => !roll.isrolling);
        Assert.Equal(new Vector3(3, 1, 0), hero.transform.position);

        // Switching to swipes hides the arrow buttons (GameObject.Find gives null for an inactive
        // object), turns gestures on and shows the Sliding sprite.
        Engine.Click(mode);
        Assert.Null(GameObject.Find("MoveBtn"));
        Assert.True(fingers.GetComponent<FingerGestures>().enabled);
        Assert.Equal("Sliding", mode.GetComponent<Image>().sprite.name);
        // A left swipe sent as OnSwipe rolls the block from lying at x 3 back to standing at (0,
        // 2, 0).
        fingers.SendMessage("OnSwipe", new SwipeGesture { Direction = FingerGestures.SwipeDirection.Left });
        Engine.Until(() => roll.isrolling);
        Engine.Until(() => !roll.isrolling);
        Assert.Equal(new Vector3(0, 2, 0), hero.transform.position);
        Engine.Click(mode);
        Assert.NotNull(GameObject.Find("MoveBtn"));
    }

    [Fact]
    public void GuidePopsInStoppingTimeAndItsPagesSlideOneAtATime()
    {
        Start("Level1", () =>
        {
            var panel = Build.UI("GuidePanel_Root", Build.UI("Guide", null, typeof(ShowGuide)));
            Button<PageChangeBtn>("Btn_PageUp", panel);
            Button<PageChangeBtn>("Btn_PageDown", panel).gameObject.SetActive(false);
            Button<PageChange>("Pages", panel).pageNum = 2;
        });
        var guide = GameObject.Find("Guide");
        var pages = GameObject.Find("Pages").GetComponent<RectTransform>();
        var up = GameObject.Find("Btn_PageUp");
        // The guide stops time as soon as the level starts, and its panel reaches full scale by
        // 0.7 s.
        Assert.Equal(0, Time.timeScale);
        Engine.Seconds(0.7f);
        Assert.Equal(Vector3.one, guide.transform.Find("GuidePanel_Root").localScale);
        // With pageNum 2 there is one slide to make. Two clicks on page up leave the pages one
        // page over, at x -910, hide page up and show page down.
        Engine.Click(up);
        Engine.Click(up);
        Engine.Seconds(0.3f);
        Assert.Equal(-910, pages.anchoredPosition.x);
        Assert.False(up.activeSelf);
        Assert.True(guide.transform.Find("GuidePanel_Root/Btn_PageDown").gameObject.activeSelf);

        // Closing the guide hides it within 0.7 s and restores time. After a reload Find gives
        // null, which holds whether the guide is inactive or absent.
        guide.GetComponent<ShowGuide>().ControlGuide();
        Engine.Seconds(0.7f);
        Assert.False(guide.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Engine.Load("Level1");
        Assert.Null(GameObject.Find("Guide"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void VictoryPanelEventsShowButtonsStepsAndTheTrialPanelOnce()
    {
        // Level 5 is saved with 7 as its least steps before the victory scene starts, so the panel
        // reads that record.
        GameInitScript.SetLevelInfo(5, new Level(2, 7));
        win.level = 5;
        VictoryAnim.starNum = 2;
        Start("Level5", () =>
        {
            Build.Audio("StarBackSound", "BtnBackSound");
            var root = Build.UI("VictoryPanel_Root", null);
            var panel = Build.UI("VictoryPanel", root, typeof(Animator), typeof(StopAnim));
            Build.Text("Text_YourLeastSteps", panel);
            Build.UI("ShiWan", root).SetActive(false);
        });
        var panel = GameObject.Find("VictoryPanel");
        // Animation event 1 leaves the animator's state alone, and event 2 starts ButtonAppear.
        panel.SendMessage("StopPlayAnim", 1);
        Assert.Null(panel.GetComponent<Animator>().state);
        panel.SendMessage("StopPlayAnim", 2);
        Assert.Equal("ButtonAppear", panel.GetComponent<Animator>().state);
        panel.SendMessage("ShowLeastSteps");
        Assert.Equal("您在当前关卡的最少步数: 7", Shown("Text_YourLeastSteps"));
        panel.SendMessage("PlayStarAudio");
        panel.SendMessage("PlayBtnBackAudio");
        Assert.True(GameObject.Find("StarBackSound").GetComponent<AudioSource>().isPlaying);
        Assert.True(GameObject.Find("BtnBackSound").GetComponent<AudioSource>().isPlaying);
        // The trial panel opens on the first ShowShiWanPanel only. Once hidden, a second call
        // leaves it hidden.
        panel.SendMessage("ShowShiWanPanel");
        var shiwan = GameObject.Find("VictoryPanel_Root").transform.Find("ShiWan").gameObject;
        Assert.True(shiwan.activeSelf);
        shiwan.SetActive(false);
        panel.SendMessage("ShowShiWanPanel");
        Assert.False(shiwan.activeSelf);
    }

    [Fact]
    public void TrialPanelShowsOnceFourLevelsAreSaved()
    {
        // With four saved levels, GameController_Temp shows the trial panel on the first
        // SelectLevel. Loading that scene again leaves the panel hidden.
        for (int i = 1; i <= 4; i++) GameInitScript.SetLevelInfo(i, new Level(1, 30));
        GameObject panel = null;
        Start("SelectLevel", () =>
        {
            panel = Build.UI("shiwan_panel", null);
            panel.SetActive(false);
            Build.Obj("Trial", null, default, typeof(GameController_Temp)).GetComponent<GameController_Temp>().shiwan_panel = panel;
        });
        Assert.True(panel.activeSelf);
        Engine.Load("SelectLevel");
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void ButtonsPlayTheClickAndBounce()
    {
        Start("SelectLevel", () =>
        {
            Build.Audio("buttonclick");
            var empty = Button<EmptyBtn>("Empty");
            empty.useSound = empty.useScaleChange = true;
            Build.UI("Plain", null, typeof(Button), typeof(buttonSound));
        });
        var click = GameObject.Find("buttonclick").GetComponent<AudioSource>();
        // An EmptyBtn with sound and scale change and a plain Button with buttonSound each play
        // the click and scale to 1.05, then return to 1 after 0.1 s.
        foreach (var name in new[] { "Empty", "Plain" })
        {
            click.Stop();
            var button = GameObject.Find(name);
            Engine.Click(button);
            Assert.True(click.isPlaying);
            Assert.Equal(1.05f, button.transform.localScale.x, 4);
            Engine.Seconds(0.1f);
            Assert.Equal(1, button.transform.localScale.x, 4);
        }
        // The pointer leaving the button does not disable it.
        Engine.Exit(GameObject.Find("Plain"));
        Assert.True(GameObject.Find("Plain").GetComponent<Button>().enabled);
    }

    [Fact]
    public void SmallParts()
    {
        GameInitScript.SetLevelInfo(2, new Level(3, 11));
        win.level = 2;
        Start("Level2", () =>
        {
            Build.Text("Blink", null).gameObject.AddComponent<UIBlink>();
            Build.UI("Shake", null, typeof(panelShake));
            Build.Text("Fps", null).gameObject.AddComponent<FPS>();
            Build.Obj("Settings", null, default, typeof(SetFPS), typeof(DontDestroy));
            var bar = Build.UI("Bar", null, typeof(Slider), typeof(LoadingBar));
            Build.Text("Text_Per", bar);
            Build.Text("Steps", null).gameObject.AddComponent<test>();
        });
        // panelShake starts the panel above y 40 and settles it at 0 within 0.3 s.
        Engine.Seconds(0.1f);
        var shake = GameObject.Find("Shake").transform;
        Assert.True(shake.position.y > 40);
        Engine.Seconds(0.2f);
        Assert.Equal(0, shake.position.y, 3);
        // UIBlink sets the text's alpha to the absolute sine of 2.5 times the real time.
        Assert.Equal(Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup * 2.5f)), GameObject.Find("Blink").GetComponent<Text>().color.a, 4);
        // After one second FPS shows 50, and SetFPS has set the target frame rate to 60.
        Engine.Seconds(1);
        Assert.Equal(50, float.Parse(Shown("Fps")), 0);
        Assert.Equal(60, Application.targetFrameRate);
        // SetLoadingPercentage(45) sets the slider to 0.45 and the label to 45%.
        GameObject.Find("Bar").GetComponent<LoadingBar>().SetLoadingPercentage(45);
        Assert.Equal(0.45f, GameObject.Find("Bar").GetComponent<Slider>().value);
        Assert.Equal("45%", Shown("Text_Per"));
        // test shows level 2's saved least steps, 11.
        Assert.Equal("Your Least Steps: 11", Shown("Steps"));
        // On a scene change the DontDestroy object survives and the loading bar does not.
        Engine.Load("Level1");
        Assert.NotNull(GameObject.Find("Settings"));
        Assert.Null(GameObject.Find("Bar"));
    }
}

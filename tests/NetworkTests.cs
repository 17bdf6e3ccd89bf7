/*
 * Exercises the game's networking against local servers. Serve writes files into the test's own
 * save folder and starts a WebServer on that folder, and each test stores the server's address in
 * PlayerPrefs before the game sends anything. Replies arrive asynchronously, so Wait pumps engine
 * frames with short sleeps until a condition holds. The tests cover WebController.Send with GET,
 * POST and a failing path, the verification-code button copying the phone field, and the bundle
 * updater, which downloads into publish/vc and stalls at a listed bundle the server lacks.
 */
using System;
using System.IO;
using System.Threading;
using Host;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The web request and the asset update, against servers on 127.0.0.1.</summary>
public class NetworkTests : Play
{
    /// <summary>
    /// Polls up to tries times, each pumping one frame and sleeping 10 ms, so 500 tries give
    /// roughly five seconds; the final check counts a condition that first held after the last
    /// frame.
    /// </summary>
    static bool Wait(Func<bool> condition, int tries = 500)
    {
        for (int i = 0; i < tries && !condition(); i++)
        {
            Engine.Frame();
            Thread.Sleep(10);
        }
        return condition();
    }

    /// <summary>
    /// The files land under the per-test save folder set by Play, so each test serves only its own
    /// files and Dispose deletes them.
    /// </summary>
    static WebServer Serve(params (string name, string body)[] files)
    {
        var folder = Path.Combine(Application.persistentDataPath, "served");
        Directory.CreateDirectory(folder);
        foreach (var (name, body) in files) File.WriteAllText(Path.Combine(folder, name), body);
        return new WebServer(folder);
    }

    [Fact]
    public void SendGetsAndPostsToTheServerSettingAndTheLoginReplyParses()
    {
        using var server = Serve(("login", "{\"status\":1,\"data\":{\"token\":\"t1\",\"highestLevel\":3,\"levels\":{\"2\":{\"star\":3,\"least_step\":20}}}}"));
        PlayerPrefs.SetString("server", server.Address);
        string got = null, posted = null, missed = null;
        WebController.Send("/missing", null, s => missed = s);
        WebController.Send("/login", null, s => got = s);
        var form = new WWWForm();
        form.AddField("phone", "13800000000");
        WebController.Send("/login", form, s => posted = s);
        // A GET and a POST to the same served file both return its body, so the two replies must
        // match.
        Assert.True(Wait(() => got != null && posted != null));
        Assert.Equal(got, posted);
        // A request that fails, sent first, calls back nothing.
        Assert.False(Wait(() => missed != null, 50));
        var reply = JsonConvert.DeserializeObject<LoginInfoJson>(got);
        Assert.Equal(1, reply.status);
        Assert.Equal(3, reply.data.highestLevel);
        // The levels object keyed "2" is read back as the entry at key 2.
        Assert.Equal(20, reply.data.levels[2].least_step);
    }

    [Fact]
    public void VerifyCodeButtonCopiesThePhoneField()
    {
        Start("BeginMenu", () =>
        {
            var button = Button<GetVerifCodeBtn>("Btn_GetCode");
            button.Input_phoneNum = Button<InputField>("Input_Phone");
            button.Input_phoneNum.text = "13800000000";
        });
        Engine.Click(GameObject.Find("Btn_GetCode"));
        Assert.Equal("13800000000", GetVerifCodeBtn.phoneNum);
    }

    [Fact]
    public void UpdateDownloadsEveryListedBundleAndStopsShortOfAMissingOne()
    {
        // Each version.txt line pairs a bundle name with its body's length: 5 for "aaaaa", 3 for
        // "bbb".
        using var server = Serve(("version.txt", "a.bundle 5\nb.bundle 3\n"), ("a.bundle", "aaaaa"), ("b.bundle", "bbb"));
        PlayerPrefs.SetString("updateUrl", "http://" + server.Address);
        Start("BeginMenu", () =>
        {
            var panel = Build.UI("UpdatePanel", null);
            Build.Text("Text", panel, "有新版本");
            Build.UI("Btn_No", panel);
            Build.UI("Btn_Exit", panel).SetActive(false);
            Build.UI("Btn_Update", panel, typeof(BeginUpdateBtn));
        });
        // Loaded again, as returning to the menu does: the updater of the first load is gone with it.
        Engine.Load("BeginMenu");
        var panel = GameObject.Find("UpdatePanel").transform;
        Engine.Click(GameObject.Find("Btn_Update"));
        // The click hides both choice buttons at once, before any download finishes.
        Assert.False(panel.Find("Btn_Update").gameObject.activeSelf || panel.Find("Btn_No").gameObject.activeSelf);
        Assert.Equal("正在更新，请稍后", Shown("Text"));
        Assert.True(Wait(() => Shown("Text") == "更新完成"));
        Assert.True(panel.Find("Btn_Exit").gameObject.activeSelf);
        var folder = Path.Combine(Application.persistentDataPath, "publish", "vc");
        Assert.Equal("aaaaa", File.ReadAllText(Path.Combine(folder, "a.bundle")));
        Assert.Equal("bbb", File.ReadAllText(Path.Combine(folder, "b.bundle")));

        // c.bundle is listed but never written to the served folder, so its download fails.
        File.AppendAllText(Path.Combine(Application.persistentDataPath, "served", "version.txt"), "c.bundle 4\n");
        Engine.Load("BeginMenu");
        string failed = null;
        // Subscribes after the reload, so the handler attaches to the updater of the freshly
        // loaded menu.
        newx.GameUpdater.instance.OnOneFailed += info => failed = info.bundleName;
        Engine.Click(GameObject.Find("Btn_Update"));
        Assert.True(Wait(() => failed != null));
        // One more frame lets the failure's effects run before the text and the exit button are
        // checked.
        Engine.Frame();
        Assert.Equal("c.bundle", failed);
        Assert.Equal("正在更新，请稍后", Shown("Text"));
        Assert.False(GameObject.Find("UpdatePanel").transform.Find("Btn_Exit").gameObject.activeSelf);
    }
}

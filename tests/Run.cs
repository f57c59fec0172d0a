/*
 * Shared helpers for the tests: one ApiServer serves every media and image URL for the whole run,
 * Reset and Scene restore the shared statics, and the remaining members find, click and read scene
 * objects by hierarchy path through UnityHost. Store writes downloads.json and placeholder media
 * files into the current cache directory, so it must run after Reset has chosen that directory.
 * Test parallelization is disabled for the assembly, so tests that change these statics run one at
 * a time.
 */
using System;
using System.IO;
using System.Reflection;
using com.galrinex.vr.tools;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene the way the example host does, on fresh statics and a fresh download store.</summary>
public static class Run
{
    /// <summary>
    /// A single server for the whole test run; Media URLs and the image URLs written by Store all
    /// point at it.
    /// </summary>
    static readonly ApiServer server = new ApiServer(ApiServer.FreePort(), 64 * 1024).Start();
    public static string Api { get { return server.Url; } }

    /// <summary>The device's settings as the settings file gives them, and an empty download store.</summary>
    public static void Reset()
    {
        UnityHost.LoadScene("none");
        Content.targetSceneID = 0;
        (UnityTools.scene, UnityTools.glasses, UnityTools.testPhone, UnityTools.finished) = (0, "2", false, false);
        // A new GUID directory on each call, so stores written by earlier tests are not seen.
        UnityTools.cacheDir = Path.Combine(Path.GetTempPath(), "vrplayer-tests", Guid.NewGuid().ToString("N"));
    }

    public static void Scene(string name)
    {
        UnityHost.LoadScene("none");
        // Clears the private static instance field of ObjectStateCtrl by reflection, so state
        // recorded by an earlier scene does not carry into this one.
        typeof(ObjectStateCtrl).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        FanBtnPanDuan.huancun = FanBtnPanDuan.xiangqing = UnityHost.quit = false;
        Host.Start(name, Api);
    }

    /// <summary>Content as HaiShiBoFang leaves it for the player scenes.</summary>
    public static void Play(string scene, string vid, int defi = 0)
    {
        Content.currentURL = Media(vid, "sd");
        (Content.sdURL, Content.hdURL, Content.udURL, Content.currentDefi) = (Media(vid, "sd"), Media(vid, "hd"), Media(vid, "uhd"), defi);
        Scene(scene);
    }

    public static string Media(string vid, string quality) { return Api + "media/" + vid + "_" + quality + ".mp4"; }
    /// <summary>
    /// Fails with the path in the message if the click is not taken, then advances one frame so the
    /// click's handlers run before the next step.
    /// </summary>
    public static void Click(string path, float value = 0) { Assert.True(UnityHost.Click(path, value), "click " + path); Host.Frames(1); }
    public static void Wait(float seconds) { Host.Wait(seconds); }
    public static GameObject Go(string path) { return UnityHost.Find(path); }
    public static T Get<T>(string path) where T : class { return UnityHost.Find(path).GetComponent<T>(); }
    public static string Text(string path) { return Get<UnityEngine.UI.Text>(path).text; }
    /// <summary>
    /// Uses activeInHierarchy, so an object counts as hidden when any of its parents is inactive.
    /// </summary>
    public static bool Active(string path) { return Go(path).activeInHierarchy; }
    public static MediaPlayerCtrl Player { get { return Get<MediaPlayerCtrl>("Player"); } }

    public const string Home = "Canvas/Panel", List = "Canvas/Panel (1)", Detail = "Canvas/Panel (2)", Saved = "Canvas/HuanCunYe";

    /// <summary>Writes a download store of n entries, entry i in state states[i % states.Length].</summary>
    public static string[] Store(int n, params int[] states)
    {
        Directory.CreateDirectory(UnityTools.cacheDir);
        string[] urls = new string[n];
        string json = "[";
        for (int i = 0; i < n; i++)
        {
            // Video ids go 1011, 1021, 1031 and so on, ten apart.
            urls[i] = Media((1011 + i * 10).ToString(), "sd");
            string local = Path.Combine(UnityTools.cacheDir, "v" + i + ".mp4");
            File.WriteAllText(local, "duration=20000 width=3840 height=1920\n");
            // Every entry is written with pecent 40 and speed 8, which the download panel shows as
            // 40% and 8k/s.
            json += (i > 0 ? "," : "") + "{\"url\":\"" + urls[i] + "\",\"title\":\"t" + i + "\",\"image\":\"" + Api + "img/x.png\",\"localurl\":\""
                + local + "\",\"curState\":" + states[i % states.Length] + ",\"pecent\":40,\"speed\":8,\"current\":1,\"total\":2}";
        }
        File.WriteAllText(Path.Combine(UnityTools.cacheDir, "downloads.json"), json + "]");
        return urls;
    }
}

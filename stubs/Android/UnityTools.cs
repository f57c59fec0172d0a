// Stand-in for the app's Android side (the Java class com.galrinex.vr.tools.UnityTools), which
// can't be had here: device and launch values from a settings file, play times read from the
// media, and a download store in a cache folder that reports progress with UnitySendMessage.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using com.unity3d.player;
using UnityEngine;

namespace com.galrinex.vr.tools
{
    public static class UnityTools
    {
        /// <summary>The settings file; VRPLAYER_ANDROID_SETTINGS names another.</summary>
        public static string SettingsPath = Environment.GetEnvironmentVariable("VRPLAYER_ANDROID_SETTINGS")
            ?? Path.Combine(AppContext.BaseDirectory, "Android", "settings.json");

        public static string platform, deviceID, appVersion, packageName, token, glasses, cacheDir;
        public static bool testPhone;
        public static int openAngle, scene;
        public static string[] playUrl;
        public static bool finished;

        static readonly HttpClient client = new HttpClient();
        static readonly object store = new object();
        static readonly Dictionary<string, CancellationTokenSource> transfers = new Dictionary<string, CancellationTokenSource>();
        static List<Entry> entries;

        public class Entry
        {
            public string url { get; set; }
            public string title { get; set; }
            public string image { get; set; }
            public string localurl { get; set; }
            public int curState { get; set; }
            public int pecent { get; set; }
            public int speed { get; set; }
            public long current { get; set; }
            public long total { get; set; }
        }

        static UnityTools()
        {
            JsonElement s = JsonDocument.Parse(File.ReadAllText(SettingsPath)).RootElement;
            platform = s.GetProperty("platform").GetString();
            deviceID = s.GetProperty("deviceID").GetString();
            appVersion = s.GetProperty("appVersion").GetString();
            packageName = s.GetProperty("packageName").GetString();
            token = s.GetProperty("token").GetString();
            glasses = s.GetProperty("glasses").GetString();
            cacheDir = Path.Combine(AppContext.BaseDirectory, s.GetProperty("cacheDir").GetString());
            testPhone = s.GetProperty("testPhone").GetBoolean();
            openAngle = s.GetProperty("openAngle").GetInt32();
            scene = s.GetProperty("scene").GetInt32();
            playUrl = s.GetProperty("playUrl").EnumerateArray().Select(e => e.GetString()).ToArray();
        }

        public static string getPlatform() { return platform; }
        public static string getDeviceID() { return deviceID; }
        public static string getAppversion() { return appVersion; }
        public static string getPackagename() { return packageName; }
        public static string getToken() { return token; }
        public static bool TestPhone() { return testPhone; }
        public static int getOpenangle() { return openAngle; }
        public static string getGlasses() { return glasses; }
        public static int getSence() { return scene; }
        public static string[] getPlayUrl() { return playUrl; }

        /// <summary>The media's duration in ms, 0 when it cannot be read.</summary>
        public static int getPlayTime(string url) { return PlaceholderMedia.Read(url)?[0] ?? 0; }

        public static void finishUnity(AndroidJavaObject activity) { finished = true; }

        static List<Entry> Entries()
        {
            string file = Path.Combine(cacheDir, "downloads.json");
            if (entries == null || entriesFile != file)
            {
                entriesFile = file;
                entries = File.Exists(file) ? JsonSerializer.Deserialize<List<Entry>>(File.ReadAllText(file)) : new List<Entry>();
            }
            return entries;
        }
        static string entriesFile;

        static void Save()
        {
            Directory.CreateDirectory(cacheDir);
            File.WriteAllText(entriesFile, JsonSerializer.Serialize(entries));
        }

        static void Report(Entry e, int state)
        {
            lock (store) { e.curState = state; Save(); }
            UnityPlayer.UnitySendMessage("HuanCunYe", "ShuaXin", e.url + "H_U_3D" + state + "H_U_3D" + e.pecent + "H_U_3D" + e.speed);
        }

        public static void startDownLoad(string url, string title, string imgurl, string vid, int zxd)
        {
            Entry e;
            lock (store)
            {
                e = Entries().FirstOrDefault(x => x.url == url);
                if (e == null)
                {
                    e = new Entry { url = url, title = title, image = imgurl, localurl = Path.Combine(cacheDir, Path.GetFileName(new Uri(url).LocalPath)) };
                    entries.Add(e);
                }
            }
            Transfer(e);
        }

        public static void pauseDownLoad(string url)
        {
            Entry e;
            lock (store)
            {
                e = Entries().FirstOrDefault(x => x.url == url);
                if (e == null) return;
                if (transfers.Remove(url, out CancellationTokenSource cts)) cts.Cancel();
            }
            Report(e, 4);
        }

        /// <summary>Takes the transfer up again from its start.</summary>
        public static void continueDownLoad(string url)
        {
            Entry e;
            lock (store) e = Entries().FirstOrDefault(x => x.url == url);
            if (e != null) Transfer(e);
        }

        static void Transfer(Entry e)
        {
            CancellationTokenSource cts = new CancellationTokenSource();
            lock (store)
            {
                if (transfers.Remove(e.url, out CancellationTokenSource old)) old.Cancel();
                transfers[e.url] = cts;
            }
            Report(e, 1);
            Task.Run(async () =>
            {
                try
                {
                    if (e.image.StartsWith("http"))
                    {
                        string thumb = Path.ChangeExtension(e.localurl, ".png");
                        File.WriteAllBytes(thumb, await client.GetByteArrayAsync(e.image, cts.Token));
                        e.image = thumb;
                        Report(e, 1);
                    }
                    using HttpResponseMessage r = await client.GetAsync(e.url, HttpCompletionOption.ResponseHeadersRead, cts.Token);
                    r.EnsureSuccessStatusCode();
                    e.total = r.Content.Headers.ContentLength ?? 0;
                    e.current = 0;
                    using Stream from = await r.Content.ReadAsStreamAsync(cts.Token);
                    using (FileStream to = File.Create(e.localurl))
                    {
                        byte[] buffer = new byte[4096];
                        Stopwatch clock = Stopwatch.StartNew();
                        int n;
                        while ((n = await from.ReadAsync(buffer, cts.Token)) > 0)
                        {
                            to.Write(buffer, 0, n);
                            e.current += n;
                            e.pecent = e.total > 0 ? (int)(e.current * 100 / e.total) : 0;
                            e.speed = (int)(e.current / 1024 / Math.Max(clock.Elapsed.TotalSeconds, 0.001));
                            cts.Token.ThrowIfCancellationRequested();
                            Report(e, 1);
                        }
                    }
                    lock (store) transfers.Remove(e.url);
                    e.pecent = 100;
                    Report(e, 3);
                }
                catch (OperationCanceledException) { }
                catch (Exception)
                {
                    lock (store) transfers.Remove(e.url);
                    Report(e, 2);
                }
            });
        }

        public static string getLocalCatch(string anything)
        {
            lock (store) return JsonSerializer.Serialize(Entries());
        }

        /// <summary>The local path of that URL's entry, "" when it has none.</summary>
        public static string isLoading(string url)
        {
            lock (store) return Entries().FirstOrDefault(x => x.url == url)?.localurl ?? "";
        }
    }
}

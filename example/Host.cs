// The example host: does Unity's part for the scenes (Scenes.cs) and reads typed commands, one a
// line. Start: dotnet run --project example [scene]. VRPLAYER_API names the service's base URL;
// unset, the stubs' ApiServer is started in-process on 127.0.0.1.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using com.galrinex.vr.tools;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Each simulated frame advances time by 0.05 s, so one second of scene time is 20 frames.
    /// Frames also sleeps for this long after each step, which keeps scene time close to wall-clock
    /// time.
    /// </summary>
    public const float DeltaTime = 0.05f;
    static ApiServer server;
    /// <summary>
    /// The pixel distance between the two fingers of the pinch command. It starts at 300 and
    /// carries over from one pinch command to the next, so a series of pinches adds up.
    /// </summary>
    static float spread = 300;

    public static void Main(string[] args)
    {
        // With no argument, the "Start" scene is loaded.
        Start(args.Length > 0 ? args[0] : "Start");
        string line;
        // Reading stops in three cases: the app ends (UnityHost.quit or UnityTools.finished),
        // standard input runs out, or a line reads "quit" once trimmed.
        while (!Ended && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Console.Write(Command(line));
        // server is set only when Start launched the in-process ApiServer. When VRPLAYER_API was
        // given, there is nothing to stop.
        server?.Stop();
    }

    /// <summary>Points JieKo.HostName at the service, registers the scenes and loads the first one.</summary>
    public static void Start(string scene, string api = null)
    {
        // An explicit api argument takes precedence over the environment variable. An empty value
        // from either one falls through to the in-process server.
        api = api ?? Environment.GetEnvironmentVariable("VRPLAYER_API");
        if (string.IsNullOrEmpty(api))
        {
            server = new ApiServer(ApiServer.FreePort()).Start();
            api = server.Url;
        }
        // The scenes' request code appends its route to JieKo.HostName (PinDaoLieBiao posts to
        // HostName + "/app2/videoset/get-list"), so every request becomes a query on index.php
        // under the service URL.
        JieKo.HostName = api + "index.php?r=";
        Scenes.Register();
        UnityHost.LoadScene(scene);
        // Running one frame here means the loaded scene has already been stepped once before the
        // first command is read.
        Frames(1);
    }

    public static bool Ended { get { return UnityHost.quit || UnityTools.finished; } }

    /// <summary>Runs frames at the fixed deltaTime, paced in real time.</summary>
    public static void Frames(int count)
    {
        // The loop stops early once Ended turns true, so a scene that quits partway through a
        // batch runs no further frames.
        for (int i = 0; i < count && !Ended; i++)
        {
            UnityHost.Step(DeltaTime);
            // The sleep matches DeltaTime: (int)(0.05 * 1000) = 50 ms.
            Thread.Sleep((int)(DeltaTime * 1000));
        }
    }

    /// <summary>
    /// The frame count is the seconds divided by 0.05, rounded. For example, Wait(1) runs 20 frames
    /// and Wait(0.3) runs 6. Any wait under 0.025 s rounds to 0 frames, so nothing happens.
    /// </summary>
    public static void Wait(float seconds) { Frames((int)Math.Round(seconds / DeltaTime)); }

    /// <summary>Carries out one command and gives back what it prints.</summary>
    public static string Command(string line)
    {
        // The line is split at most once. w[0] is the command word and arg is everything after it,
        // spaces included.
        string[] w = line.Trim().Split(' ', 2);
        string arg = w.Length > 1 ? w[1] : "";
        // Every space-separated token of arg is parsed with the invariant culture. A token that
        // does not parse becomes 0 and keeps its position, so "drag 10 -5" gives {10, -5} and
        // "drag x 3" gives {0, 3}.
        float[] n = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries)
            .Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0).ToArray();
        switch (w[0])
        {
            case "click":
                string[] parts = arg.Split(' ');
                // A final token that parses as a number makes the command a slider click, but only
                // when there is more than one word. For example, "click PlayerUI/Seek 0.5" sets
                // path "PlayerUI/Seek" and value 0.5. "click Canvas/Panel (1)/Item0" keeps the
                // whole argument as the path, because "(1)/Item0" is not a number.
                bool slider = parts.Length > 1 && float.TryParse(parts[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value);
                string path = slider ? string.Join(" ", parts.Take(parts.Length - 1)) : arg;
                if (!UnityHost.Click(path, slider ? n[^1] : 0)) return "nothing to click at " + path + "\n";
                Frames(1);
                return "";
            case "key":
                string[] k = arg.Split(' ');
                // The number of frames defaults to 1. The key stays held for that many frames, and
                // exactly that many frames are then run.
                int frames = k.Length > 1 ? int.Parse(k[1]) : 1;
                UnityHost.Press(k[0], frames);
                Frames(frames);
                return "";
            case "drag": UnityHost.SetMouse(n[0], n[1]); Frames(1); return "";
            case "touch":
                // A single moving touch at (960, 540) with the given delta, applied for one frame.
                UnityHost.SetTouches(new Touch { phase = TouchPhase.Moved, position = new Vector2(960, 540), deltaPosition = new Vector2(n[0], n[1]) });
                Frames(1);
                return "";
            case "pinch":
                // The two touches sit spread apart, centred on x = 960, and each moves half of the
                // change outward. For example, with spread 300, "pinch 40" makes spread 340 and
                // places the touches at x = 790 and 1130 with deltas -20 and +20. A negative value
                // moves them inward.
                spread += n[0];
                UnityHost.SetTouches(
                    new Touch { phase = TouchPhase.Moved, position = new Vector2(960 - spread / 2, 540), deltaPosition = new Vector2(-n[0] / 2, 0) },
                    new Touch { phase = TouchPhase.Moved, position = new Vector2(960 + spread / 2, 540), deltaPosition = new Vector2(n[0] / 2, 0) });
                Frames(1);
                return "";
            case "tap": UnityHost.SetTouches(new Touch { phase = TouchPhase.Ended, position = new Vector2(960, 540) }); Frames(1); return "";
            case "send":
                // The argument is split into at most three parts, so the message, the last part,
                // may contain spaces. Leaving it out sends null. The message is only queued, so
                // the frame that follows is what delivers it.
                string[] s = arg.Split(' ', 3);
                com.unity3d.player.UnityPlayer.UnitySendMessage(s[0], s[1], s.Length > 2 ? s[2] : null);
                Frames(1);
                return "";
            // With no number given, the wait is 1 second (20 frames).
            case "wait": Wait(n.Length > 0 ? n[0] : 1); return "";
            case "show": return Show(arg);
            case "scene": return Application.loadedLevelName + "\n";
            case "": return "";
            default: return "unknown command: " + w[0] + "\n";
        }
    }

    /// <summary>Each active object under path with what a person would see of it, then the GUI labels.</summary>
    public static string Show(string path = "")
    {
        StringBuilder sb = new StringBuilder();
        // Walk prints one line per object, indented two spaces per level of depth, and then
        // recurses into the children in order.
        void Walk(GameObject go, int depth)
        {
            // An inactive object is skipped together with its whole subtree.
            if (!go.activeInHierarchy) return;
            sb.Append(new string(' ', depth * 2)).Append(go.name).Append(" pos").Append(go.transform.position);
            // Rotation is printed only when some Euler angle is non-zero, which keeps unrotated
            // objects on a short line.
            if (go.transform.rotation.eulerAngles is Vector3 r && (r.x != 0 || r.y != 0 || r.z != 0)) sb.Append(" rot").Append(r);
            foreach (Component c in go.GetComponents())
            {
                switch (c)
                {
                    // The colour is added only when its red channel is below 1.
                    case Text t: sb.Append(" text=\"").Append(t.text).Append('"'); if (t.color.r < 1) sb.Append(" color=").Append(t.color); break;
                    case Toggle t: sb.Append(t.isOn ? " [on]" : " [off]"); break;
                    case Button b: sb.Append(b.enabled ? " button" : " button(disabled)"); break;
                    case RawImage i: sb.Append(" picture=").Append(i.texture?.name ?? "none"); break;
                    // An Image without a sprite matches no case and prints nothing, as the Image
                    // under each button made by Scenes.Btn does.
                    case Image i when i.sprite != null: sb.Append(" sprite=").Append(i.sprite.name); break;
                    case MeshRenderer m: sb.Append(" texture=").Append(m.material.mainTexture?.name ?? "none"); break;
                    case Slider sl: sb.Append(" slider=").Append(sl.value.ToString("0.###", CultureInfo.InvariantCulture)); break;
                    case Camera cam: sb.Append(" fov=").Append(cam.fieldOfView); break;
                    case MediaPlayerCtrl p: sb.Append(" media=").Append(p.GetCurrentState()).Append(' ').Append(p.GetSeekPosition()).Append('/').Append(p.GetDuration()).Append(" ms ").Append(p.url); break;
                }
            }
            sb.Append('\n');
            for (int i = 0; i < go.transform.childCount; i++) Walk(go.transform.GetChild(i).gameObject, depth + 1);
        }
        // An empty path walks every root object, meaning each object with no parent. ToList copies
        // the roots into a new list before walking them.
        if (path == "") foreach (GameObject go in UnityHost.Objects.Where(o => o.transform.parent == null).ToList()) Walk(go, 0);
        else if (UnityHost.Find(path) is GameObject root) Walk(root, 0);
        // The GUI labels are appended in every case, whatever path was given.
        foreach (string label in UnityHost.labels) sb.Append("label: ").Append(label).Append('\n');
        return sb.ToString();
    }
}

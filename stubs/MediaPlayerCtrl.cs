// Stand-in for the movie plug-in's MediaPlayerCtrl, which can't be had here. It plays the stubs'
// placeholder media, a file whose first line reads "duration=MS width=W height=H", on the frame
// clock: READY on load, PLAYING at the next Update, END with OnEnd at the duration.
using System;
using System.IO;
using System.Net.Http;
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    public enum MEDIAPLAYER_STATE { NOT_READY, READY, END, PLAYING, PAUSED, STOPPED, ERROR }
    public delegate void VideoEnd();
    public VideoEnd OnEnd;

    MEDIAPLAYER_STATE state = MEDIAPLAYER_STATE.NOT_READY;
    int[] media;
    float position;
    public float volume = 1;
    public string url { get; private set; }

    public void Load(string url)
    {
        this.url = url;
        position = 0;
        media = PlaceholderMedia.Read(url);
        state = media == null ? MEDIAPLAYER_STATE.ERROR : MEDIAPLAYER_STATE.READY;
    }

    void Update()
    {
        if (state == MEDIAPLAYER_STATE.READY) state = MEDIAPLAYER_STATE.PLAYING;
        else if (state == MEDIAPLAYER_STATE.PLAYING)
        {
            position += Time.deltaTime * 1000;
            if (position >= media[0])
            {
                position = media[0];
                state = MEDIAPLAYER_STATE.END;
                OnEnd?.Invoke();
            }
        }
    }

    public void Play()
    {
        if (media == null) return;
        if (state == MEDIAPLAYER_STATE.END) position = 0;
        state = MEDIAPLAYER_STATE.PLAYING;
    }

    public void Pause() { if (state == MEDIAPLAYER_STATE.PLAYING) state = MEDIAPLAYER_STATE.PAUSED; }
    public void SeekTo(int iSeek) { if (media != null) position = Math.Max(0, Math.Min(iSeek, media[0])); }
    public void UnLoad() { media = null; position = 0; state = MEDIAPLAYER_STATE.NOT_READY; }
    public void SetVolume(float fVolume) { volume = fVolume; }
    public int GetDuration() { return media == null ? 0 : media[0]; }
    public int GetSeekPosition() { return (int)position; }
    public int GetCurrentSeekPercent() { return media == null ? 0 : 100; }
    public int GetVideoWidth() { return media == null ? 0 : media[1]; }
    public int GetVideoHeight() { return media == null ? 0 : media[2]; }
    public MEDIAPLAYER_STATE GetCurrentState() { return state; }
}

/// <summary>Reads the first line of a placeholder media file: duration (ms), width and height.</summary>
public static class PlaceholderMedia
{
    static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

    /// <summary>From http(s), file://, an absolute path, or else a path under StreamingAssets/; null when unreadable.</summary>
    public static int[] Read(string url)
    {
        try
        {
            string line;
            if (url.StartsWith("http://") || url.StartsWith("https://"))
            {
                // A synchronous send on the frame's thread, which waits for no pool thread.
                using HttpResponseMessage r = client.Send(new HttpRequestMessage(HttpMethod.Get, url), HttpCompletionOption.ResponseHeadersRead);
                if (!r.IsSuccessStatusCode) return null;
                using StreamReader reader = new StreamReader(r.Content.ReadAsStream());
                line = reader.ReadLine();
            }
            else
            {
                string path = url.StartsWith("file://") ? new Uri(url).LocalPath
                    : Path.IsPathRooted(url) ? url : Path.Combine(Application.streamingAssetsPath, url);
                using StreamReader reader = new StreamReader(path);
                line = reader.ReadLine();
            }
            string[] v = line.Split(' ');
            return new[] { int.Parse(v[0].Substring(9)), int.Parse(v[1].Substring(6)), int.Parse(v[2].Substring(7)) };
        }
        catch (Exception) { return null; }
    }
}

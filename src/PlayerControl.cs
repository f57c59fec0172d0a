/*
 * Wraps the MediaPlayerCtrl on the same object behind a static instance set in Awake, so UI
 * scripts can load, play, pause, seek and query the video. It also caches the video length in
 * milliseconds. Callers either supply the length with setDuration or read it once from the player
 * with getDurationBySelfMediaPlayer. The progress methods divide by that cached value. Times from
 * the player are milliseconds, but SeekToSpecifyTime takes seconds.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    private MediaPlayerCtrl mediaplayer;
    public static PlayerControl instance;
    private int videoDuration = 0;

    void Awake()
    {
        instance = this;
        mediaplayer = GetComponent<MediaPlayerCtrl>();
    }

    public string m_getPlayState()
    {
        // Callers compare this string against state names such as PLAYING, READY, NOT_READY and
        // ERROR.
        return mediaplayer.GetCurrentState().ToString();
    }

    public MediaPlayerCtrl.MEDIAPLAYER_STATE GetPlayerState()
    {
        return mediaplayer.GetCurrentState();
    }

    public void m_Load(string url)
    {
        mediaplayer.Load(url);
    }

    public void m_Unload()
    {
        mediaplayer.UnLoad();
    }

    public void m_Play()
    {
        mediaplayer.Play();
    }

    public void m_Pause()
    {
        mediaplayer.Pause();
    }

    public void m_SeekTo(int iseek)
    {
        mediaplayer.SeekTo(iseek);
    }

    public int getVideoWidth()
    {
        return mediaplayer.GetVideoWidth();
    }

    public int getVideoHeight()
    {
        return mediaplayer.GetVideoHeight();
    }

    /// <summary>
    /// 获取视频总长度
    /// </summary>
    public int getDuration()
    {
        // Returns the cached value. It is 0 until setDuration or getDurationBySelfMediaPlayer has
        // run.
        return videoDuration;
    }

    public void setDuration(int duration)
    {
        videoDuration = duration;
    }

    /// <summary>
    /// 获得视频总长度
    /// </summary>
    public int getDurationBySelfMediaPlayer()
    {
        // Overwrites the cached length with whatever the player reports right now.
        videoDuration = mediaplayer.GetDuration();
        return videoDuration;
    }

    /// <summary>
    /// 获得视频总长度(mm:ss)
    /// </summary>
    public string getDurationString()
    {
        // For example, 125000 ms gives 125 s, hour 0, minute 2 and sec 5, which formats as
        // "02:05".
        int second = (int)(videoDuration * 0.001f);
        int hour = second / 3600;
        int minute = (second - hour * 3600) / 60;
        int sec = second - hour * 3600 - minute * 60;
        string str = minute > 9 ? minute.ToString() : "0" + minute.ToString();
        str += ":";
        str += sec > 9 ? sec.ToString() : "0" + sec.ToString();

        return str;
    }

    /// <summary>
    /// 获取当前视频播放位置
    /// </summary>
    public int getSeekPosition()
    {
        return mediaplayer.GetSeekPosition();
    }

    /// <summary>
    /// 获得当前视频播放位置(mm:ss)
    /// </summary>
    public string getSeekPositionString()
    {
        int hour = 0;
        int minute = 0;
        int second = 0;

        // The same mm:ss result is built by carrying instead: 125 s becomes minute 2 and second 5.
        second = (int)(mediaplayer.GetSeekPosition() * 0.001f);
        if (second >= 60)
        {
            minute = second / 60;
            second = second % 60;
        }
        if (minute >= 60)
        {
            hour = minute / 60;
            minute = minute % 60;
        }

        string str = minute > 9 ? minute.ToString() : "0" + minute.ToString();
        str += ":";
        str += second > 9 ? second.ToString() : "0" + second.ToString();

        return str;
    }

    public float getSeekProgress()
    {
        // A zero length returns 0 instead of dividing. Otherwise, position 30000 of a 120000 ms
        // video gives 0.25.
        if (0 == videoDuration)
            return 0;
        else
            return (float)getSeekPosition() / videoDuration;
    }

    public void setSeekProgress(float iseek)
    {
        // This is the inverse of getSeekProgress: 0.25 of a 120000 ms video seeks to 30000.
        mediaplayer.SeekTo((int)(iseek * videoDuration));
    }

    public void SeekToSpecifyTime(int time)
    {
        // time is in seconds, so 90 seeks to 90000 ms.
        mediaplayer.SeekTo(time * 1000);
    }

    public float getCurrentSeekPercent()
    {
        // Scales the player's percentage to a 0–1 fraction, so 50 becomes 0.5.
        return mediaplayer.GetCurrentSeekPercent() * 0.01f;
    }

    public void setVolume(float vol)
    {
        mediaplayer.SetVolume(vol);
    }
}

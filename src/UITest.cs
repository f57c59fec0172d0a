/*
 * A test screen for MediaPlayerCtrl. Each frame, four labels show the duration, the playback
 * position, the buffered percentage and the player state. The buttons load fixed test URLs, unload
 * the video, or jump forward from the current position.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITest : MonoBehaviour {
    public Text t1, t2, t3, t4, t5;
    public MediaPlayerCtrl playerCtrl;

    void Start () {
	
	}
	
	void Update () {
        t1.text = "长度-GetDuration(): " + playerCtrl.GetDuration();
        t2.text = "当前播放长度-GetSeekPosition(): " + playerCtrl.GetSeekPosition();
        t3.text = "缓存百分比-GetCurrentSeekPercent(): " + playerCtrl.GetCurrentSeekPercent();
        t4.text = "播放状态-GetCurrentState(): " + playerCtrl.GetCurrentState();
	}

    public void load()
    {
        playerCtrl.Load("http://cdn.video.example/import%2F20160311%2Fhd%2Fzxgy1220160308.mp4");
    }
    public void play()
    {
        playerCtrl.Load("http://live.stream.example/live/test.m3u8");
    }
    public void pause()
    {
        playerCtrl.Load("http://xxxx/live/test.m3u8");
    }
    public void unload()
    {
        playerCtrl.UnLoad();
    }

    public void seek5s()
    {
        // The position is in milliseconds, so this jumps 5 seconds past the current position.
        playerCtrl.SeekTo(playerCtrl.GetSeekPosition() + 5000);
    }

    public void play1()
    {
        playerCtrl.Load("http://cdn.video.example/import%2F20160311%2Fhd%2Fzxgy1220160308.mp4");
    }

    public void play2()
    {
        playerCtrl.Load("http://cdn.video.example/import%2F20160412%2Fsd%2Fmeinvyujia20160412.mp4");
    }
}

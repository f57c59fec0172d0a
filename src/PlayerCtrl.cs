/*
 * A second thin wrapper over the sibling MediaPlayerCtrl, with its own static instance set in
 * Awake. Unlike PlayerControl it caches no length: duration and progress are read from the player
 * on each call. Its time strings include hours.
 */
using UnityEngine;

public class PlayerCtrl : MonoBehaviour 
{
	private MediaPlayerCtrl mediaplayer;
    public static PlayerCtrl instance;

    void Awake()
    {
        instance = this;
        mediaplayer = GetComponent<MediaPlayerCtrl>();
    }
	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}
	public string m_PlayState()
	{
		// Returns the enum name of the player state, for comparison with names such as PLAYING.
		return mediaplayer.GetCurrentState().ToString();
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
    /// <summary>
    /// Loads the URL and starts playing in one call.
    /// </summary>
    public void m_Play(string url)
    {
        mediaplayer.Load(url);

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
	
	public int getDuration()
	{
        return mediaplayer.GetDuration();
	}
	
	public string getDurationString()
	{
        // hh:mm:ss example: 3725000 ms gives 3725 s, hour 1, minute 2 and sec 5, which formats as
        // "01:02:05".
        int second = (int)(mediaplayer.GetDuration() * 0.001f);
		int hour=second /3600;
		int minute= ( second - hour*3600 ) / 60 ;
		int sec=second - hour*3600 - minute*60;
		string str="";
        // Values above 9 are printed without padding, so 100 hours prints as "100".
        str += hour > 9 ? hour.ToString() : "0" + hour.ToString();
		str+=":";
        str += minute > 9 ? minute.ToString() : "0" + minute.ToString();
		str+=":";
        str += sec > 9 ? sec.ToString() : "0" + sec.ToString();
		return str;
	}
	
	
	public int getSeekPosition()
	{
        return mediaplayer.GetSeekPosition();
	}
	
	public string getSeekPositionString()
	{
        int second = (int)(mediaplayer.GetSeekPosition() * 0.001f);
		int hour=second /3600;
		int minute= ( second - hour*3600 ) / 60 ;
		int sec=second - hour*3600 - minute*60;

        string str = "";
        str += hour > 9 ? hour.ToString() : "0" + hour.ToString();
        str += ":";
        str += minute > 9 ? minute.ToString() : "0" + minute.ToString();
        str += ":";
        str += sec > 9 ? sec.ToString() : "0" + sec.ToString();
		return str;
	}

    public float getSeekProgress()
    {
        // The fraction of the video played: 30000 of 120000 ms gives 0.25.
        return (float)getSeekPosition() / getDuration();
    }

	public int getCurrentSeekPercent()
	{
        // Returns the player's raw percentage, not the 0–1 fraction that PlayerControl gives.
        return mediaplayer.GetCurrentSeekPercent();
	}

    public void setVolume(float vol)
    {
        mediaplayer.SetVolume(vol);
    }
}

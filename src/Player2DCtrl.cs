using UnityEngine;
using UnityEngine.UI;

public class Player2DCtrl : MonoBehaviour
{
    public Button btnPlayback;
    private MediaPlayerCtrl mediaPlayer;
    private string videoUrl = string.Empty;

    void Start()
    {
	    mediaPlayer = transform.GetComponent<MediaPlayerCtrl>();
        videoUrl = NBAPlayerCtrl.instance.selectedCard.videoUrl;
    }

    /// <summary>
    /// OnEnable runs before Start on first activation. mediaPlayer is still null then, so nothing
    /// loads.
    /// </summary>
    private void OnEnable()
    {
        if (null != btnPlayback)
        {
            btnPlayback.enabled = false;
        }
        if (null != mediaPlayer)
        {
            mediaPlayer.Load(videoUrl);
            mediaPlayer.OnEnd += VideoEnd;
        }
    }

    void VideoEnd()
    {
        // Hiding this object runs OnDisable, which unloads the player, before the button is
        // re-enabled.
        gameObject.SetActive(false);
        if (null != btnPlayback)
        {
            btnPlayback.enabled = true;
        }
    }

    private void OnDisable()
    {
        mediaPlayer.UnLoad();
    }
}

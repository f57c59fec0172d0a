/*
 * Plays the selected card's video through a MediaPlayerCtrl on the same object. The playback
 * button stays disabled while the clip runs. When the clip ends, the object hides itself and
 * enables the button. Disabling detaches the end handler and unloads the clip.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player2DCtrl : MonoBehaviour
{
    public Button btnPlayback;
    private MediaPlayerCtrl mediaPlayer;
    private string videoUrl = string.Empty;

    void Awake()
    {
	    mediaPlayer = transform.GetComponent<MediaPlayerCtrl>();
    }

    /// <summary>
    /// Loads the selected card's clip on every activation.
    /// </summary>
    private void OnEnable()
    {
        if (null != btnPlayback)
        {
            btnPlayback.enabled = false;
        }
        if (null != mediaPlayer)
        {
            videoUrl = NBAPlayerCtrl.instance.selectedCard.videoUrl;
            mediaPlayer.Load(videoUrl);
            // Subscribed on each enable and removed in OnDisable, so VideoEnd is attached once per
            // activation.
            mediaPlayer.OnEnd += VideoEnd;
        }
    }

    void VideoEnd()
    {
        gameObject.SetActive(false);
        if (null != btnPlayback)
        {
            btnPlayback.enabled = true;
        }
    }

    private void OnDisable()
    {
        mediaPlayer.OnEnd -= VideoEnd;
        mediaPlayer.UnLoad();
    }
}

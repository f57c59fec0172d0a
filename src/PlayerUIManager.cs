/*
 * Runs the playback screen. Start loads the current URL from Content and shows labels for the
 * definitions that have URLs. It then asks an Android helper class for the camera field of view
 * and the video length, and uses the player's own duration when that length is 0. Each frame,
 * Update copies the player state into the elapsed time, progress bar, play-button sprite and
 * loading overlay. It keeps retrying the duration until it is known, and it unloads and leaves
 * once playback is within 2 seconds of the end.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerUIManager : MonoBehaviour
{
    public static PlayerUIManager instance;
    float vol = 0;

    public string currentURL;

    public Text text_pastime;
    public Text text_totaltime;
    public Text text_sd;
    public Text text_hd;
    public Text text_ud;

    public Button btn_back;
    public Button btn_play;
    public Button btn_vol_up;
    public Button btn_vol_down;

    public Slider progress_bar;

    public Sprite spr_play;
    public Sprite spr_pause;

    public Canvas canvas_loading;

    public Slider ctrlSlider;

    public GameObject camera;
    private Quaternion rot;
    private float mouseX, mouseY, mouseZ;

    private int totalTime;

    void Start()
    {
        // instance is assigned only in Start, not in Awake.
        instance = this;
        // InitDefinition uses PlayerControl.instance, which PlayerControl sets in its Awake. Awake
        // runs before any Start.
        InitDefinition();
        //獲取openangle值
        int openangle = 60;
        AndroidJavaClass Tools = new AndroidJavaClass("com.galrinex.vr.tools.UnityTools");
        // The helper's value overrides the default of 60 as the camera's field of view.
        openangle = Tools.CallStatic<int>("getOpenangle");
        camera.GetComponent<Camera>().fieldOfView = openangle;

        // The helper's length is handled as milliseconds, like the player's own values. A result
        // of 0 means it has none.
        totalTime = Tools.CallStatic<int>("getPlayTime", currentURL);
        if (0 == totalTime)
        {
            totalTime = PlayerControl.instance.getDurationBySelfMediaPlayer();
        }
        else
        {
            PlayerControl.instance.setDuration(totalTime);
        }
        // Releases the Java class reference after both calls are done.
        Tools.Dispose();
        text_totaltime.text = ConvertTimeInt2Str(totalTime);
        // vol is only stored here. The player first receives it on a volume button press, which
        // applies it with a 0.1 step.
        vol = 0.3f;
    }

    void Update()
    {
        text_pastime.text = PlayerControl.instance.getSeekPositionString();
        progress_bar.value = PlayerControl.instance.getSeekProgress();

        // The play state is compared by its enum name string from m_getPlayState.
        if (PlayerControl.instance.m_getPlayState() == "PLAYING")
        {
            btn_play.GetComponent<Image>().sprite = spr_pause;

            LoadingUIManager.Instance.Play();
        }
        else
        {
            btn_play.GetComponent<Image>().sprite = spr_play;
        }
        if ((PlayerControl.instance.m_getPlayState() == "NOT_READY") || (PlayerControl.instance.m_getPlayState() == "READY"))
        {
            // Ready is called every frame while the video loads, which keeps the overlay
            // animating.
            LoadingUIManager.Instance.Ready();
        }
        if (PlayerControl.instance.m_getPlayState() == "ERROR")
        {
            LoadingUIManager.Instance.Error();
        }

        // A duration still unknown at Start is read again once the player knows it.
        if (0 == totalTime)
        {
            totalTime = PlayerControl.instance.getDurationBySelfMediaPlayer();
            text_totaltime.text = ConvertTimeInt2Str(totalTime);
        }
        // Leaves the player when within 2 s of the end. This check runs every frame, once the
        // duration is known.
        if (0 != totalTime && PlayerControl.instance.getSeekPosition() >= PlayerControl.instance.getDuration() - 2000)
        {
            OnBackClick();
        }
    }

    public void OnPlayClick()
    {
        if (PlayerControl.instance.m_getPlayState() == "PLAYING")
        {
            PlayerControl.instance.m_Pause();
        }
        else
        {
            PlayerControl.instance.m_Play();
        }
    }

    public void UIVolUP()
    {
        vol += 0.1f;
        PlayerControl.instance.setVolume(vol);
    }

    public void UIVolDown()
    {
        vol -= 0.1f;
        PlayerControl.instance.setVolume(vol);
    }

    public void OpenCtrlPanel()
    {
    }

    public void CloseCtrlPanel()
    {

    }

    public void OnBackClick()
    {
        PlayerControl.instance.m_Unload();
        // targetSceneID 0 returns to the Card scene. Any other value quits the application.
        if (Content.targetSceneID == 0)
        {
            Application.LoadLevel("Card");
        }
        else
        {
            Application.Quit();
        }
    }

    public void InitDefinition()
    {
        currentURL = Content.currentURL;
        PlayerControl.instance.m_Load(currentURL);
        Debug.Log("url:" + currentURL);
        text_ud.gameObject.SetActive(false);
        text_hd.gameObject.SetActive(false);
        text_sd.gameObject.SetActive(false);
        // Each definition label appears only when its URL is non-empty.
        if (Content.udURL != string.Empty)
        {
            text_ud.gameObject.SetActive(true);
        }
        if (Content.hdURL != string.Empty)
        {
            text_hd.gameObject.SetActive(true);
        }
        if (Content.sdURL != string.Empty)
        {
            text_sd.gameObject.SetActive(true);
        }
    }

    public void OnDefinitionChanged(int defi)
    {
        // Choosing the current definition does nothing, so the video is not reloaded.
        if (defi == Content.currentDefi)
        {
            return;
        }
        switch (defi)
        {
            case 0:
                PlayerControl.instance.m_Load(Content.sdURL);
                Content.currentDefi = 0;
                break;
            case 1:
                PlayerControl.instance.m_Load(Content.hdURL);
                Content.currentDefi = 1;
                break;
            case 2:
                PlayerControl.instance.m_Load(Content.udURL);
                Content.currentDefi = 2;
                break;
            // Unknown values fall back to standard definition, 0.
            default:
                PlayerControl.instance.m_Load(Content.sdURL);
                Content.currentDefi = 0;
                break;
        }
    }

    private string ConvertTimeInt2Str(int time)
    {
        int hour = 0;
        int minute = 0;
        int second = 0;

        // For example, 83000 ms gives 83 s, then minute 1 and second 23, which formats as "01:23".
        second = (int)(time * 0.001f);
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

    public void SeekVideo()
    {
        // Returns early when no slider is assigned. The slider value is read as a 0–1 fraction of
        // the cached duration.
        if (null == ctrlSlider)
        {
            return;
        }

        float seek = ctrlSlider.value;
        PlayerControl.instance.setSeekProgress(seek);
    }
}

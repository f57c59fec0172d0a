/*
 * Runs the non-VR playback overlay. It shows the label for the current definition, swaps the
 * control-mode button icon, and hides or shows the top and bottom bars. When a single touch ends,
 * or when P is pressed, the bars toggle by sliding on y between ±700 and ±800 scaled units.
 * Positions are scaled against a 1920×1080 reference that is measured once in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NormalModeUIManager : MonoBehaviour {
    public RectTransform topbar;
    public RectTransform bottombar;
    public Button btn_back;
    public Button btn_play;
    public Button btn_mode;
    public Slider progress;
    public Text text_progress;
    public Text text_definition;
    public Sprite spr_play;
    public Sprite spr_pause;
    public Sprite spr_hand;
    public Sprite spe_gyroscope;

    public bool isHide = false;
    public bool isAuto = true;

    public float scaleX, scaleY;

	void Start () {
        // On a 1280×720 screen scaleY is 0.6667, so the bars move between about 466.7 and 533.3.
        scaleY = Screen.height/1080f;
        scaleX = Screen.width/1920f;
        OnDefinitionChanged();
	}
	

	void Update () {
        // Only a single finger lifting toggles the bars, and so does each press of P.
        if ((Input.touchCount == 1) && (Input.GetTouch(0).phase == TouchPhase.Ended))
        {
            OnTouchScreen();
        }
        if (Input.GetKeyDown(KeyCode.P))
        {
            OnTouchScreen();
        }
	}
    void OnGUI()
    {
        // Prints the touch phase on screen during the frame in which a single touch ends.
        if ((Input.touchCount == 1) && (Input.GetTouch(0).phase == TouchPhase.Ended))
        {
            GUI.Label(new Rect(0, 0, 500, 200), Input.GetTouch(0).phase.ToString());
        }
    }
    public void OnPlayModeChanged()
    {

    }

    public void OnDefinitionChanged()
    {
        // Content.currentDefi is 0 for standard, 1 for high and 2 for ultra definition. Any other
        // value shows the high-definition label.
        switch (Content.currentDefi)
        {
            case 0:
                text_definition.text = "标清";
                break;
            case 1:
                text_definition.text = "高清";
                break;
            case 2:
                text_definition.text = "超清";
                break;
            default:
                text_definition.text = "高清";
                break;
        }
    }

    public void OnCtrlModeChanged()
    {
        // Each call flips isAuto. Leaving auto shows the gyroscope sprite, and returning to auto
        // shows the hand sprite.
        if (isAuto)
        {
            btn_mode.image.sprite = spe_gyroscope;
            isAuto = false;
        }
        else
        {
            btn_mode.image.sprite = spr_hand;
            isAuto = true;
        }
    }

    public void OnTouchScreen()
    {
        // isHide true means the bars sit at ±800, farther out than the shown position of ±700.
        if (isHide)
        {
            topbar.DOLocalMoveY(scaleY * 700, 0.5f, false);
            bottombar.DOLocalMoveY(-scaleY * 700, 0.5f, false);
            isHide = false;
        }
        else
        {
            topbar.DOLocalMoveY(scaleY * 800, 0.5f, false);
            bottombar.DOLocalMoveY(-scaleY * 800, 0.5f, false);
            isHide = true;
        }
    }

}

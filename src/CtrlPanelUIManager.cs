/*
 * Slides a control panel between an open spot at local x -35 and a closed spot at x -240 with
 * DOTween, and fades a "more" image out or in as it moves. Start closes the panel, so it begins
 * hidden with the image shown. Update counts a timer down only after CanTimer(true) has armed it,
 * and closes the panel once the timer drops below zero. Opening and closing both disarm the timer,
 * so the countdown starts only from an outside CanTimer(true) call.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class CtrlPanelUIManager : MonoBehaviour {

    public RectTransform ctrl_panel;
    public Button btn_more;
    public Image img_more;
    public Image img_toolsbar;
    public float timer;
    private bool canTimer = false;

	void Start () {
        ClosePanel();
	}
	
	
	void Update () {
        if (canTimer)
        {
            timer -= Time.deltaTime;
            if (timer < 0)
            {
                canTimer = false;
                ClosePanel();
            }
        }
	}

    public void OpenPanel()
    {
        btn_more.enabled = false;
        // The fade takes 1.2 s but the move takes 0.8 s, so the completion callback turns the
        // image off before its fade has finished.
        img_more.DOFade(0, 1.2f);
        ctrl_panel.DOLocalMove(new Vector3(-35, 0, 0), 0.8f, false).OnComplete(() => 
            {
                // Unity's null comparison is also true for an image destroyed before the tween
                // completes.
                if (null != img_more)
                {
                    img_more.gameObject.SetActive(false);
                }
            });
        CanTimer(false);
    }

    public void ClosePanel()
    {
        btn_more.enabled = true;
        img_more.DOFade(1, 1.2f);
        ctrl_panel.DOLocalMove(new Vector3(-240, 0, 0), 0.5f, false).OnComplete(()=>
            {
                if (null != img_more)
                {
                    img_more.gameObject.SetActive(true);
                }                        
            });
        CanTimer(false);
    }

    public void CanTimer(bool canTimer)
    {
        this.canTimer = canTimer;
        // Arming gives 4 seconds. Disarming parks the timer at -1.
        timer = canTimer ? 4 : -1;
    }
}

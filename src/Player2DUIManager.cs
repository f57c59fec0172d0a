/*
 * Switches a Cardboard camera rig between VR and normal view, and between gyroscope and
 * hand-driven head tracking. Start finds the StereoController, Cardboard and CardboardHead
 * components under VRCamera, then opens in VR mode. Each view switch also changes which UI panel
 * is active.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Player2DUIManager : MonoBehaviour {

    public GameObject VRCamera;

    public GameObject normal_mode_Panel;
    public GameObject vr_mode_Panel;

    [SerializeField]
    private StereoController stereoCtrl;
    [SerializeField]
    private Cardboard cardboard;
    [SerializeField]
    private CardboardHead cardboardhead;

    public bool isAuto = true;

	void Start () {
        stereoCtrl = VRCamera.GetComponentInChildren<StereoController>();
        cardboard = VRCamera.GetComponent<Cardboard>();
        cardboardhead = VRCamera.GetComponentInChildren<CardboardHead>();
        ChangeToVRMode();
	}

    public void ChangeToNormalMode()
    {
        cardboard.VRModeEnabled = false;
        normal_mode_Panel.SetActive(true);
        vr_mode_Panel.SetActive(false);
    }

    public void ChangeToVRMode()
    { 
        cardboard.VRModeEnabled = true;
        normal_mode_Panel.SetActive(false);
        vr_mode_Panel.SetActive(true);
    }

    public void ChangeToHand()
    {
        // Position and rotation tracking are both turned off, so the head stops following the
        // device.
        cardboardhead.trackPosition = false;
        cardboardhead.trackRotation = false;
        isAuto = false;
    }

    public void ChangeToGyroscope()
    { 
        cardboardhead.trackPosition = true;
        cardboardhead.trackRotation = true;
        // When tracking is turned back on, the stereo controller is also asked to update its
        // values.
        stereoCtrl.UpdateStereoValues();
        isAuto = true;
    }

    public void OnTrackModeChanged()
    { 
        // isAuto true means gyroscope tracking. Each call flips to the other mode.
        if(isAuto)
        {
            ChangeToHand();
        }
        else
        {
            ChangeToGyroscope();
        }
    }
}

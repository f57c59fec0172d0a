/*
 * Flips the VR overlay's control-mode button between the gyroscope and hand icons, with isAuto
 * recording which one applies. Leaving auto shows the gyroscope icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class VRModeUIManager : MonoBehaviour {

    public Sprite spr_hand;
    public Sprite spe_gyroscope;
    public Button btn_mode;

    public bool isAuto = true;

    public void OnCtrlModeChanged()
    {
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
}

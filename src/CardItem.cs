/*
 * Shows one 3D card. On enable it loads the front texture from the Resources NBA folder using
 * card.image. Other methods turn the selection effect on or off, swap the back texture, switch off
 * every collider and spin the card with DOTween. When the front is triggered, it asks the shared
 * NBAPlayerCtrl instance to play the card's video and records the card as selected.
 */
using DG.Tweening;
using UnityEngine;

public class CardItem : MonoBehaviour
{
    [HideInInspector]
    public Card card;

    public MeshRenderer frontCard;
    public MeshRenderer backCard;

    public GameObject effect;
    public BoxCollider[] boxColliders;

    private void OnEnable()
    {
        if (null != frontCard)
        {
            // Loads the front texture from Resources' NBA folder by the card's image name on every
            // enable, so card must already be set.
            frontCard.material.mainTexture = Resources.Load("NBA/" + card.image) as Texture2D;
        }
    }

    public void DisableCollider()
    {
        for (int i = 0; i < boxColliders.Length; i++)
        {
            boxColliders[i].enabled = false;
        }
    }

    public void SetGrayBack(Texture2D tex)
    {
        if (null != backCard)
        {
            backCard.material.mainTexture = tex;
        }
    }

    public void OnSelected()
    {
        if (null != effect)
        {
            effect.SetActive(true);
        }
    }

    public void OnDeselected()
    {
        if (null != effect)
        {
            effect.SetActive(false);
        }
    }

    public void OnTriggleBack()
    {
        // Adds 180 degrees to the current local Y rotation over one second, so each call turns the
        // card further instead of setting a fixed angle.
        transform.DORotate(new Vector3(0, 180, 0), 1f, RotateMode.LocalAxisAdd);
    }

    public void OnTriggleFront()
    {
        NBAPlayerCtrl.instance.PlayVideo(transform, card);
        // Player2DCtrl reads selectedCard.videoUrl when it is enabled.
        NBAPlayerCtrl.instance.selectedCard = card;
    }
}

/*
 * Saves which child panel is showing when this object is disabled and restores it when it is
 * enabled again, through ObjectStateCtrl. When a snapshot exists on enable, the start panel is
 * hidden and the pop runs at the end of the frame.
 */
using System.Collections;
using UnityEngine;

public class PanelManager : MonoBehaviour
{
    public GameObject initPanel;
    // Use this for initialization
    void Start()
    {
    }

    private void OnEnable()
    {
        if (!ObjectStateCtrl.Instance.IsEmpty())
        {
            initPanel.SetActive(false);
            StartCoroutine(OpenPanel());
        }
    }

    IEnumerator OpenPanel()
    {
        // Defers the restore to the end of the current frame instead of running it inside
        // OnEnable.
        yield return new WaitForEndOfFrame();
        ObjectStateCtrl.Instance.PopState();
    }

    private void OnDisable()
    {
        Transform selectedPanel = null;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform childTransform = transform.GetChild(i);
            if (childTransform.gameObject.activeSelf)
            {
                selectedPanel = childTransform;
                break;
            }
        }
        // At least one child must be active, because selectedPanel is dereferenced here.
        ObjectStateCtrl.Instance.PushState(selectedPanel.gameObject);
    }
}

/*
 * Shows a smoothed frame rate in the top-left corner using immediate-mode GUI.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class FPS : MonoBehaviour
{
    private Text text;

    private float fps = 60.0f;

    void Awake()
    {
    }

    void LateUpdate()
    {
        // The weight grows with frame time. At 60 fps it is 0.0167/0.5167 ≈ 0.03, so the average
        // settles over roughly half a second.
        float lerpFactor = Time.deltaTime / (0.5f + Time.deltaTime);
        float newFPS = 1f / Time.deltaTime;
        fps = Mathf.Lerp(fps, newFPS, lerpFactor);
    }

    void OnGUI()
    {
        GUI.Label(new Rect(20, 20, 400, 200), "FPS:" + ((int)fps).ToString());
    }
}

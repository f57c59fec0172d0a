/*
 * Drives a loading overlay through three states that the player UI calls every frame. Ready shows
 * the ready panel and starts a spinning icon with an animated tip. Error shows the error panel and
 * stops the animation. Play hides both panels. Awake sets the static Instance so other scripts can
 * reach the live copy.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingUIManager : MonoBehaviour {
    public static LoadingUIManager Instance; 

    public GameObject readyPanel;
    public GameObject errorPanel;
    public Image img_loading;
    public Text txt_tip;

    public string[] tips;

    private float timer = 0;
    private int index = 0;

    private bool isReady = false;
    private bool isPlaying = false;

    void Awake()
    {
        Instance = this;
    }

	void Start () {
        readyPanel.SetActive(false);
        errorPanel.SetActive(false);
        // Start replaces any tips set in the Inspector with four versions of the text, each with
        // one more trailing dot.
        tips = new string[] 
        {
            "努力加载中", "努力加载中.", "努力加载中..", "努力加载中..."
        };
	}
	
	
	void Update () {
        if (isReady)
        {
            img_loading.transform.Rotate(Vector3.back, 5f);
            timer += Time.deltaTime;
            if(timer >= 0.5f)
            {
                timer = 0;
                index++;
            }
            // index keeps growing every 0.5 s and the modulo picks the tip, so with four tips
            // index 5 shows the second one.
            txt_tip.text = tips[index % tips.Length];
        }
	}

    public void Play()
    {
        readyPanel.SetActive(false);
        errorPanel.SetActive(false);
        isReady = false;
    }

    public void Ready()
    {
        readyPanel.SetActive(true);
        errorPanel.SetActive(false);
        if (!isReady)
        {
            isReady = true;
        }
    }

    public void Error()
    {
        if (isReady)
        {
            isReady = false;
        }
        errorPanel.SetActive(true);
        readyPanel.SetActive(false);
    }
}

/*
 * Turns a camera from a remote, keyboard or mouse, and toggles playback. Submit pauses or resumes
 * through PlayerControl, and Escape loads the Card scene. The arrow keys turn the view, dragging
 * with the left mouse button turns it faster, and holding Ctrl while moving the mouse rolls it.
 * Every frame the three angles are written to the camera as Euler angles.
 */
using UnityEngine;

public class RemoteControl : MonoBehaviour {

    public GameObject cameraGo;

    public float mouseX;
    public float mouseZ;
    public float mouseY;    
    private Quaternion rot;

    void Start()
    {
        mouseX = 0f;
        mouseY = 0f;
        mouseZ = 0f;
    }

    void Update () {
        if (Input.GetButtonDown("Submit"))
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
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel("Card");
        }
        if (Input.GetKey(KeyCode.UpArrow))
        {
            mouseY -= 0.72f;
            // Pitch stays within ±85 degrees.
            mouseY = Mathf.Clamp(mouseY, -85, 85);
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            mouseY += 0.72f;
            mouseY = Mathf.Clamp(mouseY, -85, 85);
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            mouseX -= 1.5f;

            // Yaw wraps into (-180, 180]: for example, -181.5 becomes 178.5.
            if (mouseX <= -180)
            {
                mouseX += 360;
            }
            else if (mouseX > 180.0f)
            {
                mouseX -= 360;
            }
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            mouseX += 1.5f;

            if (mouseX <= -180)
            {
                mouseX += 360;
            }
            else if (mouseX > 180.0f)
            {
                mouseX -= 360;
            }
        }
        bool flag = false;
        //触摸控制
        if (Input.GetMouseButton(0))
        {
            // Horizontal mouse motion is scaled by 5.0 and vertical motion by 2.4. Vertical motion
            // is subtracted, so moving the mouse up pitches the view up.
            mouseX += Input.GetAxis("Mouse X") * 5.0f;
            mouseY -= Input.GetAxis("Mouse Y") * 2.4f;
            mouseY = Mathf.Clamp(mouseY, -85, 85);
            if(mouseX <= -180)
            {
                mouseX += 360;
            }
            else if(mouseX > 180.0f)
            {
                mouseX -= 360;
            }
        }
        else if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
        {
            flag = true;
            mouseZ += Input.GetAxis("Mouse X") * 5.0f;
            mouseZ = Mathf.Clamp(mouseZ, -85, 85);
        }
        if (!flag)
        {
            // Without Ctrl the roll eases back toward 0. At 60 fps the factor is 0.0167/0.1167 ≈
            // 0.14, so each frame keeps about 86% of the roll.
            mouseZ = Mathf.Lerp(mouseZ, 0, Time.deltaTime / (Time.deltaTime + 0.1f));
        }

        UpdateState();
	}

    void UpdateState()
    {
        // The angles go in as pitch, yaw, roll.
        rot = Quaternion.Euler(mouseY, mouseX, mouseZ);
        cameraGo.transform.rotation = rot;
    }
}

/*
 * Turns this object with one-finger drags and zooms the main camera with two-finger pinches. Drag
 * deltas are scaled against a 1280×720 reference and added up into pitch and yaw, which are
 * written to the rotation every frame. A pinch changes distance by how far apart the two touches'
 * deltas are, times pinchSpeed, clamped to 50–130. distance is applied as the camera's field of
 * view every frame.
 */
using UnityEngine;

public class ViewZoomOnTouch: MonoBehaviour
{
    float x = 0.0f;
    float y = 0.0f;
    Touch touch;
    public StereoController stereoCtrl;

    private float xSpeed = 1.0f;
    private float ySpeed = 1.0f;

    private Vector2 oldPosition1;
    private Vector2 oldPosition2;

    private float lastDist = 0f;
    private float curDist = 0f;
    public Camera mainCam;

    // Use this for initialization  
    void Start()
    {
        // On a 1920-wide screen xSpeed is 0.667, so a 30-pixel drag turns 30 × 0.667 × 0.3 = 6
        // degrees.
        xSpeed = 1280f / Screen.width;
        ySpeed = 720f / Screen.height;

    }

    // Update is called once per frame  
    void Update()
    {
        //控制模型旋转(在水平和竖直方向旋转度数)
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                touch = Input.GetTouch(0);
                x += touch.deltaPosition.x * xSpeed * 0.3f;
                y -= touch.deltaPosition.y * ySpeed * 0.3f;
            }
        }
        // The rotation is rewritten every frame, even with no touch, from the accumulated angles.
        transform.rotation = Quaternion.Euler(new Vector3(y, x, 0));

        //控制模型的缩放
        //touchCount判断手指个数
        if (Input.touchCount > 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
            {
                Touch td0 = Input.GetTouch(0);
                Touch td1 = Input.GetTouch(1);

                curDist = Vector2.Distance(td0.position, td1.position);
                // Fingers farther apart than in the last measured frame widen the view. lastDist
                // keeps its value between pinches.
                if (curDist > lastDist)
                {
                    // For example, deltas of (10,0) and (-10,0) are 20 apart, so distance rises by
                    // 20 × 1.5 = 30.
                    distance += (Vector2.Distance(td0.deltaPosition, td1.deltaPosition) * pinchSpeed);
                    if (distance > 130f)
                    {
                        distance = 130f;
                    }
                }
                else
                {
                    distance -= (Vector2.Distance(td0.deltaPosition, td1.deltaPosition) * pinchSpeed);
                    if (distance < 50f)
                    {
                        distance = 50f;
                    }
                }
                lastDist = curDist;
            }
        }

        //缩放系数为camera所照射角度
        mainCam.fieldOfView = distance;
    }

    //缩放控制参数
    public float pinchSpeed = 1.5f;
    //缩放初始系数
    public float distance = 0.0f;
}

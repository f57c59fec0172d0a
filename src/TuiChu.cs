/*
 * Exits the app. TuiCh asks the Java helper to finish the current Unity activity and then calls
 * Application.Quit. Update calls TuiCh every frame Escape is held, unless one of the three
 * assigned objects is active in the hierarchy.
 */
using UnityEngine;

public class TuiChu : MonoBehaviour
{
    public GameObject obj;
    public GameObject obj1;
    public GameObject obj2;

    //退出
    public void TuiCh()
    {
        //调用Android函数
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            //获取当前Activity
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                //调用自己定义的java类
                using (AndroidJavaClass jc1 = new AndroidJavaClass("com.galrinex.vr.tools.UnityTools"))
                {
                    //把当前页面关闭掉
                    jc1.CallStatic("finishUnity", jo);
                }
            }
        }

        Application.Quit();

    }

    void Update()
    {
        //Esc键退出程序
        if (Input.GetKey(KeyCode.Escape))
        {
            // This branch is empty, so while any of these objects is showing, Escape does nothing
            // here.
            if (obj.activeInHierarchy || obj1.activeInHierarchy || obj2.activeInHierarchy)
            {

            }
            else
            {
                TuiCh();
            }

        }
    }
}

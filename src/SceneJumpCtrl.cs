/*
 * Picks the first scene from the Android launch intent. It reads a target scene id from the Java
 * helper and stores it in Content. Id 0 loads the Card scene. Any other id reads the playback
 * parameters and loads the player scene.
 */
using UnityEngine;
using System.Timers;

/// <summary>
///  这个类实现场景跳转&并记录起始场景和目标场景的ID
/// </summary>
public class SceneJumpCtrl : MonoBehaviour {
    AndroidJavaClass jc ;
	// Use this for initialization
	void Start () {
        jc = new AndroidJavaClass("com.galrinex.vr.tools.UnityTools");
        //启动Intent时传过来的要跳转的场景id
        int targetSceneID = jc.CallStatic <int>("getSence");
        Content.targetSceneID = targetSceneID;
        if (targetSceneID == 0)
        {
            Application.LoadLevel("Card");
        }
        else {
            //启动Intent时传过来的播放视频所需的参数
            string[] playUrl = jc.CallStatic<string[]>("getPlayUrl");
            // Expects at least five entries: the current URL, the current definition as an integer
            // string, then the SD, HD and UD URLs.
            Content.currentURL = playUrl[0];
            Content.currentDefi = int.Parse(playUrl[1]);
            Content.sdURL = playUrl[2];
            Content.hdURL = playUrl[3];
            Content.udURL = playUrl[4];
            Application.LoadLevel("02-player");
        }
    }
	
	
}

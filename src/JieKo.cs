/*
 * Holds static channel, version and API host values; Start replaces qudaohao with the native
 * platform string.
 */
using UnityEngine;

public class JieKo : MonoBehaviour {
	public static string qudaohao="android";//渠道包名
	public static string version="v1.0.5";//版本
	public static string HostName="https://api2.galrinex.example/index.php?r=";//API地址
	// Use this for initialization
	void Start () {
		AndroidJavaClass Tools = new AndroidJavaClass("com.galrinex.vr.tools.UnityTools");
		string platform=Tools.CallStatic<string>("getPlatform");
		qudaohao=platform;
	}
}

/*
 * Static fields shared across scenes for the current video: title, image, clarity URLs, chosen
 * clarity and selected URL.
 */
using UnityEngine;
/// <summary>
/// 视频URL地址
/// </summary>
public class ShiPinURL  {

	public static string title;
	public static string imgurl;

	public static string sd_url;
	public static string hd_url;
	public static string uhd_url;
	public static string web_url;
	/// <summary>
	/// 0, 1 or 2, as set by QingXiDu.
	/// </summary>
	public static int qingxidu;
	public static string vid;

	public static string xuanzhong_url;
	public static string type;

}

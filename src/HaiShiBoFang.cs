/*
 * Starts playback or caching of the video whose details BoFang stored in ShiPinURL. BoFang maps
 * the type string to a VideoType, copies the selected URL, definition and per-definition URLs into
 * Content, and loads a scene chosen by type. HuanCun marks the item as cached in the UI and asks
 * the native tools to download it.
 */
using UnityEngine;
using ClockStone;
using UnityEngine.UI;
public class HaiShiBoFang : MonoBehaviour {
	public GameObject weihuancun;
	public GameObject yihuancun;
	public Button huanBtn;
	private VideoType videoType;

	public void BoFang()
	{
				// A type other than these three leaves videoType unchanged from its previous
				// value.
				if(ShiPinURL.type=="3d")
				{
						videoType=VideoType.Panorama_3D_Interaction;
				}
				else 
			if(ShiPinURL.type=="vr_interaction")
				{
					videoType=VideoType.Panorama_Interaction;
				}
				else 
			if(ShiPinURL.type=="vr")
				{
					videoType=VideoType.Panorama;
				}
		Content.currentURL = ShiPinURL.xuanzhong_url;
		Content.currentDefi = ShiPinURL.qingxidu;
		Content.sdURL=ShiPinURL.sd_url;
		Content.hdURL=ShiPinURL.hd_url;
		Content.udURL=ShiPinURL.uhd_url;
		string sceneName = string.Empty;
				// vr_interaction loads NBAPlayer and 3d loads CatPlayer; every other type loads
				// 02-player.
				if(videoType==VideoType.Panorama_Interaction)
				{
						sceneName = "NBAPlayer";
				}
				else 
			if(videoType==VideoType.Panorama_3D_Interaction)
				{
						sceneName="CatPlayer";
				}
				else
				{
						sceneName="02-player";
				}
		Application.LoadLevel (sceneName);
	}
		
				public void HuanCun()
				{
					string url = ShiPinURL.xuanzhong_url;
					string imgurl = ShiPinURL.imgurl;
					string title = ShiPinURL.title;
					string vid=ShiPinURL.vid;
					int zxd=ShiPinURL.qingxidu;
					
					weihuancun.SetActive (false);
					yihuancun.SetActive (true);
					huanBtn.enabled=false;
					
		AndroidJavaClass Tools = new AndroidJavaClass ("com.galrinex.vr.tools.UnityTools");
		// Passes the selected URL and the definition index, so the native download uses the
		// quality chosen in the detail panel.
		Tools.CallStatic ("startDownLoad", url, title, imgurl, vid, zxd);
	}
}

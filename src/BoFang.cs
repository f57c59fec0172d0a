/*
 * Opens the detail panel for a tapped list item and fills it from the server. ZuiXinBtn swaps the
 * detail panel into the home panel's place, shows the item's title and image, and calls
 * QingQiuShuJu. QingQiuShuJu gathers the token, package, app version and device from the native
 * Android tools class and starts POST. POST sends those fields as a form and copies the returned
 * data object's title, URLs and type into the static ShiPinURL fields. It then picks a default
 * definition and sets the xuanzeBtn toggles and the cache indicators, which HaiShiBoFang reads
 * later to play or cache.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using System.Collections.Generic;
using LitJson;
using System;
using System.Security.Cryptography;

public class BoFang : MonoBehaviour
{
		public GameObject xiangPan;
		public GameObject shouyePan;
		/// <summary>
		/// Home panel position, saved before that panel is moved off screen; the detail panel is
		/// placed here.
		/// </summary>
		public Vector3 star;
		private string vid;
		public string HostName = JieKo.HostName;
		public string URLPath = "/app2/videoset/play";
		//请求参数
		public string[] Parameters = new string[7] {"token", "version", "platform", "vid", "package", "app_version", "device"};
		private  string getToken;
		/// <summary>
		/// QingQiuShuJu replaces this with the native value before it is used, and does the same
		/// for app_version and device.
		/// </summary>
		private string package = JieKo.qudaohao;
		private string app_version = JieKo.qudaohao;
		private string device = JieKo.qudaohao;
		/// <summary>
		/// Definition toggles, indexed like ShiPinURL.qingxidu: 0 for sd, 1 for hd, 2 for uhd.
		/// </summary>
		public GameObject[] xuanzeBtn;
		public Button huanBtn;
		public GameObject yihuancun;
		public GameObject weihuancun;

		public RawImage img;
		public Text tex;
		public Text tex1;
		public Text tex2;
		public Text tex3;
		public void ZuiXinBtn (GameObject thisUI)
		{
				// Acts only while the detail panel is hidden, so taps made while a detail is open
				// are ignored.
				if (xiangPan.activeInHierarchy == false) {
				star = shouyePan.transform.position;
				// Parks the home panel far off screen; PinDaoXiao also deactivates it 0.5 s later.
				Vector3 end = new Vector3 (10000, 10000, 0);
				shouyePan.transform.position = end;
				xiangPan.transform.position = star;
				xiangPan.SetActive (true);

				StartCoroutine (PinDaoXiao (shouyePan));
				FanBtnPanDuan.xiangqing=false;
				XiangQing_Id xqid = thisUI.GetComponent<XiangQing_Id> ();
				string title = xqid.title;
				Debug.Log (title);
				string imgurl = xqid.imgurl;

				tex.text = title;
				// Clears the extra text fields left over from a previous item.
				tex1.text = null;
				tex2.text = null;
				tex3.text = null;
				StartCoroutine (DownLoadAllImages (imgurl, img));
				QingQiuShuJu (thisUI);
				// The restored detail panel reloads this slot's videoset.
				ZuiXinNeiRong zuixin = shouyePan.GetComponent<ZuiXinNeiRong> ();
				ObjectStateCtrl.Instance.ThirdPage = new VideoInfo (zuixin.biao [Array.IndexOf (zuixin.pinDao, thisUI)]);
					}
		}
		/// <summary>
		/// Deactivates pan half a second after the swap rather than at once.
		/// </summary>
		IEnumerator PinDaoXiao(GameObject pan)
		{
				yield return new WaitForSeconds(0.5f);
				pan.SetActive(false);
		}




		private IEnumerator DownLoadAllImages(string url, RawImage image)
		{
				Debug.Log ("DownLoadAllImages");

				WWW www = new WWW(url);                                                            //开始下载图片
				// Polls once per frame until the download ends, then takes its texture and
				// disposes the request.
				while (!www.isDone)                                            
				{
						yield return null;                                                          //等待下载完成
				}
				image.texture = www.texture;              //将下载的图片赋值给RawImage
				www.Dispose();
		}
		//请求数据方法
		public void QingQiuShuJu (GameObject vidss)
		{ 
				XiangQing_Id xq = vidss.GetComponent<XiangQing_Id> ();
				vid=xq.vid;
				// Stored statically so the caching call in HaiShiBoFang can pass the cover image.
				ShiPinURL.imgurl=xq.imgurl;
		Dictionary<string, string> post_arg = new Dictionary<string, string> ();
				// Each value below comes from the native Android tools class, so this path needs
				// an Android player.
				AndroidJavaClass Tools = new AndroidJavaClass ("com.galrinex.vr.tools.UnityTools");
				package = Tools.CallStatic<string> ("getPackagename");
				app_version = Tools.CallStatic<string> ("getAppversion");
				device = Tools.CallStatic<string> ("getDeviceID");
				getToken = Tools.CallStatic<string> ("getToken");
				post_arg.Add ("token", getToken);

				Debug.Log(post_arg.Count);
		post_arg.Add ("version", JieKo.version);
		post_arg.Add ("platform", "android");
		post_arg.Add ("vid", vid);
		post_arg.Add ("package", package);
		post_arg.Add ("app_version",app_version);
				post_arg.Add ("device", device);
		// The response is handled asynchronously in POST; nothing here waits for it.
		StartCoroutine (POST (HostName + URLPath, post_arg));
 
		}
		//发送请求


		private string mContent;

		/// <summary>
		/// Returns the progress read once POST has finished; it stays 0 until the first request
		/// completes.
		/// </summary>
		public float getJindu()
		{
			return mJindu;
		}
		private float mJindu;
		IEnumerator POST (string url, Dictionary<string, string> post)
		{
				WWWForm form = new WWWForm ();
				foreach (KeyValuePair<string, string> post_arg in post) {
						form.AddField (post_arg.Key, post_arg.Value);
				}
				WWW www = new WWW (url, form);
				// Suspends until the request finishes, so progress is sampled only afterwards.
				yield return  www;
				mJindu=www.progress;
				// On failure only mContent changes; ShiPinURL and the UI keep the previous item's
				// values.
				if (www.error != null) {
		
				mContent = "error :" + www.error;
				} else {
						mContent = www.text;
						// Expects an object whose data member holds title, sd_url, hd_url,
						// uhd_url, web_url and type; a missing key throws and ends the coroutine.
						JsonData jv = JsonMapper.ToObject (www.text);
						JsonData jd = jv ["data"];
			Debug.Log ("++++++++++++++" + mContent);
						ShiPinURL.title = jd ["title"].ToString ();
						ShiPinURL.sd_url = jd ["sd_url"].ToString ();
						ShiPinURL.hd_url = jd ["hd_url"].ToString ();
						Debug.Log ("++++++++++++++hd_url");
						ShiPinURL.uhd_url = jd ["uhd_url"].ToString ();
						ShiPinURL.web_url = jd ["web_url"].ToString ();
						Debug.Log ("++++++++++++++web_url");
						ShiPinURL.type = jd ["type"].ToString (); 

				AndroidJavaClass jc = new AndroidJavaClass ("com.galrinex.vr.tools.UnityTools");
				// TestPhone and the three isLoading results decide the default; a non-empty
				// isLoading string replaces the remote URL as xuanzhong_url.
				bool testPhone = jc.CallStatic<bool> ("TestPhone");
				string js=jc.CallStatic<string>("isLoading",ShiPinURL.hd_url);
				string sjs=jc.CallStatic<string>("isLoading",ShiPinURL.sd_url);
				string ujs=jc.CallStatic<string>("isLoading",ShiPinURL.uhd_url);

					// hd is the default unless TestPhone is true; after that come sd, then uhd,
					// then hd alone. Example: with hd empty and both sd and uhd set, the sd branch
					// runs: toggle 0 is on, toggle 2 is shown off, toggle 1 is hidden and qingxidu
					// is 0.
					if(ShiPinURL.hd_url.Length>0&&testPhone==false)
							{
									
									// A non-empty isLoading result shows yihuancun and disables
									// huanBtn; otherwise weihuancun shows and the remote hd URL is
									// chosen.
									if(js.Length>0)
									{
											weihuancun.SetActive(false);
											yihuancun.SetActive(true);
											huanBtn.enabled=false;
											ShiPinURL.xuanzhong_url=js;
									}
									else
									{
											weihuancun.SetActive(true);
											yihuancun.SetActive(false);
											huanBtn.enabled=true;
											ShiPinURL.xuanzhong_url=ShiPinURL.hd_url;
									}
									
									ShiPinURL.qingxidu=1;
									xuanzeBtn[1].SetActive(true);
									xuanzeBtn[1].GetComponent<Toggle>().isOn=true;
									if(ShiPinURL.sd_url.Length>0)
									{
											xuanzeBtn[0].SetActive(true);
											xuanzeBtn[0].GetComponent<Toggle>().isOn=false;
									}
									else
									{
											xuanzeBtn[0].SetActive(false);
									}
									if(ShiPinURL.uhd_url.Length>0)
									{
											xuanzeBtn[2].SetActive(true);
											xuanzeBtn[2].GetComponent<Toggle>().isOn=false;
									}
									else
									{
											xuanzeBtn[2].SetActive(false);
									}
							}
				else
							if(ShiPinURL.sd_url.Length>0)
							{
									
									// With TestPhone true the hd toggle stays hidden here, even
									// when hd_url is set.
									xuanzeBtn[1].SetActive(false);
									
									if(sjs.Length>0)
									{
											weihuancun.SetActive(false);
											yihuancun.SetActive(true);
											huanBtn.enabled=false;
											ShiPinURL.xuanzhong_url=sjs;
									}
									else
									{
											weihuancun.SetActive(true);
											yihuancun.SetActive(false);
											huanBtn.enabled=true;
											ShiPinURL.xuanzhong_url=ShiPinURL.sd_url;
									}
									xuanzeBtn[1].SetActive(false);
									if(ShiPinURL.uhd_url.Length>0)
									{
											xuanzeBtn[2].SetActive(true);
											xuanzeBtn[2].GetComponent<Toggle>().isOn=false;
									}
									else
									{
											xuanzeBtn[2].SetActive(false);
									}
									
									ShiPinURL.qingxidu=0;
									xuanzeBtn[0].SetActive(true);
									xuanzeBtn[0].GetComponent<Toggle>().isOn=true;
							}
							else
							if(ShiPinURL.uhd_url.Length>0)
							{
									if(ujs.Length>0)
									{
											weihuancun.SetActive(false);
											yihuancun.SetActive(true);
											huanBtn.enabled=false;
											ShiPinURL.xuanzhong_url=ujs;
									}
									else
									{
											weihuancun.SetActive(true);
											yihuancun.SetActive(false);
											huanBtn.enabled=true;
											ShiPinURL.xuanzhong_url=ShiPinURL.uhd_url;
									}
									
									ShiPinURL.qingxidu=2;
									// hd_url can be set here only when TestPhone is true, and then
									// its toggle is offered unselected.
									if(ShiPinURL.hd_url.Length>0)
									{
										xuanzeBtn[1].SetActive(true);
										xuanzeBtn[1].GetComponent<Toggle>().isOn=false;
									}
									else
									{
										xuanzeBtn[1].SetActive(false);
									}
									xuanzeBtn[0].SetActive(false);
									xuanzeBtn[2].SetActive(true);
									xuanzeBtn[2].GetComponent<Toggle>().isOn=true;
							}
					else
							if(ShiPinURL.hd_url.Length>0)
						{
									
									if(js.Length>0)
									{
											weihuancun.SetActive(false);
											yihuancun.SetActive(true);
											huanBtn.enabled=false;
											ShiPinURL.xuanzhong_url=js;
									}
									else
									{
											weihuancun.SetActive(true);
											yihuancun.SetActive(false);
											huanBtn.enabled=true;
											ShiPinURL.xuanzhong_url=ShiPinURL.hd_url;
									}
									ShiPinURL.qingxidu=1;
									xuanzeBtn[1].SetActive(true);
									xuanzeBtn[1].GetComponent<Toggle>().isOn=true;
									xuanzeBtn[0].SetActive(false);
									xuanzeBtn[2].SetActive(false);
							}
			
						// If no URL is set at all, no branch runs, and the toggles and
						// xuanzhong_url keep the previous item's values.
						Debug.Log("sd_url"+ShiPinURL.sd_url);
						Debug.Log("hd_url"+ShiPinURL.hd_url);
						Debug.Log("uhd_url"+ShiPinURL.uhd_url);
						Debug.Log("web_url"+ShiPinURL.web_url);

				}

			

		}
}

/*
 * Shows locally cached videos in a paged panel of twelve slots and forwards slot actions to the
 * native Android tools class. The two open methods swap the cache panel into the place of the home
 * or channel panel, record in FanBtnPanDuan.huancun which one to return to, and call HuanCunYe.
 * HuanCunYe reads the cache list as JSON, fills the slots for the current page and gives each
 * button its entry's URL. HuanCunShuaXin later matches those URLs against progress messages, and
 * the download, pause and play buttons act on them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 缓存面板管理
/// </summary>
public class HuanCun : MonoBehaviour {

	public GameObject huanCunPal;//缓存面板
	public GameObject ShouYePal;//视频
	public GameObject pindaoPal;

	/// <summary>
	/// The slot arrays are indexed by slot, 0 to 11, and HuanCunYe needs each of them to hold at
	/// least twelve entries.
	/// </summary>
	public RawImage[] huanCunImg;//缓存图片

	public Text [] tex;

	public GameObject[] xiaZaiBtn;

	public GameObject[] zanTingBtn;

	public GameObject[] boFangBtn;
	public Text [] title;

	public GameObject[] zheImg;

	public Texture startTexture;

	private Vector3 starPal;
	bool pan;
	public Text pagText;
	/// <summary>
	/// One-based page number; each page covers twelve entries, starting at entry (pag-1)*12.
	/// </summary>
	private int pag=1;
	void Start () {
	}
	public void XiaYe()
	{
		// Example: with 30 entries, page 3 shows entries 24 to 29; pressing again sets pag to 4,
		// which HuanCunYe turns back to 3.
		pag++;
		HuanCunYe ();
	}
	public void ShangYe()
	{
		if (pag > 1) {
			pag--;
			HuanCunYe ();
		} 
	}
	/// <summary>
	/// 缓存面板的播放按钮触发
	/// </summary>
	public void huanCunPalBtn(){
		// Opens only while the cache panel is hidden; setting huancun makes the back action return
		// to the home panel.
		if (huanCunPal.activeInHierarchy == false) {
			starPal = ShouYePal.transform.position;//存起视频的位置
			pan=!pan;
			FanBtnPanDuan.huancun=true;
			ShouYePal.transform.position=huanCunPal.transform.position;//加载视频位置
			huanCunPal.transform.position=starPal;	//缓存面板的位置
			huanCunPal.SetActive(true);//打开缓存面板
			StartCoroutine(PinDaoXiao(ShouYePal));//清屏								
			HuanCunYe ();
		
		}
	}
	IEnumerator PinDaoXiao(GameObject pan)
	{
		yield return new WaitForSeconds(0.5f);
		pan.SetActive(false);
	}

	public void huanCunPalBtnpin(){
		if (huanCunPal.activeInHierarchy == false) {
			starPal = pindaoPal.transform.position;
			// False makes huanCunPalFanBtn return to the channel panel instead.
			FanBtnPanDuan.huancun=false;
			pan=!pan;
			pindaoPal.transform.position=huanCunPal.transform.position;
			huanCunPal.transform.position=starPal;	
			huanCunPal.SetActive(true);	
			HuanCunYe ();
			StartCoroutine(PinDaoXiao(pindaoPal));			
		}
	}
	void Update()
	{
		// Escape acts only while the home panel is inactive.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(!ShouYePal.activeInHierarchy)
			{
				huanCunPalFanBtn();
			}
		}
	}
	public void huanCunPalFanBtn()
	{
		// Resets to page 1 for the next opening, then swaps the cache panel out and reactivates
		// the panel recorded by huancun.
		pag = 1;
		starPal = huanCunPal.transform.position;
		if (FanBtnPanDuan.huancun == true) {
			if (!ShouYePal.activeInHierarchy) {
				huanCunPal.transform.position=ShouYePal.transform.position;
				StartCoroutine(PinDaoXiao(huanCunPal));
				ShouYePal.transform.position=starPal;	
				ShouYePal.SetActive (true);
				
			}} else {
				// Restores pindaoPal, again only while the home panel is inactive.
				if (!ShouYePal.activeInHierarchy) {
					huanCunPal.transform.position=ShouYePal.transform.position;		
					StartCoroutine(PinDaoXiao(huanCunPal));
					pindaoPal.transform.position=starPal;	
					pindaoPal.SetActive (true);
					
				}
		}
	}


	public void HuanCunYe(){
		AndroidJavaClass Tools = new AndroidJavaClass ("com.galrinex.vr.tools.UnityTools");
		// Returns a JSON array with one object per cached entry, carrying image, curState, title,
		// speed, pecent, current, total, localurl and url.
		string getLocalCatch=Tools.CallStatic<string> ("getLocalCatch","调用Java！");
		Tools.Dispose ();
		JsonData js = JsonMapper.ToObject (getLocalCatch);
		Debug.Log("json111"+js.Count);
		// Steps back only one page when pag is past the end of the list or shows no entry.
		if(pag>1 && js.Count<=(pag-1)*12)
		{
			pag--;
		}
		pagText.text="第"+pag+"页";
		int count = 0;

		// count is the number of entries on this page, capped at 12. Example: 30 entries on page 3
		// give 30-24=6, so slots 6 to 11 are cleared below.
		if(js.Count-(pag-1)*12>12)
		{
			count=12;
		}
		else
		{
			count=js.Count-(pag-1)*12;
			// Clearing runs only when the page is not full; on a full page the fill loop
			// overwrites every slot.
			for(int i=0;i<12;i++)
			{
				if(i>=count)
				{
					zheImg[i].SetActive(false);
					tex[i].text=null;
					title[i].text=null;
					xiaZaiBtn[i].SetActive (false);
					zanTingBtn[i].SetActive (false);
					boFangBtn[i].SetActive (false);
					// A cleared slot names no url, so progress messages leave it alone.
					xiaZaiBtn[i].GetComponent<XiazaiUrl> ().url=null;
					huanCunImg[i].texture=startTexture;
				}
			}
		}
		HuanCunShuaXin shuaxinju=huanCunPal.GetComponent<HuanCunShuaXin> ();
		for (int i=0;i<count;i++) {
			string path = string.Empty;
			path = "file://" + js[i + (pag-1) * 12]["image"].ToString();//缓存图片在本地的路径
			if (path.Contains ("http:")) {
				path = js[i + (pag-1) * 12]["image"].ToString ();
			}
			Debug.Log ("path:" + path);
			StartCoroutine (Img (huanCunImg [i], path));
			string status = js[i + (pag-1) * 12]["curState"].ToString();
			Debug.Log ("curState1:" + status);
			// int.Parse throws if curState is not a whole number.
			int state =int.Parse( status);
			title[i].text = js[i + (pag-1) * 12]["title"].ToString ();
			string speed = "0";
			string pecent = "0";
			// Entries in state 3 skip speed and pecent, which stay "0".
			if (state != 3) {
				speed = js[i + (pag-1) * 12]["speed"].ToString ();
				pecent = js[i + (pag-1) * 12]["pecent"].ToString ();
			}
			Debug.Log("speed:"+speed);
			Debug.Log ("pecent:" + pecent);
			string current = js[i + (pag-1) * 12]["current"].ToString ();
			Debug.Log ("current:" + current);
			string total = js[i + (pag-1) * 12]["total"].ToString ();
			Debug.Log ("total:" + total);
			XiazaiUrl xiazaiUrl = xiaZaiBtn[i].GetComponent<XiazaiUrl> ();
			XiazaiUrl zantingUrl = zanTingBtn[i].GetComponent<XiazaiUrl> ();
			HuanCunUrl huanCunUrl = boFangBtn[i].GetComponent<HuanCunUrl>();
			huanCunUrl.url = js[i + (pag-1) * 12]["localurl"].ToString ();
			huanCunUrl.title = js[i + (pag-1) * 12]["title"].ToString ();
			string url = js[i + (pag-1) * 12]["url"].ToString ();
			Debug.Log ("url:" + url);
			shuaxinju.url.Add (url);
			// The download and pause buttons carry the remote url, which is the key for native
			// calls and progress messages; the play button carries localurl.
			xiazaiUrl.url = url;
			zantingUrl.url = url;
			// Switches on the raw status string: 1 shows pause with speed, 2 shows download with
			// speed, 4 shows download with percent only, 3 shows play. 0 and unknown values leave
			// the slot's earlier state.
			switch (status) {
			case "0":
				break;
			case "1":
				zheImg[i].SetActive(true);
				tex [i].text = "已下载：" + pecent + "%  " + speed+"k/s";
				xiaZaiBtn[i].SetActive (false);
				zanTingBtn[i].SetActive (true);
				boFangBtn[i].SetActive (false);
				break;
			case "2":
				zheImg[i].SetActive(true);
				tex [i].text = "已下载：" + pecent + "%  " + speed+"k/s";
				xiaZaiBtn[i].SetActive (true);
				zanTingBtn[i].SetActive (false);
				boFangBtn[i].SetActive (false);
				break;
			case "3":
				tex [i].text = "下载完成";
				zheImg[i].SetActive(false);
				boFangBtn[i].SetActive (true);
				xiaZaiBtn[i].SetActive (false);
				zanTingBtn[i].SetActive (false);
				break;
			case "4":
				Debug.Log ("zanting:" + pecent);
				zheImg[i].SetActive(true);
				tex [i].text = "已下载：" + pecent + "%";
				xiaZaiBtn[i].SetActive (true);
				zanTingBtn[i].SetActive (false);
				boFangBtn[i].SetActive (false);
				break;
			}
		}
	}
	/// <summary>
	/// Loads a cover from a local file or a remote URL and assigns the resulting texture.
	/// </summary>
	private IEnumerator Img (RawImage img, string path)
	{
		WWW www = new WWW (path);
		while (!www.isDone) {
			Debug.Log (www.progress);
			yield return null;
		}
		if (www.isDone) {
			img.texture = www.texture;
		}
		www.Dispose();
	}
	public void XiaZaiBtn(GameObject btn)
	{
		XiazaiUrl xzUrl = btn.GetComponent<XiazaiUrl> ();
		string url = xzUrl.url;
		AndroidJavaClass Tools = new AndroidJavaClass ("com.galrinex.vr.tools.UnityTools");
		// Resumes the native download identified by the slot's remote url.
		Tools.CallStatic ("continueDownLoad", url);
		Tools.Dispose ();

	}

	public void ZhanTingBtn(GameObject btn)
	{
		XiazaiUrl xzUrl = btn.GetComponent<XiazaiUrl> ();
		string url = xzUrl.url;
		AndroidJavaClass Tools = new AndroidJavaClass ("com.galrinex.vr.tools.UnityTools");
		// Pauses the native download identified by the same url.
		Tools.CallStatic ("pauseDownLoad", url);
		Tools.Dispose ();
	}
	public void KaiShiBoFAngBtn(GameObject btn)
	{
		HuanCunUrl hcUrl = btn.GetComponent<HuanCunUrl> ();
		// Plays the local file; the per-definition URLs are cleared so no earlier video's URLs
		// remain in Content.
		Content.currentURL = hcUrl.url;
		Debug.Log ("+++++++++++++" + Content.currentURL);
		Content.currentDefi = 0;
		Content.sdURL = string.Empty;
		Content.hdURL = string.Empty;
		Content.udURL = string.Empty;
		Application.LoadLevel ("02-player");
	}
}

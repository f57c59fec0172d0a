using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// 频道列表: requests one page of channel_id's videosets, then fills the pinDao slots with
/// videoset ids and thumbnails. A slot opens that videoset's detail panel.
/// </summary>
public class PinDaoLieBiao : MonoBehaviour {
	/// <summary>
	/// 域名
	/// </summary>
	public string HostName =JieKo.HostName;
	/// <summary>
	/// URL
	/// </summary>
	public string URLPath = "/app2/videoset/get-list";
	private string[] _urls = new string[]{ };

	public RawImage[] pinDaoImg;
	public GameObject[] pinDao;
	public GameObject xiangqing;//详情面板
	public Text pag;
	public int page = 1;
	public string channel_id;
	public bool isLoad;

	private string mContent;

	public void QingQiuShuJu()
	{
		Dictionary<string, string> post = new Dictionary<string, string>();
		post.Add("token", "galrinex");
		post.Add("version", JieKo.version);
		post.Add("platform", JieKo.qudaohao);
		post.Add("channel_id", channel_id);
		post.Add("page", page.ToString());
		StartCoroutine (POST (HostName + URLPath, post));
	}
	private IEnumerator POST(string url, Dictionary<string, string> post)
	{
		WWWForm form = new WWWForm();
		foreach (KeyValuePair<string, string> post_arg in post)
		{
			form.AddField(post_arg.Key, post_arg.Value);
		}
		WWW www = new WWW(url, form);

		yield return www;

		// On error the slots stay unchanged, and only mContent records the message.
		if (www.error != null)
		{
			mContent = "error :" + www.error;
		}
		else
		{
			mContent = www.text;
			JsonData jd = JsonMapper.ToObject (www.text);

			_urls =new string[jd.Count];
			// Slots beyond the returned item count get their buttons disabled and their pictures cleared.
			for(int i=0;i<pinDao.Length;i++)
			{
				pinDao[i].GetComponent<Button>().enabled = i < jd.Count;
				if(i>=jd.Count)
				{
					pinDaoImg[i].texture=null;
				}
			}
			for(int i=0;i<jd.Count;i++)
			{
				pinDao[i].GetComponent<JieMuJi>().id=jd[i]["id"].ToString();
				JsonData image =jd [i]["image"];
				// The second image is used when there are two or more, else the first.
				if(image.Count>=2)
				{
					_urls[i]=image[1].ToString();
				}else
				{
					_urls[i]=image[0].ToString();
				}
				StartCoroutine(DownLoadAllImages(_urls[i],pinDaoImg[i]));
			}
		}
	}

	/// <summary>
	/// 条目点击: opens the detail panel in the list's place and loads the slot's videoset.
	/// </summary>
	public void XiangQingBtn(GameObject thisUI)
	{
		string id = thisUI.GetComponent<JieMuJi>().id;
		FanBtnPanDuan.xiangqing = true;
		ObjectStateCtrl.Instance.ThirdPage = new VideoInfo(id);
		Vector3 star = transform.position;
		transform.position = new Vector3(10000, 10000, 0);
		xiangqing.transform.position = star;
		xiangqing.SetActive(true);
		StartCoroutine(PinDaoXiao(gameObject));
		XiangQing_Json xj = xiangqing.GetComponent<XiangQing_Json>();
		xj.videoset_id = id;
		xj.QingQiuShuJu();
	}

	IEnumerator PinDaoXiao(GameObject pan)
	{
		yield return new WaitForSeconds(0.5f);
		pan.SetActive(false);
	}

	private IEnumerator DownLoadAllImages(string url, RawImage image)
	{
		WWW www = new WWW(url);
		while(! www.isDone)
		{
			yield return null;
		}
		image.texture=www.texture;
		www.Dispose();
	}
}

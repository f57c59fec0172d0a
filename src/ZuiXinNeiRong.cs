/*
 * Requests the latest video sets with token, version, platform and a count of 9, then fills one
 * slot per returned item. For each item it stores the id in biao and picks the second image URL
 * when there are at least two. It downloads that image into the RawImage with the same index. It
 * writes the first video's vid and name, plus the image URL, onto that slot's XiangQing_Id. Start
 * sends the request once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using LitJson;
using System.Collections.Generic;


public class ZuiXinNeiRong : MonoBehaviour {
	/// <summary>
	/// 域名
	/// </summary>
	public string HostName =JieKo.HostName;
	/// <summary>
	/// URL
	/// </summary>
	public string URLPath = "/app2/videoset/get-lastest";
	/// <summary>
	/// post params
	/// </summary>
	public string[] Parameters = new string[] { "token", "version", "platform", "number" };
	
	private string[] _urls = new string[]{ };


	public RawImage[] pinDaoImg;
	public int page = 1;


	public string channel_id;
	public string[] biao;
	public GameObject[] pinDao;


	public bool isLoad;

	private float mJindu;
	private string mContent;


	void Start()
	{
		QingQiuShuJu();
	}
	public void QingQiuShuJu()
	{
		Dictionary<string, string> post = new Dictionary<string, string>();
		post.Add("token", "galrinex");
		post.Add("version", JieKo.version);
		post.Add("platform", JieKo.qudaohao);
		// Asks for nine items. The count is sent as a string form field.
		post.Add("number","9");
		StartCoroutine (POST (HostName + URLPath, post));
	}
	public float getJindu()
	{
		return mJindu;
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
		
		mJindu = www.progress;
		
		if (www.error != null)
		{
			mContent = "error :" + www.error;
		}
		else
		{
			
			mContent = www.text;
			JsonData jd = JsonMapper.ToObject (www.text);

			_urls =new string[jd.Count];
			biao =new string[jd.Count];
		// Only the reply bounds this loop, so pinDaoImg and pinDao need at least as many entries
		// as the items returned.
		for(int i=0;i<jd.Count;i++)
			{
				biao[i]=jd[i]["id"].ToString();
				JsonData image =jd [i]["image"];
				// Example: images [a, b] give b; [a] gives a.
				if(image.Count>=2)
				{

					_urls[i]=image[1].ToString();
				}else
				{
					_urls[i]=image[0].ToString();
				}

				StartCoroutine(DownLoadAllImages(_urls[i],pinDaoImg[i]));
				JsonData videos =jd [i]["videos"];
				XiangQing_Id xqid =pinDao[i].GetComponent<XiangQing_Id>();
				// Each item needs a non-empty videos array with vid and vname.
				xqid.vid=videos[0]["vid"].ToString();
				xqid.title=videos[0]["vname"].ToString();
				xqid.imgurl=_urls[i];

				

			}
		



			
		}
	}
	
	private void DownLoad(JsonData  data)
	{
		
		for (int a = 0; a < data.Count; a++) 
		{
			StartCoroutine(DownLoadAllImages(_urls[a],pinDaoImg[a]));
		}
	}
	
	private IEnumerator DownLoadAllImages(string url, RawImage image)
	{
		WWW www = new WWW(url);
		while(! www.isDone)
		{
			yield return null;
		}
		// A failed download leaves the slot's picture as it was.
		if( www.isDone && www.error == null)
		{
			image.texture=www.texture;
		}
		www.Dispose();
	}
}

/*
 * Fetches the recommended list by POSTing token, version and platform to HostName plus URLPath,
 * then fills up to pinDao.Length slots. Each slot's JieMuJi receives the item's media_id. Slots
 * beyond the returned count have their Button disabled. Each image URL is downloaded into the
 * RawImage with the same index. Start sends the request once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using LitJson;
using System.Collections.Generic;


public class ReMen_Json : MonoBehaviour {
    /// <summary>
    /// This field is serialized, so a value set in the Inspector replaces the JieKo default.
    /// </summary>
    public string HostName = JieKo.HostName;
    /// <summary>
    /// URL
    /// </summary>
    public string URLPath = "/app2/recommend/get-roll";
    /// <summary>
    /// post params
    /// </summary>
    public string[] Parameters = new string[] { "token", "version", "platform" };

	private	 string[] _urls=new string[]{ };

	public  RawImage[] pinDaoImg;

	public  bool isLoad;
	public string videoset_id;
	public 	GameObject[] pinDao;
	public string[] biao;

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
		Debug.Log(post.Count);
		post.Add("version", "v1.0.4");
		post.Add("platform", "testtv");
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

			JsonData data =jd ["data"];
			// Items past the last slot are left out.
			for(int i=0;i<data.Count&&i<pinDao.Length;i++)
			{
			 
				JieMuJi pind= pinDao[i].GetComponent<JieMuJi>();
				pind.id=data[i]["media_id"].ToString();


			}
			// Indexed like pinDaoImg. An entry is written only for items that also have an image
			// slot.
			biao =new string[data.Count];
			// Example: with 3 items and 5 slots, buttons 0 to 2 are enabled and buttons 3 and 4
			// are disabled.
			for(int i=0;i<pinDao.Length;i++)
			{
				if(i>=data.Count)
				{
					pinDao[i].GetComponent<Button>().enabled=false;
				}else 
				{

					pinDao[i].GetComponent<Button>().enabled=true;
				}

			}
			for(int i=0;i<data.Count&&i<pinDaoImg.Length;i++)
			{
				JsonData image =data [i]["image"];
					_urls =new string[data.Count];
					biao[i]=data[i]["media_id"].ToString();
					_urls[i]=image.ToString();
					StartCoroutine(DownLoadAllImages(_urls[i],pinDaoImg[i]));

				}



		

		}
	}

	private void DownLoad(JsonData  data)
	{
		
		for (int i = 0; i < data.Count; i++) 
		{
			StartCoroutine(DownLoadAllImages(_urls[i],pinDaoImg[i]));
		}
	}

	private IEnumerator DownLoadAllImages(string url, RawImage image)
	{
		WWW www = new WWW(url);
		// Waits one frame at a time until the request completes, then assigns its texture and
		// disposes the request.
		while(! www.isDone)
		{
			yield return null;
		}
		if( www.isDone)
		{
			image.texture=www.texture;
		}
		www.Dispose();
	}
}

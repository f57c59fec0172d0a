/*
 * Loads the details of one video set. QingQiuShuJu POSTs token, version, platform and the
 * videoset_id field to HostName plus URLPath, and POST parses the reply. It fills the description,
 * title, director and actor texts. It picks the second image when there are at least two and
 * downloads it into the first RawImage. It stores the image URL and the first video's id on slot
 * 0's XiangQing_Id and in ShiPinURL.vid, then hands slot 0 to its BoFang. Start sends nothing, so
 * callers such as ObjectStateCtrl set videoset_id and call QingQiuShuJu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using LitJson;
using System.Collections.Generic;


public class XiangQing_Json : MonoBehaviour
{
    public Text jieShao;
    public Text biaoqian;
    public Text daoyan;
    public Text yanyuan;
    /// <summary>
    /// 域名
    /// </summary>
    public string HostName = JieKo.HostName;
    /// <summary>
    /// URL
    /// </summary>
    public string URLPath = "/app2/videoset/get-detail";
    /// <summary>
    /// token version platform videoset_id
    /// </summary>
    public string[] Parameters = new string[] { "token", "version", "platform", "videoset_id" };
    private string[] _urls = new string[] { };

    public RawImage[] pinDaoImg;

    public bool isLoad;
    /// <summary>
    /// Must be set before QingQiuShuJu runs, because it is posted as it stands.
    /// </summary>
    public string videoset_id;
    public GameObject[] pinDao;
    public string[] biao;


    private float mJindu;
    private string mContent;


    void Start()
    {
    }
    public void QingQiuShuJu()
    {
        Dictionary<string, string> post = new Dictionary<string, string>();
        post.Add("token", "galrinex");
        Debug.Log(post.Count);
		post.Add("version", JieKo.version);
		post.Add("platform", JieKo.qudaohao);
		post.Add("videoset_id",videoset_id);
        StartCoroutine(POST(HostName + URLPath, post));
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
            JsonData jd = JsonMapper.ToObject(www.text);

            JsonData image = jd["image"];
            _urls = new string[image.Count];
            // Sized by the number of keys in the reply object, but only indices below the image
            // count are written.
            biao = new string[jd.Count];

            XiangQing_Id xqid = pinDao[0].GetComponent<XiangQing_Id>();
            BoFang bof = pinDao[0].GetComponent<BoFang>();
            // Each pass writes the same text values again, so the texts end up as they would after
            // a single pass.
            for (int i = 0; i < image.Count; i++)
            {
                jieShao.text = jd["desc"].ToString();
                biaoqian.text = jd["title"].ToString();
                // An empty director string clears both the director and the actor lines.
                if (jd["director"].ToString() != null && jd["director"].ToString().Length > 0)
                {
                    daoyan.text = "导演：" + jd["director"].ToString();
                    yanyuan.text = "主演：" + jd["actors"].ToString();
                }
                else
                {
                    daoyan.text = null;
                    yanyuan.text = null;
                }
                biao[i] = jd["id"].ToString();
                // Example: with images [a, b] every pass uses b; with [a] it uses a.
                if (image.Count >= 2)
                {
                    _urls[i] = image[1].ToString();
                }
                else
                {
                    _urls[i] = image[0].ToString();
                }
                xqid.imgurl = _urls[i];
                // Every download targets pinDaoImg[0].
                StartCoroutine(DownLoadAllImages(_urls[i]));

            }
	

			JsonData videos = jd["videos"];
			// Only the first video is used, so videos needs at least one entry.
			xqid.vid = videos[0]["vid"].ToString();
			ShiPinURL.vid = videos[0]["vid"].ToString(); //播放视频
			
			// Called after xqid.vid is set, so slot 0 already carries the video id.
			bof.QingQiuShuJu(pinDao[0]);

        }
    }

    private void DownLoad(JsonData data)
    {
        for (int a = 0; a < data.Count; a++)
        {
            StartCoroutine(DownLoadAllImages(_urls[a]));
        }
    }

    private IEnumerator DownLoadAllImages(string url)
    {
        WWW www = new WWW(url);
        while (!www.isDone)
        {
            yield return null;
        }
        if (www.isDone)
        {
            pinDaoImg[0].texture = www.texture;
        }
    }
}

/*
 * Applies native download progress messages to the cache panel's slots. ShuaXin splits a message
 * into url, state, percent and speed, then finds each slot whose download button carries that url.
 * ShuaXin1 sets that slot's mask, text and buttons, using the same state codes as
 * HuanCun.HuanCunYe.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.UI;

public class HuanCunShuaXin : MonoBehaviour {

	public GameObject[] xiazaiBtn;
	
	public GameObject[] zantingBtn;

	public GameObject[] boFangBtn;

	public GameObject[] zheImg;
	
	public Text[] tex;

	public List<string> url;
	string url1;
	int weizhi = 0;
	string panduan;
	string pecent;
	string speed;
	// Use this for initialization
	void Start()
	{}
	/// <summary>
	/// 刷新
	/// </summary>
	/// <param name="message">url, state, percent and speed, joined by H_U_3D.</param>
	public void ShuaXin(string message)
	{
		// A message with fewer than four parts throws on indexing; extra parts are ignored.
		string[] items = Regex.Split(message, "H_U_3D", RegexOptions.IgnoreCase);
		url1 = items[0];
		panduan = items[1];
		pecent = items[2];
		speed = items[3];
				// A message whose url is on no slot of the current page changes nothing.
				for(int i=0;i<xiazaiBtn.Length;i++)
				{
						XiazaiUrl xzurl=xiazaiBtn[i].GetComponent<XiazaiUrl>();
						// Only the slot that shows this url is changed.
						if(xzurl.url==url1)
						{
								weizhi=i;
								ShuaXin1 (weizhi,panduan,pecent,speed);
						}
				}

	}													
	/// <summary>
	/// 刷新
	/// </summary>
	public void ShuaXin1(int weizhi,string panduan,string pecent,string speed)
	{
		// Unlike HuanCunYe, states 1, 2 and 4 leave the play button as it is; only state 3 shows
		// it.
		switch (panduan) {
		case "0":
			break;
		case "1":
			zheImg [weizhi].SetActive (true);
			tex [weizhi].text = "已下载：" + pecent + "%  " + speed+"k/s";
			xiazaiBtn[weizhi].SetActive (false);
			zantingBtn [weizhi].SetActive (true);
			break;
			
		case "2":
			zheImg [weizhi].SetActive (true);
			tex [weizhi].text = "已下载：" + pecent + "%  " + speed+"k/s";
			xiazaiBtn[weizhi].SetActive (true);
			zantingBtn [weizhi].SetActive (false);
			break;
		case "3":
			Debug.Log ("下载完成!");
			zheImg [weizhi].SetActive (false);
			tex [weizhi].text = "下载完成！";
			boFangBtn[weizhi].SetActive (true);
			xiazaiBtn[weizhi].SetActive (false);
			zantingBtn [weizhi].SetActive (false);
			break;
		case "4":
			Debug.Log ("暂停下载!");
			zheImg [weizhi].SetActive (true);
			tex [weizhi].text = "已下载：" + pecent + "%";
			xiazaiBtn[weizhi].SetActive (true);
			zantingBtn [weizhi].SetActive (false);
			
			break;
		}
	}
}

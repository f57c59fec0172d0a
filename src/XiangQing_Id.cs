/*
 * Data for one item slot: video id, image URL and title.
 */
using UnityEngine;
using UnityEngine.UI;
public class XiangQing_Id : MonoBehaviour {

	public string vid;
	public string imgurl;
	public string title;
}

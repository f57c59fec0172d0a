/*
 * Holds a cached entry's local url and title for its play button.
 */
using UnityEngine;

public class HuanCunUrl : MonoBehaviour {
	public string url;
	public string title;
	}

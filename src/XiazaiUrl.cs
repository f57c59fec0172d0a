/*
 * Holds one URL string, set in the Inspector, on a GameObject.
 */
using UnityEngine;

public class XiazaiUrl : MonoBehaviour {
	public string url;
}

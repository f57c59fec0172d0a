/*
 * Component that stores a string id on its GameObject.
 */
using UnityEngine;

public class JieMuJi : MonoBehaviour {
	public string id;
}

using UnityEngine;

/// <summary>
/// One channel button or tag: the channel's id and title, set in the scene.
/// </summary>
public class PinDao : MonoBehaviour {
	public string id;
	public string title;
}

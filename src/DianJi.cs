/*
 * Dian loads the scene Example05-Red+Mask+EmissivePlanet.
 */
using UnityEngine;

public class DianJi : MonoBehaviour {

	/// <summary>
	/// VR播放的启动方法，点击播放按钮，启动！
	/// </summary>
	public void Dian()
	{
		Application.LoadLevel ("Example05-Red+Mask+EmissivePlanet");
	}
}

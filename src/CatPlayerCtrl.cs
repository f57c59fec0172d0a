using UnityEngine;
using ClockStone;
using UnityEngine.UI;

/// <summary>
/// Each frame, a position at or past jumpNode[1] is sent back to jumpNode[0]. The buttons seek to
/// the start of later sections.
/// </summary>
public class CatPlayerCtrl : MonoBehaviour {
	public int[] jumpNode;
	int timer;
	// Use this for initialization
	void Start () 
	{
		// Section starts in ascending order. The range checks in Update depend on this order.
		jumpNode = new int[]{13000, 43000, 73000, 107000, 127000, 155000};
	}
	
	// Update is called once per frame
	void Update () 
	{
		timer = PlayerControl.instance.getSeekPosition ();
		if (timer >= jumpNode [1] && timer < jumpNode [2]) 
		{
			PlayerControl.instance.m_SeekTo(jumpNode[0]);
		}
		else if(timer >= jumpNode [2] && timer < jumpNode [3])
		{
			PlayerControl.instance.m_SeekTo(jumpNode[0]);
		}
		else if(timer >= jumpNode [3] && timer < jumpNode [4])
		{
			PlayerControl.instance.m_SeekTo(jumpNode[0]);
		}
		else if(timer>=jumpNode[4] && timer<jumpNode[5])
		{
			PlayerControl.instance.m_SeekTo(jumpNode[0]);
		}
		else if(timer>=jumpNode[5])
		{
			PlayerControl.instance.m_SeekTo(jumpNode[0]);
		}
	}

	public void OnClickWithPen()
	{
		PlayerControl.instance.m_SeekTo(jumpNode[1]);
	}

	public void OnClickWithCar()
	{
		PlayerControl.instance.m_SeekTo(jumpNode[2]);
	}

	public void OnClickWithTools()
	{
		PlayerControl.instance.m_SeekTo(jumpNode[3]);
	}

	public void OnClickWithDogs()
	{
		PlayerControl.instance.m_SeekTo(jumpNode[4]);
	}
}

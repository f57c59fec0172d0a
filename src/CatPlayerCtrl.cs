using UnityEngine;
using ClockStone;
using UnityEngine.UI;

/// <summary>
/// The menu part [jumpNode[0], jumpNode[1]) loops. The buttons seek to the start of a later
/// section, which plays to the next node and then returns to jumpNode[0].
/// </summary>
public class CatPlayerCtrl : MonoBehaviour {
	public int[] jumpNode;
	int position;
	int section;//所选段落，0为菜单
	// Use this for initialization
	void Start () 
	{
		// Section starts in ascending order. The range checks in Update depend on this order.
		jumpNode = new int[]{13000, 43000, 73000, 107000, 127000, 155000};
	}
	
	// Update is called once per frame
	void Update () 
	{
		position = PlayerControl.instance.getSeekPosition ();
		// A position in the menu part ends the chosen section. Past the menu part, only the chosen
		// section plays; any other position returns to the menu.
		if (position < jumpNode [1])
		{
			section = 0;
		}
		else if (position < jumpNode [section] || position >= jumpNode [section + 1]) 
		{
			section = 0;
			PlayerControl.instance.m_SeekTo(jumpNode[0]);
		}
	}

	public void OnClickWithPen()
	{
		section = 1;
		PlayerControl.instance.m_SeekTo(jumpNode[1]);
	}

	public void OnClickWithCar()
	{
		section = 2;
		PlayerControl.instance.m_SeekTo(jumpNode[2]);
	}

	public void OnClickWithTools()
	{
		section = 3;
		PlayerControl.instance.m_SeekTo(jumpNode[3]);
	}

	public void OnClickWithDogs()
	{
		section = 4;
		PlayerControl.instance.m_SeekTo(jumpNode[4]);
	}
}

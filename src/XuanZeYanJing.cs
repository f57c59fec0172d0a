/*
 * Chooses the startup scene in Awake. When u3 is set it uses the Inspector value pan; otherwise it
 * asks the Android helper for the glasses type. "1" loads Dvr, while "2" or any other value loads
 * Card. An empty reply loads nothing and logs an error.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class XuanZeYanJing : MonoBehaviour {
	public string pan;
	public bool  u3=true;
	
	private static Dictionary<string,int > di;
	// Use this for initialization
	void Awake()
	{

	 	    if(u3)
			{
			 XuanZhe(pan);
			}else
			{
				string queRen=string.Empty;
				AndroidJavaClass jc= new AndroidJavaClass("com.galrinex.vr.tools.UnityTools");		
				queRen =jc.CallStatic<string>("getGlasses");
				if(!string.IsNullOrEmpty(queRen))
				{
					
					XuanZhe(queRen);
					
				}else
				{
					Debug.LogError("Glass type is null!S");
				}
				
				


			}
	
	}
	void Start () {

	}
	public void XuanZhe(string str)
	{

		switch (str) {
		case  "1":Application.LoadLevel ("Dvr");
			break;
		case "2":Application.LoadLevel ("Card");
			break;
		default: Application.LoadLevel ("Card");
			break;
		}
	}

	
}

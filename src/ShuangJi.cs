using UnityEngine;

public class ShuangJi : MonoBehaviour {
	float dian=0;
	bool buttonDown=false;
	public GameObject ca;
	float zeroy;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Mouse0))
		{
			buttonDown = true;
		}
		
		if (buttonDown) 
		{
			dian+=Time.deltaTime;
		}
		// Once 0.3 seconds pass after a press, both timer and flag reset.
		if(dian>0.3f)
		{
			buttonDown=false;
			dian=0;
		}
	
	}
}

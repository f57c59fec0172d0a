using UnityEngine;
using UnityEngine.UI;
public class TitleContral : MonoBehaviour {
	public Text text;
	float timer;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime; 
		// After 3 seconds the text fades to black over 1 second. After 6 seconds the object hides.
		if(timer>3f)
		{
			// The fade starts once, on the frame that passes 3 seconds.
			if(timer-Time.deltaTime<=3f)
				text.CrossFadeColor(Color.black,1f,true,true);
			if(timer>6f)
			{

				gameObject.SetActive(false);
			}
				

		}
	
	}
}

/*
 * Cycles the material's main texture through textures every deltaTime seconds while the component
 * is enabled. Disabling stops the coroutine, and index keeps its place, so re-enabling shows the
 * frame it stopped on. An empty textures array throws on the modulo.
 */
using UnityEngine;
using System.Collections;

public class FrameAnimation : MonoBehaviour {
	public Texture2D[] textures;
	public float deltaTime=0.2f;

	private MeshRenderer mr;
	
	private int index;
	// Use this for initialization
	void Awake ()
	{
		mr = transform.GetComponent<MeshRenderer> ();
			
	}
	void OnEnable ()
	{
		StartCoroutine (PlayAnimation ());
	}
	void OnDisable ()
	{
		StopAllCoroutines ();
	}
	// Update is called once per frame
	void Update () {
	
	}
	
	private IEnumerator PlayAnimation ()
	{
		while (this.gameObject.activeSelf) {
						index %= textures.Length;
			mr.material.mainTexture=textures[index];
			yield return new WaitForSeconds(deltaTime);
			index++;
			
				}
	}
}

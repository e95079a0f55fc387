/*
 * After each camera render, copies the 400 by 300 lower-left screen area into the texture shown by
 * Mat.
 */
using UnityEngine;

public class espejo : MonoBehaviour {
	private static Texture2D RenderedTexture;
	public Material Mat;
	
	// Use this for initialization
	void Start () {
		RenderedTexture = new Texture2D(400,300);
		Mat.mainTexture = RenderedTexture;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnPostRender() {
		RenderedTexture.ReadPixels(new Rect(0,0,400, 300),0,0);
		RenderedTexture.Apply();
	}
}

/*
 * Acts as a clickable screen button. At start its GUITexture is moved left by half the screen
 * width. A click plays a beep, waits, sends "MuestraCompleto" to the "publicidadadmob" object and
 * loads "bathroom". Escape sends that object "OcultaTodos" and then "MuestraCompleto".
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent (typeof (AudioSource))]
public class BotonBanyos : MonoBehaviour {
	public AudioClip beep;

	public void Start () {
		// For a 1080-pixel-wide screen the inset x becomes -540.
		var centeredX = -Screen.width/2;
		var position = GetComponent<GUITexture>().pixelInset;
		position.x = centeredX;
		GetComponent<GUITexture>().pixelInset = position;
	}

	public void Update () {
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			GameObject.Find ("publicidadadmob").GetComponent ("GoogleMobileAdsDemoScript").SendMessage("OcultaTodos");
			GameObject.Find ("publicidadadmob").GetComponent ("GoogleMobileAdsDemoScript").SendMessage("MuestraCompleto");
		}
	}

	public void OnMouseDown () {
		StartCoroutine (OpenLevel ("bathroom"));
	}

	public IEnumerator OpenLevel (string level) {
		GetComponent<AudioSource>().PlayOneShot (beep);
		// The 0.8 s pause lets the beep play before the level load replaces the scene.
		yield return new WaitForSeconds (0.8f);
		
		GameObject.Find ("publicidadadmob").GetComponent ("GoogleMobileAdsDemoScript").SendMessage("MuestraCompleto");
		Application.LoadLevel(level);
	}

}

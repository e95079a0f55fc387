/*
 * Places a GUITexture button at the left edge of the screen, scaled by a whole-number factor taken
 * from the screen's DPI. A click or the Escape key starts OpenLevel, which shows the Loading
 * object, hides Luz, plays the beep and then loads "encasa1".
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Boo.Lang;

[Serializable]
[RequireComponent(typeof(AudioSource))]
public class btnRetornoHome : UnityEngine.MonoBehaviour
{
	public AudioClip beep;

	private DeviceOrientation hori;
	public float scrfactor = 1;
	public GameObject Loading;
	public GameObject Luz;

	public virtual void Start()
	{
		// Integer division: a 1081-pixel-wide screen gives -540.
		var x = -Screen.width / 2;
		Rect inset = GetComponent<GUITexture>().pixelInset;
		inset.x = x;
		GetComponent<GUITexture>().pixelInset = inset;

		float resolution = Screen.dpi;
		Debug.Log("Res: " + resolution);
		// At 326 dpi the factor is 2*326/288 = 2.26, which the floor turns into 2. A DPI of 0, or
		// anything under 144, forces 1.
		if (resolution != 0)
			scrfactor = 2 * resolution / 288;
		if (resolution < 144)
			scrfactor = 1;
		scrfactor = Mathf.Floor(scrfactor);

		x = -Screen.width / 2;
		inset = GetComponent<GUITexture>().pixelInset;
		inset.x = x;
		GetComponent<GUITexture>().pixelInset = inset;

		// The factor also scales the 80-pixel lift off the bottom edge, so the gap grows with the
		// button's size.
		var y = (-Screen.height / 2) + (80 * scrfactor);
		inset = GetComponent<GUITexture>().pixelInset;
		inset.y = y;
		GetComponent<GUITexture>().pixelInset = inset;

		inset = GetComponent<GUITexture>().pixelInset;
		inset.width *= scrfactor;
		GetComponent<GUITexture>().pixelInset = inset;

		inset = GetComponent<GUITexture>().pixelInset;
		inset.height *= scrfactor;
		GetComponent<GUITexture>().pixelInset = inset;
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			StartCoroutine(OpenLevel("encasa1"));
		}
	}

	public virtual void OnMouseDown()
	{
		StartCoroutine(OpenLevel("encasa1"));
	}

	public virtual IEnumerator OpenLevel(string level)
	{
		Loading.SetActive(true);
		Luz.SetActive(false);
		GetComponent<AudioSource>().PlayOneShot(beep, 1);
		// The 0.8 second wait lets the beep play before the scene is replaced.
		yield return new WaitForSeconds(0.8f);
		Application.LoadLevel(level);
	}
}

/*
 * Builds the augmented-reality background from fake webcam names and checks camera switching,
 * mirroring and rotation. It then checks the virtual kitten's skin, zoom and exit, and the
 * shake-driven step counter.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RealidadTests : Escena
{
	static transparente Fondo(params string[] camaras)
	{
		// Registers the device names the fake webcam list returns; the first is expected to play.
		Engine.WebCams.AddRange(camaras);
		GameObject plano = new GameObject("planofondo");
		// An x scale of 2 makes the mirrored flip to -2 visible.
		plano.transform.localScale = new Vector3(2, 1, 1);
		plano.AddComponent<Renderer>();
		var fondo = plano.AddComponent<transparente>();
		fondo.BtnCamara = new GameObject("BtnCamara");
		Engine.Frame();
		return fondo;
	}

	static WebCamTexture Imagen(transparente fondo) { return (WebCamTexture)fondo.GetComponent<Renderer>().material.mainTexture; }

	[Fact]
	public void TheFirstCameraPlaysAndSwitchingMirrorsThenWrapsBack()
	{
		var fondo = Fondo("Back", "Front");
		Assert.True(Imagen(fondo).isPlaying);
		Assert.Equal("Back", Imagen(fondo).deviceName);
		Assert.True(fondo.BtnCamara.activeSelf);
		fondo.ConmutaCamara();
		Assert.Equal("Front", Imagen(fondo).deviceName);
		// The second camera mirrors the plane; switching past the last wraps to the first and
		// restores scale and rotation.
		Assert.Equal(-2, fondo.transform.localScale.x);
		fondo.transform.rotation = Quaternion.Euler(0, 0, 90);
		fondo.ConmutaCamara();
		Assert.Equal("Back", Imagen(fondo).deviceName);
		Assert.Equal(new Vector3(2, 1, 1), fondo.transform.localScale);
		Assert.True(fondo.transform.rotation == Quaternion.identity);
		fondo.Rota();
		Assert.True(fondo.GetComponent<Renderer>().material.matrices.ContainsKey("_TextureRotation"));
	}

	[Fact]
	public void WithOneCameraTheSwitchButtonHides()
	{
		Assert.False(Fondo("Back").BtnCamara.activeSelf);
	}

	[Fact]
	public void TheKittenShowsItsSkinZoomsAndEscapeGoesHome()
	{
		// Skin index 3 picks the fourth texture.
		PlayerPrefs.SetInt("piel", 3);
		var fondo = Fondo("Back");
		var gato = new GameObject("gatito").AddComponent<gatovirtual>();
		gato.gameObject.AddComponent<Animator>();
		gato.mallagato = gato.gameObject.AddComponent<Renderer>();
		gato.Pieles = new[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
		gato.ZLevel = new GameObject("Zoom").AddComponent<Slider>();
		gato.Loading = new GameObject("Loading");
		gato.Loading.SetActive(false);
		gato.Luz = new GameObject("Luz");
		Engine.Frame();
		Assert.Same(gato.Pieles[3], gato.mallagato.material.mainTexture);
		gato.ZLevel.value = 1.5f;
		gato.Zoom();
		Assert.Equal(new Vector3(1.5f, 1.5f, 1.5f), gato.transform.localScale);
		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		// Escape stops the webcam and shows Loading before the home scene loads.
		Assert.False(Imagen(fondo).isPlaying);
		Assert.True(gato.Loading.activeSelf);
		Engine.Run(1);
		Assert.Equal("encasa1", Application.loadedLevelName);
	}

	[Fact]
	public void ShakingMakesTheKittenRunAndQuietMakesItSit()
	{
		var gato = new GameObject("Gato");
		var gps = new GameObject("gps").AddComponent<gpsinfo>();
		gps.Gato = gato;
		gps.anim = gato.AddComponent<Animator>();
		gps.Info = new GameObject("Info").AddComponent<Text>();
		gps.txtime = new GameObject("txtime").AddComponent<Text>();
		Engine.Acceleration = new Vector3(0, -0.5f, -0.8f);
		Engine.Run(1);
		// A resting acceleration of 0, -0.5, -0.8 tilts the kitten to 45 degrees.
		Assert.InRange(gato.transform.localEulerAngles.x, 44.9f, 45.1f);
		// Two shakes 24 frames apart read as 12 and set Velo to 3; quiet drops it to 9 after one
		// second and to 0 about five seconds later, when the kitten sits.
		Engine.Acceleration = new Vector3(0, -0.5f, -1.5f);
		Engine.Frame();
		Engine.Acceleration = new Vector3(0, 0, -1);
		Engine.Run(23 / 60f);
		Engine.Acceleration = new Vector3(0, -0.5f, -1.5f);
		Engine.Frame();
		Assert.Equal("12", gps.Info.text);
		Assert.Equal(3, gps.anim.GetFloat("Velo"));
		Engine.Acceleration = new Vector3(0, 0, -1);
		Engine.Run(1);
		Assert.Equal("9", gps.Info.text);
		Engine.Run(4.1f);
		Assert.Equal("0", gps.Info.text);
		Assert.True(gps.anim.GetBool("Sentado"));
	}
}

/*
 * Drives the living-room extras: the moves to the garden and the playroom, the laser, zoom, the TV
 * with a camera, the dimmed menu, the other kittens and the skeleton. Unlocks and kitten counts
 * come from prefs saved before loading, and Random seeds fix the idle choices. Results are read
 * from positions, animator flags, light intensity, sprites and the TV's WebCamTexture.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CasaExtrasTests : Escena
{
	[Fact]
	public void UnlockedGardenTakesEveryoneThereAndBack()
	{
		PlayerPrefs.SetInt("Jardin", 1);
		PlayerPrefs.SetInt("OtroGatito", 1);
		Carga("encasa1");
		Transform drone = GameObject.Find("Drone").transform;
		Vector3 sitio = drone.position, salon = Gato().transform.position, camara = Camera.main.transform.position;
		// The drone is moved away to show that the garden move puts it back in its place.
		drone.position = new Vector3(-8, 2, 0);
		var boton = GameObject.Find("BotonJardin").GetComponent<botonjardin>();
		boton.BotonPulsadoJardin();
		Engine.Run(0.3f);
		Assert.Equal(sitio, drone.position);
		// With OtroGatito 1 the second kitten follows: the kitten goes to x −6.35, Gatito2 to −6
		// and the camera to −5.7; going back returns Gatito2 to 2.38 and the camera exactly.
		Assert.Equal(-6.35f, Gato().transform.position.x, 2);
		Assert.Equal(-6f, GameObject.Find("Gatito2").transform.position.x, 2);
		Assert.Equal(-5.7f, Camera.main.transform.position.x, 2);
		boton.BotonPulsadoJardin();
		Engine.Run(0.3f);
		Assert.Equal(salon.x, Gato().transform.position.x, 2);
		Assert.Equal(2.38f, GameObject.Find("Gatito2").transform.position.x, 2);
		Assert.Equal(camara, Camera.main.transform.position);
	}

	[Fact]
	public void LeftAloneInTheGardenItGoesToAToy()
	{
		Random.InitState(1);
		PlayerPrefs.SetInt("Jardin", 1);
		Carga("encasa1");
		GameObject.Find("BotonJardin").GetComponent<botonjardin>().BotonPulsadoJardin();
		Engine.Run(21);
		Vector3 seta = GameObject.Find("mushroom_1").transform.position, drone = GameObject.Find("Drone").transform.position;
		float minima = float.MaxValue;
		for (int i = 0; i < 600; i++)
		{
			Engine.Frame();
			// This is the nearest approach to either toy over 600 frames; 0.45 just clears √0.2 ≈
			// 0.447.
			minima = System.Math.Min(minima, System.Math.Min(Distancia(Gato().transform.position, seta), Distancia(Gato().transform.position, drone)));
		}
		// It stops once within the garden's reach, a squared distance of 0.2.
		Assert.InRange(minima, 0, 0.45f);
	}

	[Fact]
	public void UnlockedPlayroomTakesTheKittenThere()
	{
		PlayerPrefs.SetInt("Habita", 1);
		Carga("encasa1");
		GameObject.Find("BotonHabita").GetComponent<botonhabitajuego>().PulsaBoton();
		Engine.Run(0.3f);
		// The playroom puts the kitten at x 10.6, the camera at 10.91 and the ceiling light at
		// 0.7.
		Assert.Equal(10.6f, Gato().transform.position.x, 2);
		Assert.Equal(10.91f, Camera.main.transform.position.x, 2);
		Assert.Equal(0.7f, GameObject.Find("luztecho").GetComponent<Light>().intensity);
	}

	[Fact]
	public void LaserSendsTheKittenAfterTheDotAndItPounces()
	{
		Carga("encasa1");
		// Turning the laser on dims the light to 0.4 and shows the line and the dot. The dot lands
		// within 0.05 of the tap, the kitten pounces within four seconds, and turning the laser
		// off restores 1.
		Gato().LaserBtn();
		Assert.True(Camera.main.GetComponent<LineRenderer>().enabled);
		Assert.True(Gato().BolaLaser.activeSelf);
		Assert.Equal(0.4f, GameObject.Find("luztecho").GetComponent<Light>().intensity);
		var punto = new Vector3(2.0f, 0, -1.8f);
		Toca(punto);
		Assert.InRange(Distancia(Gato().BolaLaser.transform.position, punto), 0, 0.05f);
		Engine.Run(4);
		Assert.True(Anim().GetBool("Punch"));
		Gato().LaserBtn();
		Assert.False(Gato().BolaLaser.activeSelf);
		Assert.Equal(1f, GameObject.Find("luztecho").GetComponent<Light>().intensity);
	}

	[Fact]
	public void ZoomTogglesItsImageAndNarrowsTheView()
	{
		Carga("encasa1");
		Engine.Run(1);
		float antes = Camera.main.fieldOfView;
		var zoom = GameObject.Find("BotonZoom").GetComponent<botonzoom>();
		zoom.BotonZoomPulsado();
		Assert.Same(zoom.ImagenUnLock, zoom.Imagen.sprite);
		Engine.Run(3);
		// Three seconds of zoom narrow the view by 8 to 10 degrees.
		Assert.InRange(antes - Camera.main.fieldOfView, 8, 10);
		zoom.BotonZoomPulsado();
		Assert.Same(zoom.ImagenLock, zoom.Imagen.sprite);
	}

	[Fact]
	public void TvRisesShowsTheCameraAndGoesDownAgain()
	{
		// The two cameras are added before the scene loads, so the TV starts on "Front" and
		// switching reaches "Back".
		Engine.WebCams.Add("Front");
		Engine.WebCams.Add("Back");
		Escenas.Registra();
		Engine.Load("encasa1");
		GameObject.Find("Fondo").transform.localRotation = Quaternion.Euler(90, 0, 0);
		Engine.Frame();
		var tv = GameObject.Find("TV").GetComponent<tvsalon>();
		tv.BotonPulsado();
		Engine.Run(4);
		Assert.InRange(tv.transform.position.y, 0.49f, 0.52f);
		var imagen = (WebCamTexture)tv.Fondo.GetComponent<Renderer>().material.mainTexture;
		Assert.True(imagen.isPlaying);
		Assert.Equal("Front", imagen.deviceName);
		Gato().Particulas.enableEmission = false;
		tv.ConmutaCamara();
		// On the back camera Fondo is mirrored by a negative x scale; after switching back, its
		// rotation is still the 90-degree one set above.
		Assert.True(tv.Fondo.transform.localScale.x < 0);
		Assert.Equal("Back", imagen.deviceName);
		tv.ConmutaCamara();
		Assert.Equal("Front", imagen.deviceName);
		Assert.True(Quaternion.Euler(90, 0, 0) == tv.Fondo.transform.rotation);
		tv.Rota();
		Assert.True(tv.Fondo.GetComponent<Renderer>().material.matrices.ContainsKey("_TextureRotation"));
		// Pressing again stops the camera and lowers the TV to about 0.11 within four seconds.
		tv.BotonPulsado();
		Assert.False(imagen.isPlaying);
		Engine.Run(4);
		Assert.InRange(tv.transform.position.y, 0.1f, 0.13f);
	}

	[Fact]
	public void MenuPanelOpensOverADimmedOverlayStopsTheKittenAndEscapeClosesIt()
	{
		Carga("encasa1");
		// The tap sets the kitten trotting, so opening the menu can be seen to stop it.
		Toca(new Vector3(2.0f, 0, -1.8f));
		var menu = GameObject.Find("PanelesMenu").GetComponent<paneloscuroui>();
		menu.BtnJuegos();
		Assert.True(GameObject.Find("PanelJuegos2"));
		Assert.Contains(menu.Beep, menu.GetComponent<AudioSource>().played);
		Engine.Run(2);
		// After two seconds the overlay alpha is 0.7 to 0.75; Escape closes both panels without
		// leaving the scene.
		Assert.InRange(GameObject.Find("PanelOscuro").GetComponent<Image>().color.a, 0.7f, 0.75f);
		Assert.False(Anim().GetBool("Trota"));
		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.Null(GameObject.Find("PanelJuegos2"));
		Assert.Null(GameObject.Find("PanelOscuro"));
		Assert.Equal("encasa1", Application.loadedLevelName);
	}

	[Fact]
	public void OtherKittensSitThenTrotAndSleepWithTheKitten()
	{
		Random.InitState(2);
		PlayerPrefs.SetInt("OtroGatito", 2);
		Carga("encasa1");
		Engine.Run(9);
		Assert.True(Anim("Gatito3").GetBool("Sentado"));
		bool trota = false;
		// Up to 3600 frames are stepped until Gatito3 trots.
		for (int i = 0; i < 3600 && !trota; i++) { Engine.Frame(); trota = Anim("Gatito3").GetBool("Trota"); }
		Assert.True(trota);
		// Setting durmiendo sends the other kitten to sleep on the next frame.
		GatoEnCasa.Nivel.durmiendo = 1;
		Engine.Frame();
		Assert.True(Anim("Gatito3").GetBool("Duerme"));
	}

	[Fact]
	public void SkeletonAttacksAndPushesTheKittens()
	{
		var esqueleto = new GameObject("esqueleto");
		esqueleto.AddComponent<AudioSource>();
		var script = esqueleto.AddComponent<esqueleto>();
		script.animator = esqueleto.AddComponent<Animator>();
		foreach (string nombre in new[] { "Gatito", "Gatito2" })
		{
			var gato = new GameObject(nombre);
			gato.AddComponent<Rigidbody>();
			esqueleto.SendMessage("OnCollisionEnter", new Collision(gato.AddComponent<Collider>()));
			Assert.True(script.animator.GetBool("Attack"));
			Assert.True(gato.GetComponent<Rigidbody>().velocity.z > 0);
			// Attack is reset so that the second kitten's collision is checked on its own.
			script.animator.SetBool("Attack", false);
		}
	}
}

/*
 * Drives the street scene by sending OnTriggerEnter and OnCollisionEnter straight to objects, with
 * Gatito's collider or another one, instead of moving them into contact. It checks the start
 * state, coins, pick-ups that dress the kitten, mounting the motorbike and the horse and getting
 * off, the key door, the barrel, banking coins on leaving, the fog and the horse's walk. The
 * string Toca sends the named object's collider to the kitten, and Interfaz fetches the
 * interfacejog holding the ride and camera objects.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CalleTests : Escena
{
	static interfacejog Interfaz() { return GameObject.Find("Interface").GetComponent<interfacejog>(); }
	static Collider Jugador() { return GameObject.Find("Gatito").GetComponent<Collider>(); }
	static void Toca(string cosa) { GameObject.Find("Gatito").SendMessage("OnTriggerEnter", GameObject.Find(cosa).GetComponent<Collider>()); }

	[Fact]
	public void StartsOnFootInItsSkinAndNameWithTheSign()
	{
		PlayerPrefs.SetInt("TipoGato", 1);
		PlayerPrefs.SetInt("piel", 4);
		PlayerPrefs.SetString("nombre", "Tom");
		Carga("enlacalle");
		var gato = GameObject.Find("Gatito").GetComponent<Gatito>();
		Assert.Same(gato.Pieles[4], gato.rend.material.mainTexture);
		Assert.Equal("Tom", GameObject.Find("NombreTexto").GetComponent<Text>().text);
		// The kitten starts with no collar and no helmet.
		Assert.False(gato.Complementos[0].activeSelf || gato.Casco.activeSelf);
		Assert.False(GameObject.Find("Musica").GetComponent<AudioSource>().mute);
		Assert.True(Interfaz().CamGato.activeSelf && !Interfaz().CamCaballo.activeSelf);
		Assert.True(Interfaz().CartelIni.activeSelf);
		Interfaz().PulsaOkInicial();
		Assert.False(Interfaz().CartelIni.activeSelf);
	}

	[Fact]
	public void ACoinCountsOnceAndGoes()
	{
		Carga("enlacalle");
		GameObject moneda = GameObject.Find("Moneda");
		moneda.SendMessage("OnTriggerEnter", Jugador());
		// The second trigger must be ignored: one count, one sound.
		moneda.SendMessage("OnTriggerEnter", Jugador());
		Assert.Equal("5", Interfaz().MarcadorMonedas.text);
		Assert.Single(moneda.GetComponent<AudioSource>().played);
		Assert.False(moneda.GetComponent<SpriteRenderer>().enabled);
		Engine.Run(1);
		Assert.False(moneda);
	}

	[Fact]
	public void PickUpsDressTheKittenAndTheHelmetLetsItRideTheMotorbike()
	{
		Carga("enlacalle");
		var gato = GameObject.Find("Gatito").GetComponent<Gatito>();
		// Right after loading, the collar is not put on; the same touch works two seconds later,
		// at the second Toca on the collar.
		Toca("collar");
		Assert.False(gato.Complementos[0].activeSelf);
		Engine.Run(2);
		// Without the helmet on, and then with no helmet object at all, the motorbike stays where
		// it is.
		Toca("motocross");
		Assert.True(GameObject.Find("motocross"));
		GameObject casco = gato.Casco;
		gato.Casco = null;
		Toca("motocross");
		Assert.True(GameObject.Find("motocross"));
		gato.Casco = casco;
		Toca("collar");
		Toca("cascomoto");
		Assert.True(gato.Complementos[0].activeSelf && gato.Casco.activeSelf);
		Assert.Null(GameObject.Find("cascomoto"));
		// Mounting removes the bike, hides the kitten and shows GatoEnMoto standing.
		Toca("motocross");
		Assert.Null(GameObject.Find("motocross"));
		Assert.False(gato.gameObject.activeSelf);
		Assert.True(Interfaz().GatoEnMoto.activeSelf);
		Assert.True(Interfaz().GatoEnMoto.GetComponent<Animator>().GetBool("DePie"));
	}

	[Fact]
	public void TheHorseMountsAndBajaDeAlgoGetsOffAside()
	{
		Carga("enlacalle");
		Engine.Run(2);
		Toca("Horse");
		var jog = Interfaz();
		Assert.True(jog.GatoEnCaballo.activeSelf && jog.CamCaballo.activeSelf);
		Assert.False(jog.Gato.activeSelf || jog.CamGato.activeSelf);
		jog.BajaDeAlgo();
		Assert.True(jog.Gato.activeSelf && jog.CamGato.activeSelf);
		Assert.False(jog.GatoEnCaballo.activeSelf);
		// Getting off puts the kitten at the horse's position plus (1, 0, 1), with a forward push
		// along z.
		Assert.Equal(jog.GatoEnCaballo.transform.position + new Vector3(1, 0, 1), jog.Gato.transform.position);
		Assert.True(jog.Gato.GetComponent<Rigidbody>().velocity.z > 0);
		// A second BajaDeAlgo while on foot leaves the kitten active.
		jog.BajaDeAlgo();
		Assert.True(jog.Gato.activeSelf);
	}

	[Fact]
	public void TheKeyDoorNeedsTheKeyAndADoorSwingsOpenOnce()
	{
		Carga("enlacalle");
		GameObject llave = GameObject.Find("PuertaLLave");
		llave.SendMessage("OnTriggerEnter", Jugador());
		Assert.True(GameObject.Find("Mensaje"));
		Assert.Equal("You need a key!", GameObject.Find("TextoMensaje").GetComponent<Text>().text);
		PlayerPrefs.SetInt("LLavePuerta", 1);
		// Two triggers with the key still play one sound, and the door rests between 60 and 61
		// degrees.
		llave.SendMessage("OnTriggerEnter", Jugador());
		llave.SendMessage("OnTriggerEnter", Jugador());
		Engine.Run(6);
		Transform hoja = llave.GetComponent<abrepuerta>().puerta.transform;
		Assert.InRange(hoja.localEulerAngles.y, 60, 61);
		Engine.Run(1);
		Assert.InRange(hoja.localEulerAngles.y, 60, 61);
		Assert.Single(llave.GetComponent<AudioSource>().played);
	}

	[Fact]
	public void TheKittenMakesABarrelExplodeAndAnythingElseThuds()
	{
		Carga("enlacalle");
		GameObject barril = GameObject.Find("Barril");
		var bum = barril.GetComponent<explota>();
		// A hit right after loading is silent; after two seconds the barrel ignores itself, thuds
		// for the horse, explodes for the kitten once and ignores the next hit.
		barril.SendMessage("OnCollisionEnter", new Collision(Jugador()));
		Assert.Empty(barril.GetComponent<AudioSource>().played);
		Engine.Run(2);
		barril.SendMessage("OnCollisionEnter", new Collision(barril.GetComponent<Collider>()));
		Assert.Empty(barril.GetComponent<AudioSource>().played);
		barril.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Horse").GetComponent<Collider>()));
		barril.SendMessage("OnCollisionEnter", new Collision(Jugador()));
		barril.SendMessage("OnCollisionEnter", new Collision(Jugador()));
		Assert.Equal(new[] { bum.golpe, bum.SExplo }, barril.GetComponent<AudioSource>().played);
		GameObject efecto = GameObject.Find("Explosion(Clone)");
		Engine.Run(1.1f);
		Assert.False(efecto);
	}

	[Fact]
	public void LeavingBanksTheCoinsAndGoesHome()
	{
		PlayerPrefs.SetInt("puntos", 10);
		Carga("enlacalle");
		// Seven coins plus the saved 10 are banked, as 17, only between 1.4 and 1.6 seconds.
		Interfaz().RecibeMoneda(7);
		Engine.PressKey(KeyCode.Escape);
		Engine.ReleaseKey(KeyCode.Escape);
		Engine.Frame();
		Assert.False(GameObject.Find("PanelFinal"));
		Assert.Equal(0, GameObject.Find("Luz").GetComponent<Light>().intensity);
		Assert.True(GameObject.Find("Loading").activeSelf);
		Engine.Run(1.4f);
		Assert.Equal(10, PlayerPrefs.GetInt("puntos"));
		Engine.Run(0.2f);
		Assert.Equal(17, PlayerPrefs.GetInt("puntos"));
		Assert.Equal("encasa1", Application.loadedLevelName);
	}

	[Fact]
	public void NieblaTogglesTheFogAndTheHorseWalksToItsStop()
	{
		Carga("enlacalle");
		bool niebla = RenderSettings.fog;
		Interfaz().Niebla();
		Assert.Equal(!niebla, RenderSettings.fog);
		var caballo = GameObject.Find("Caballo").GetComponent<caballo>();
		caballo.transform.position = new Vector3(0, 0, 3);
		// Anda puts the horse at z 5 at once; it then walks to about z 1.65 and stops within 4.5
		// seconds.
		caballo.Anda();
		Assert.Equal(5, caballo.transform.position.z);
		Engine.Run(4.5f);
		Assert.False(caballo.anim.GetBool("Anda"));
		Assert.InRange(caballo.transform.position.z, 1.64f, 1.66f);
	}
}

/*
 * Drives the start of the living-room scene and its buttons: restoring a saved kitten, the first
 * run, dirt, counters and alerts, options kept across loads, Escape, the game and shop buttons,
 * delayed points and purchases. Prefs are written before loading and read back afterwards,
 * sometimes along with the prefs file and Engine.Logs. Ahora gives the current Unix time in
 * seconds, so saved times such as "nacimiento" and "ultimahora" can be set relative to now. Log
 * lines such as "Video: none shown" and "Purchase unlock all: not paid" come from PlayV4VCAdButton
 * and Purchaser.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CasaTests : Escena
{
	static int Ahora() { return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds; }
	static interfaceGato Interfaz() { return GameObject.Find("Interface").GetComponent<interfaceGato>(); }

	[Fact]
	public void StartRestoresTheSavedKitten()
	{
		PlayerPrefs.SetInt("nivel", 4);
		PlayerPrefs.SetInt("contahambre", 600);
		PlayerPrefs.SetInt("piel", 1);
		PlayerPrefs.SetString("nombre", "Tom");
		// A birth ten days and an hour ago counts as 10 whole days, which is shown in Dias.
		PlayerPrefs.SetInt("nacimiento", Ahora() - 10 * 86400 - 3600);
		PlayerPrefs.SetInt("ultimahora", Ahora() - 3600);
		PlayerPrefs.SetInt("ColorMuebles", 2);
		PlayerPrefs.SetInt("Halloween", 1);
		PlayerPrefs.SetInt("partyhat", 1);
		// Hat and glasses choices are counted from 1: sombreactual 1 wears Sombreros[0] and
		// gafaactual 2 wears Gafas[1].
		PlayerPrefs.SetInt("sombreactual", 1);
		PlayerPrefs.SetInt("gafas", 2);
		PlayerPrefs.SetInt("gafaactual", 2);
		// OtroGatito 5 shows OtroGatito and OtroGatito4 but not OtroGatito2.
		PlayerPrefs.SetInt("OtroGatito", 5);
		PlayerPrefs.SetInt("Bixo", 1);
		Carga("encasa1");
		Engine.Run(0.5f);
		GatoEnCasa gato = Gato();
		Assert.Equal(5, GatoEnCasa.Nivel.nivel);
		Assert.Equal(10, GatoEnCasa.Nivel.diasvida);
		Assert.Equal("Tom", gato.Rotulo.text);
		Assert.Same(gato.Pieles[1], gato.rend.material.mainTexture);
		Assert.False(gato.Moscas.activeSelf);
		Assert.Same(gato.MeshFlaco, ((SkinnedMeshRenderer)gato.rend).sharedMesh);
		Assert.Same(gato.TexturasSofa[2], gato.SofaMat.mainTexture);
		Assert.Same(gato.AlfombraNegra, gato.AlfombraMat.mainTexture);
		Assert.True(gato.KitHalloween.activeSelf);
		Assert.True(gato.Sombreros[0].activeSelf);
		Assert.True(gato.Gafas[1].activeSelf);
		Assert.True(gato.OtroGatito.activeSelf && !gato.OtroGatito2.activeSelf && gato.OtroGatito4.activeSelf);
		Assert.True(gato.Bixo.activeSelf);
		Assert.Equal("10", Interfaz().Dias.text);
	}

	/// <summary>
	/// Either eleven hours away with dirt 10, or one hour away with dirt 95, must make the kitten
	/// dirty.
	/// </summary>
	[Theory]
	[InlineData(11 * 3600, 10)]
	[InlineData(3600, 95)]
	public void LongAbsenceOrMuchDirtMakesItDirty(int ausencia, int suciedad)
	{
		PlayerPrefs.SetInt("piel", 2);
		PlayerPrefs.SetInt("contasucio", suciedad);
		PlayerPrefs.SetInt("ultimahora", Ahora() - ausencia);
		Carga("encasa1");
		Engine.Run(0.5f);
		GatoEnCasa gato = Gato();
		Assert.True(GatoEnCasa.Nivel.sucio);
		Assert.Same(gato.Pieles[5], gato.rend.material.mainTexture);
		Assert.True(gato.Moscas.activeSelf);
		Assert.Equal("Your kitten is dirty\nNeeds a good bath", Interfaz().Infotext.text);
	}

	[Fact]
	public void FirstRunStartsANewKitten()
	{
		Carga("encasa1");
		// A first run sets the birth time to now, within five seconds, and starts with 200 points.
		Assert.InRange(PlayerPrefs.GetInt("nacimiento"), Ahora() - 5, Ahora());
		Assert.Equal(200, GatoEnCasa.Nivel.puntos);
		Assert.Same(Gato().TexturasSofa[0], Gato().SofaMat.mainTexture);
		Assert.False(GatoEnCasa.Nivel.sucio);
	}

	[Fact]
	public void FurnitureColourOutOfRangeFallsBackToTheFirst()
	{
		// Colour 7 is out of range, so the sofa and the carpet fall back to texture 0.
		PlayerPrefs.SetInt("ColorMuebles", 7);
		Carga("encasa1");
		Assert.Same(Gato().TexturasSofa[0], Gato().SofaMat.mainTexture);
		Assert.Same(Gato().TexturasAlfombra[0], Gato().AlfombraMat.mainTexture);
	}

	[Fact]
	public void HomeScreenShowsTheCountersAndTheAlertInTheSystemLanguage()
	{
		CultureInfo antes = CultureInfo.CurrentUICulture;
		CultureInfo.CurrentUICulture = new CultureInfo("es-ES");
		// The UI culture is switched to Spanish for the alert text and restored in finally, so
		// other tests keep theirs.
		try
		{
			PlayerPrefs.SetInt("nivel", 3);
			PlayerPrefs.SetInt("contahambre", 100);
			PlayerPrefs.SetInt("contasucio", 12);
			PlayerPrefs.SetInt("comida", 300);
			PlayerPrefs.SetInt("puntos", 450);
			Carga("encasa1");
			Engine.Frame();
			interfaceGato ui = Interfaz();
			Assert.Equal(new[] { "3", "12", "900", "300", "450" }, new[] { ui.Nivel.text, ui.Suciedad.text, ui.Energia.text, ui.Comida.text, ui.Dinero.text });
			Assert.True(ui.Infoboton.activeSelf);
			Assert.Equal("Tu gatito está gordo\nJuega mas con él", ui.Infotext.text);
			// Closing the alert hides its button within a second.
			ui.CierraMensaje();
			Engine.Run(1);
			Assert.False(ui.Infoboton.activeSelf);
		}
		finally { CultureInfo.CurrentUICulture = antes; }
	}

	[Fact]
	public void OptionsAreSavedAndComeBackOnTheNextStart()
	{
		Carga("encasa1");
		interfaceGato ui = Interfaz();
		ui.Music.isOn = false;
		ui.MusicaOn();
		// Turning the music off mutes the lamp; turning the Christmas kit on removes the lamp.
		Assert.True(GameObject.Find("lampara-pie").GetComponent<AudioSource>().mute);
		ui.Microf.isOn = true;
		ui.MicroOn();
		ui.KitNavidadBtn.isOn = true;
		ui.Navidad();
		Assert.Null(GameObject.Find("lampara-pie"));

		// The static microphone flag is cleared so that the next load must restore it from prefs.
		interfaceGato.Microfono = false;
		Carga("encasa1");
		ui = Interfaz();
		Assert.False(ui.Music.isOn);
		Assert.True(ui.Microf.isOn && interfaceGato.Microfono);
		Assert.True(ui.KitNavidad.activeSelf);
		// The Christmas kit comes back muted, like the music, and turning it off brings back a
		// muted lamp.
		Assert.True(ui.KitNavidad.GetComponent<AudioSource>().mute);
		ui.KitNavidadBtn.isOn = false;
		ui.Navidad();
		Assert.True(GameObject.Find("lampara-pie").GetComponent<AudioSource>().mute);
	}

	[Fact]
	public void EscapeInTheLivingRoomSavesAndGoesToTheMenu()
	{
		PlayerPrefs.SetInt("nacimiento", Ahora() - 86400);
		Carga("encasa1");
		Engine.PressKey(KeyCode.Escape);
		CorreHasta("menuini", 3);
		Assert.Equal("menuini", Application.loadedLevelName);
		// Leaving saves: datosnubeleidos is reset to 0 and written to the prefs file, ultimahora
		// is set near now, and a grabajugador request with nivel is logged.
		Assert.Equal(0, PlayerPrefs.GetInt("datosnubeleidos"));
		Assert.InRange(PlayerPrefs.GetInt("ultimahora"), Ahora() - 200, Ahora() + 200);
		Assert.Contains("datosnubeleidos", File.ReadAllText(Engine.PrefsFile));
		Assert.Contains(Engine.Logs, l => l.Contains("accion=grabajugador") && l.Contains("&nivel="));
	}

	[Fact]
	public void EscapeInTheGardenGoesBackToTheLivingRoom()
	{
		PlayerPrefs.SetInt("Jardin", 1);
		Carga("encasa1");
		Vector3 salon = Gato().transform.position;
		GameObject.Find("BotonJardin").GetComponent<botonjardin>().BotonPulsadoJardin();
		Engine.Run(0.3f);
		Assert.Equal(-6.35f, Gato().transform.position.x, 2);
		Engine.PressKey(KeyCode.Escape);
		// In the garden, Escape returns the kitten to its living-room position instead of going to
		// the menu.
		Engine.Run(1);
		Assert.Equal("encasa1", Application.loadedLevelName);
		Assert.Equal(salon.x, Gato().transform.position.x, 2);
	}

	[Fact]
	public void GameButtonsSaveStopTheTvAndLoadTheGame()
	{
		Carga("encasa1");
		Interfaz().BtnBalls();
		// By 0.7 seconds the prefs file exists and FondoPant is shown, but minigolf loads only by
		// 0.9.
		Engine.Run(0.7f);
		Assert.Equal("encasa1", Application.loadedLevelName);
		Assert.True(File.Exists(Engine.PrefsFile));
		Assert.True(GameObject.Find("FondoPant").activeSelf);
		Engine.Run(0.2f);
		Assert.Equal("minigolf", Application.loadedLevelName);
	}

	[Fact]
	public void AquariumWithAdsOffLoadsItself()
	{
		PlayerPrefs.SetInt("MuestraPubli", 0);
		Carga("encasa1");
		// With MuestraPubli 0 the aquarium button skips PlayV4VCAdButton and loads enlacalle
		// itself.
		Interfaz().BtnAcuario();
		Engine.Run(1);
		Assert.Equal("enlacalle", Application.loadedLevelName);
		Assert.DoesNotContain("Video: none shown", Engine.Logs);
	}

	[Fact]
	public void OldBathButtonLoadsTheBathroom()
	{
		Carga("encasa1");
		PulsaTextura("BotonBanyos");
		Engine.Run(1);
		Assert.Equal("bathroom", Application.loadedLevelName);
	}

	[Fact]
	public void PointsWonOutsideAreAddedFiveSecondsAfterTheStart()
	{
		PlayerPrefs.SetInt("PuntosGanados", 95);
		Carga("encasa1");
		// The 95 won points arrive between 4.5 and 5.5 seconds (200 + 95 = 295), and the saved
		// counter is cleared.
		Engine.Run(4.5f);
		Assert.Equal(200, GatoEnCasa.Nivel.puntos);
		Engine.Run(1);
		Assert.Equal(295, GatoEnCasa.Nivel.puntos);
		Assert.Equal(0, PlayerPrefs.GetInt("PuntosGanados"));
	}

	[Fact]
	public void FinishedPurchasesAreCreditedAndAdsTurnedOff()
	{
		Carga("encasa1");
		interfaceGato ui = Interfaz();
		// CompraPx 1 credits 50000: 200 + 50000 = 50200, both in memory and in prefs.
		PlayerPrefs.SetInt("CompraPx", 1);
		ui.BtnTienda50000();
		Engine.Run(0.5f);
		Assert.Equal(50200, GatoEnCasa.Nivel.puntos);
		Assert.Equal(50200, PlayerPrefs.GetInt("puntos"));
		// CompraPx 2 with MuestraPubli 0 turns ads off and hides them all.
		PlayerPrefs.SetInt("CompraPx", 2);
		PlayerPrefs.SetInt("MuestraPubli", 0);
		ui.BtnTiendaNoAds();
		Engine.Run(0.5f);
		Assert.Equal(200, GatoEnCasa.Nivel.puntos);
		Assert.Equal(0, interfaceGato.MuestraPubli);
		Assert.Contains("Ads: all hidden", Engine.Logs);
	}

	[Fact]
	public void UnlockButtonAsksForThePurchaseAndShowsTheUnlock()
	{
		Carga("encasa1");
		var boton = GameObject.Find("BotonDesbloq").GetComponent<botondesbloq>();
		// The button is 96 by 96 pixels. Pressing it asks Purchaser, which does not pay, so the
		// lock image stays until Desbloq is 1 on a later frame.
		Rect inset = boton.GetComponent<GUITexture>().pixelInset;
		Assert.Equal(96, inset.width);
		Assert.Equal(96, inset.height);
		PulsaTextura("BotonDesbloq");
		Assert.Contains("Purchase unlock all: not paid", Engine.Logs);
		Assert.Same(boton.ImagenLock, boton.GetComponent<GUITexture>().texture);
		PlayerPrefs.SetInt("Desbloq", 1);
		Engine.Frame();
		Assert.Same(boton.ImagenUnLock, boton.GetComponent<GUITexture>().texture);
	}
}

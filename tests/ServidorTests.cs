/*
 * Runs save, load, purchase and scoreboard flows against a local Servidor. A default proxy routes
 * every HttpClient to it, so the example hosts are answered there. Espera advances frames in real
 * time until a condition holds, and Guardado polls the server for the player's saved fields.
 * Dispose stops the server before the base cleanup.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

public class ServidorTests : Escena, IDisposable
{
	/// <summary>
	/// Built with port 0; the proxy uses the port Servidor reports.
	/// </summary>
	readonly Servidor servidor = new Servidor(0);

	public ServidorTests()
	{
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + servidor.Puerto);
	}

	void IDisposable.Dispose()
	{
		servidor.Para();
		Dispose();
	}

	/// <summary>Runs frames until the condition holds; the server answers in real time.</summary>
	static void Espera(Func<bool> condicion)
	{
		// At most 2000 frames with 2 ms sleeps, a few seconds of real time; the final assert fails
		// the test if the condition never held.
		for (int i = 0; i < 2000 && !condicion(); i++) { Engine.Frame(); System.Threading.Thread.Sleep(2); }
		Assert.True(condicion());
	}

	/// <summary>The player's fields that the server holds, once the game's save has reached it, else FAIL.</summary>
	static string Guardado()
	{
		string guardado = "FAIL";
		// Retries up to 100 times, 20 ms apart, while the answer is FAIL.
		using (var web = new HttpClient())
			for (int i = 0; i < 100 && guardado == "FAIL"; i++, System.Threading.Thread.Sleep(20))
				guardado = web.GetStringAsync("http://api.example/apis/gatitoz.php?accion=leejugador&cliente=" + SystemInfo.deviceUniqueIdentifier).Result;
		return guardado;
	}

	[Fact]
	public void SavedKittenComesBackFromTheCloudAfterARestart()
	{
		PlayerPrefs.SetInt("nivel", 7);
		PlayerPrefs.SetInt("puntos", 900);
		PlayerPrefs.SetInt("contahambre", 600);
		Carga("encasa1");
		Engine.PressKey(KeyCode.Escape);
		Espera(() => Application.loadedLevelName == "menuini");
		// Leaving does not mark the cloud data as read, yet the save already carries the level.
		Assert.Equal(0, PlayerPrefs.GetInt("datosnubeleidos"));
		string guardado = Guardado();
		Assert.Contains("\"nivel\":\"7\"", guardado);
		Assert.Contains("\"gordo\":\"2\"", guardado);

		Engine.Reset();
		// After Reset, clearing the flag makes the next load fetch the cloud save, restoring level
		// 7 and 900 points to both the prefs and GatoEnCasa.
		PlayerPrefs.SetInt("datosnubeleidos", 0);
		Carga("encasa1");
		Espera(() => PlayerPrefs.GetInt("datosnubeleidos") == 1);
		Assert.Equal(7, PlayerPrefs.GetInt("nivel"));
		Assert.Equal(900, PlayerPrefs.GetInt("puntos"));
		Assert.Equal(7, GatoEnCasa.Nivel.nivel);
		Assert.Equal(900, GatoEnCasa.Nivel.puntos);
	}

	[Fact]
	public void AnUnpaidPurchaseLeavesTheAdsOnAndReportsNothing()
	{
		Carga("encasa1");
		GameObject.Find("Interface").GetComponent<interfaceGato>().BtnTiendaNoAds();
		Engine.Run(0.5f);
		Assert.Equal(1, interfaceGato.MuestraPubli);
		Assert.DoesNotContain("Ads: all hidden", Engine.Logs);
		// The save on leaving is sent well after a report would have been: once the save is there, such a report would be too.
		Engine.PressKey(KeyCode.Escape);
		Espera(() => Application.loadedLevelName == "menuini");
		Assert.NotEqual("FAIL", Guardado());
		Assert.Equal(1, PlayerPrefs.GetInt("MuestraPubli"));
		Assert.Empty(servidor.Compras);
	}

	[Fact]
	public void UnknownPlayerLeavesTheLocalKitten()
	{
		PlayerPrefs.SetInt("nivel", 3);
		PlayerPrefs.SetInt("datosnubeleidos", 0);
		Carga("encasa1");
		// The server answers FAIL for an unknown device, which leaves local level 3 and the flag
		// at 0.
		Espera(() => Engine.Logs.Contains("FAIL"));
		Engine.Frame();
		Assert.Equal(3, GatoEnCasa.Nivel.nivel);
		Assert.Equal(3, PlayerPrefs.GetInt("nivel"));
		Assert.Equal(0, PlayerPrefs.GetInt("datosnubeleidos"));
	}

	[Fact]
	public void BallsOutBoardListsTheScoresHighestFirst()
	{
		// Posts two scores as another client before the round.
		using (var web = new HttpClient())
			foreach (string marca in new[] { "nombregato=Ana&puntos=50", "nombregato=Bea&puntos=120" })
				web.GetStringAsync("http://scores.example/apis/gatitoz.php?accion=leeclas&cliente=otro&juegoid=1&" + marca).Wait();
		PlayerPrefs.SetString("nombre", "Misi");
		Carga("minigolf");
		Juegos.Pulsa("OK");
		// Running past the five-minute round ends it; the board lists Bea 120 above Ana 50 above
		// Misi, each score right after its name.
		Engine.Run(301);
		Espera(() => Engine.GuiTexts.Any(t => t.Key == "Ana"));
		var textos = Engine.GuiTexts.Select(t => t.Key).ToList();
		Assert.True(textos.IndexOf("Bea") < textos.IndexOf("Ana"));
		Assert.True(textos.IndexOf("Ana") < textos.IndexOf("Misi"));
		Assert.Equal("120", textos[textos.IndexOf("Bea") + 1]);
	}
}

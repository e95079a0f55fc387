/*
 * Drives the bathroom scene: the faucet raising the water, the sponge and towel dragged onto the
 * kitten, the saved size, and the home and skin buttons. Arrastra presses a GUITexture at its
 * centre, lets one frame register the press, then holds it over the kitten's screen position
 * without releasing, so the scene keeps acting while time runs. Results are read from saved prefs,
 * GUI texts, animations and positions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BanoTests : Escena
{
	static GameObject Agua() { return GameObject.Find("NivelAgua"); }

	/// <summary>Presses the GUITexture and holds the press over the kitten.</summary>
	static void Arrastra(string boton)
	{
		Rect r = GameObject.Find(boton).GetComponent<GUITexture>().GetScreenRect();
		Engine.PressMouse(r.x + r.width / 2, r.y + r.height / 2);
		Engine.Frame();
		Vector2 gato = Pantalla(GameObject.Find("gatito").transform.position);
		Engine.MoveMouse(gato.x, gato.y);
	}

	[Fact]
	public void FaucetFillsTheWaterThenClosesAndShowsTheSponge()
	{
		Carga("bathroom");
		Assert.Equal(-0.009f, Agua().transform.position.y);
		Engine.Run(1.1f);
		Toca(GameObject.Find("grifo").transform.position);
		var grifo = GameObject.Find("grifo").GetComponent<animagrifo>();
		Assert.Equal("abregrifo", grifo.GetComponent<Animation>().playing);
		Assert.True(grifo.Particulas.enableEmission);
		Assert.False(grifo.GetComponent<AudioSource>().mute);
		Assert.False(grifo.ConoInfo.activeSelf);
		// The button is still hidden at 4.8 seconds and back by 5.2, when the water has risen
		// 0.01, from −0.009 to 0.001, and the faucet closes.
		Engine.Run(4.8f);
		Assert.False(grifo.texturabtn.enabled);
		Engine.Run(0.4f);
		Assert.InRange(Agua().transform.position.y, 0.001f, 0.0011f);
		Assert.True(grifo.texturabtn.enabled);
		Assert.Equal("cierragrifo", grifo.GetComponent<Animation>().playing);
		Assert.False(grifo.Particulas.enableEmission);
	}

	[Fact]
	public void TapWhileOpenClosesTheFaucet()
	{
		Carga("bathroom");
		Engine.Run(1.1f);
		Toca(GameObject.Find("grifo").transform.position);
		Engine.Run(1);
		// A second tap one second in closes the faucet early.
		Toca(GameObject.Find("grifo").transform.position);
		var grifo = GameObject.Find("grifo").GetComponent<animagrifo>();
		Assert.Equal("cierragrifo", grifo.GetComponent<Animation>().playing);
		float nivel = Agua().transform.position.y;
		Engine.Run(1);
		Assert.Equal(nivel, Agua().transform.position.y);
		Assert.True(grifo.GetComponent<AudioSource>().mute);
	}

	[Fact]
	public void SpongeOverTheDirtyKittenWashesItClean()
	{
		PlayerPrefs.SetInt("piel", 4);
		PlayerPrefs.SetInt("nivel", 2);
		PlayerPrefs.SetInt("contasucio", 50);
		Carga("bathroom");
		var esponja = GameObject.Find("BotonEsponja").GetComponent<botonesponja>();
		// The sponge button starts hidden and the faucet shows it only after filling, so it is
		// enabled by hand.
		esponja.GetComponent<GUITexture>().enabled = true;
		Arrastra("BotonEsponja");
		Engine.Run(3.35f);
		// Halfway through, at 3.35 seconds, the progress text reads "50"; by 6.85 seconds the wash
		// is finished.
		Assert.Contains(Engine.GuiTexts, t => t.Key == "50");
		Engine.Run(3.5f);
		// A finished wash sets skin 1, raises nivel by one, clears the dirt count and enables the
		// towel.
		Assert.Equal(1, PlayerPrefs.GetInt("piel"));
		Assert.Equal(3, PlayerPrefs.GetInt("nivel"));
		Assert.Equal(0, PlayerPrefs.GetInt("contasucio"));
		Assert.Same(esponja.Pieles[1], esponja.mallagato.material.mainTexture);
		Assert.True(esponja.Toalla.enabled);
		Assert.Contains(Engine.GuiTexts, t => t.Key == "100");
	}

	[Fact]
	public void ReleasingTheSpongeEarlyEmptiesTheBar()
	{
		PlayerPrefs.SetInt("piel", 4);
		Carga("bathroom");
		GameObject.Find("BotonEsponja").GetComponent<GUITexture>().enabled = true;
		Arrastra("BotonEsponja");
		Engine.Run(2);
		Engine.ReleaseMouse();
		Engine.Frame();
		// Releasing after 2 seconds clears the progress text and leaves skin 4.
		Assert.Empty(Engine.GuiTexts);
		Assert.Equal(4, PlayerPrefs.GetInt("piel"));
	}

	[Fact]
	public void TowelDriesTheKittenWhichBegsThenStopsAndTheWaterGoesDown()
	{
		Carga("bathroom");
		var esponja = GameObject.Find("BotonEsponja").GetComponent<botonesponja>();
		esponja.GetComponent<GUITexture>().enabled = true;
		esponja.Toalla.enabled = true;
		// The water is set to full so that its fall can be seen.
		Agua().transform.position = new Vector3(0, 0.001f, 0);
		Arrastra("Toalla");
		Engine.Run(1.5f);
		Assert.True(esponja.animator.GetBool("Suplica"));
		Assert.True(Agua().transform.position.y < 0.001f);
		Engine.Run(5);
		Assert.False(esponja.animator.GetBool("Suplica"));
	}

	[Fact]
	public void KittenSizeFollowsTheSavedGrowthAndItSits()
	{
		PlayerPrefs.SetFloat("factor", 0.2f);
		Carga("bathroom");
		Transform gato = GameObject.Find("gatito").transform;
		// A saved factor of 0.2 gives a scale of (1.1, 1.2, 1.2).
		Assert.Equal(new Vector3(1.1f, 1.2f, 1.2f), gato.localScale);
		Assert.True(gato.GetComponent<Animator>().GetBool("Sentado"));
	}

	[Fact]
	public void HomeButtonOrEscapeShowsLoadingAndGoesHome()
	{
		Carga("bathroom");
		var casa = GameObject.Find("BotonCasa").GetComponent<btnRetornoHome>();
		PulsaTextura("BotonCasa");
		Assert.True(casa.Loading.activeSelf);
		Assert.False(casa.Luz.activeSelf);
		// Loading shows at once, but the scene changes only between 0.7 and 0.9 seconds.
		Engine.Run(0.7f);
		Assert.Equal("bathroom", Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Equal("encasa1", Application.loadedLevelName);

		Carga("bathroom");
		Engine.PressKey(KeyCode.Escape);
		Engine.Run(1);
		Assert.Equal("encasa1", Application.loadedLevelName);
	}

	[Fact]
	public void SkinButtonPutsTheBallBackAndDressesTheNextSkin()
	{
		Carga("bathroom");
		var boton = GameObject.Find("BotonPieles").GetComponent<ocultabtn>();
		for (int i = 0; i < 4; i++)
		{
			PulsaTextura("BotonPieles");
			// Skins wrap after three: presses 0 to 3 show textures 0, 1, 2, 0.
			Assert.Same(boton.Pieles[i % 3], boton.rend.material.mainTexture);
		}
		Assert.Equal(new Vector3(2.58f, 0.18f, -1.36f), GameObject.Find("Pelota").transform.position);
	}
}

/*
 * Tests the start menu's Play button. The helper loads menuini, types the name, switches on the
 * chosen kitten's bevel and presses Play. Each test then checks the scene loaded, the InfoMsg text
 * or the PlayerPrefs written.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Escena
{
	static botonplay Juega(string nombre, int bisel)
	{
		Carga("menuini");
		var play = GameObject.Find("botonplay").GetComponent<botonplay>();
		play.Nombre.text = nombre;
		// A bevel of -1 leaves every bevel off, which stands for no kitten selected.
		if (bisel >= 0) play.Biseles[bisel].SetActive(true);
		play.Juega();
		return play;
	}

	[Fact]
	public void PlayTakesTheNamedKittenHome()
	{
		Juega("Misi", 2);
		CorreHasta("encasa1", 5);
		Assert.Equal("encasa1", Application.loadedLevelName);
		Engine.Frame();
		Assert.Equal("Misi", GameObject.Find("Rotulo").GetComponent<TextMesh>().text);
		Assert.Equal("Misi", PlayerPrefs.GetString("nombre"));
		Assert.Equal(2, PlayerPrefs.GetInt("TipoGato"));
		// After Play from fresh PlayerPrefs, SkinDisponibles is saved as 4.
		Assert.Equal(4, PlayerPrefs.GetInt("SkinDisponibles"));
	}

	[Fact]
	public void PlayWithNoKittenSelectedAsksForOne()
	{
		Juega("Misi", -1);
		Engine.Run(2);
		Assert.Equal("Select kitty", GameObject.Find("InfoMsg").GetComponent<Text>().text);
		Assert.Equal("menuini", Application.loadedLevelName);
	}

	[Fact]
	public void LockedKittenShowsTheMenuMessage()
	{
		// With only one skin available, kitten 1 is locked, so Play shows the menu message and
		// saves no TipoGato.
		PlayerPrefs.SetInt("SkinDisponibles", 1);
		Juega("Misi", 1);
		Engine.Run(2);
		Assert.Equal(MenuInicial.Mensaje, GameObject.Find("InfoMsg").GetComponent<Text>().text);
		Assert.Equal("menuini", Application.loadedLevelName);
		Assert.False(PlayerPrefs.HasKey("TipoGato"));
	}

	[Fact]
	public void EmptyNameBecomesKittyZ()
	{
		// An empty name is saved as KittyZ.
		Juega("", 0);
		CorreHasta("encasa1", 5);
		Assert.Equal("KittyZ", PlayerPrefs.GetString("nombre"));
	}
}

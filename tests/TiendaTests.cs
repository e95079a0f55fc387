/*
 * xUnit tests for the shop scene. Each test seeds PlayerPrefs, loads the scene through Tienda,
 * presses buttons by label, and then checks the saved prefs and the GUI texts drawn that frame.
 * Aviso and Desplaza advance frames, so calling them between presses changes what the next press
 * sees.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class TiendaTests : Escena
{
	static void Tienda(int puntos)
	{
		// The points are stored before the scene is loaded.
		PlayerPrefs.SetInt("puntos", puntos);
		Carga("tienda");
		// One frame fills Engine.GuiTexts before any test reads it.
		Engine.Frame();
	}

	/// <summary>The message drawn beside the points in the next frame.</summary>
	static string Aviso()
	{
		Engine.Frame();
		// Index 1 is the entry right after the points label, which the first test shows at index
		// 0.
		return Engine.GuiTexts[1].Key;
	}

	/// <summary>Drags the list up by the given pixels, from a point on an item's picture.</summary>
	static void Desplaza(float pixeles)
	{
		Rect icono = Engine.GuiTexts.First(t => t.Key == "Food").Value;
		// The press point is 40 px left of the "Food" label. GUI y counts from the top and mouse y
		// from the bottom, so y is flipped against Screen.height.
		float x = icono.x - 40, y = Screen.height - icono.y;
		Engine.PressMouse(x, y);
		// The drag moves in ten steps with a frame each, e.g. 300 px gives 30 px per step.
		for (int i = 1; i <= 10; i++) { Engine.MoveMouse(x, y + pixeles * i / 10); Engine.Frame(); }
		Engine.ReleaseMouse();
		Engine.Frame();
	}

	[Fact]
	public void ListShowsTwentyItemsInTheSystemLanguageWithPricesAndPoints()
	{
		// The UI culture is saved and restored in finally so other tests keep theirs.
		CultureInfo antes = CultureInfo.CurrentUICulture;
		CultureInfo.CurrentUICulture = new CultureInfo("es-ES");
		try
		{
			Tienda(5000);
			var textos = Engine.GuiTexts.Select(t => t.Key).ToList();
			Assert.Equal("Px: 5000", textos[0]);
			Assert.Equal(20, textos.Count(t => t == "Comprar"));
			// Each price label directly follows its item's name.
			Assert.Equal("#7500", textos[textos.IndexOf("Kit Halloween") + 1]);
			Assert.Equal("#65000", textos[textos.IndexOf("Gato Rosa") + 1]);
		}
		finally { CultureInfo.CurrentUICulture = antes; }
	}

	[Fact]
	public void BuyingTakesThePriceAndSavesTheItemOnce()
	{
		Tienda(10000);
		Juegos.Pulsa("Buy", "Necklace");
		// The necklace costs 1800 (10000 − 8200), which selling gives back below.
		Assert.Equal(8200, PlayerPrefs.GetInt("puntos"));
		Assert.Equal(1, PlayerPrefs.GetInt("collar"));
		Juegos.Pulsa("Buy", "Necklace");
		Assert.Equal(8200, PlayerPrefs.GetInt("puntos"));
		Assert.Equal(" you got it", Aviso());
	}

	[Fact]
	public void TooFewPointsSaysHowManyAreMissing()
	{
		Tienda(100);
		Juegos.Pulsa("Buy", "Kit Halloween");
		// 7500 − 100 = 7400, matching the price checked in the first test.
		Assert.Equal(" faltan 7400", Aviso());
		Assert.Equal(100, PlayerPrefs.GetInt("puntos"));
		Assert.Equal(0, PlayerPrefs.GetInt("Halloween"));
	}

	[Fact]
	public void FoodAddsTwoHundred()
	{
		PlayerPrefs.SetInt("comida", 50);
		Tienda(1000);
		Juegos.Pulsa("Buy", "Food");
		Assert.Equal(250, PlayerPrefs.GetInt("comida"));
		// Food costs 100 and adds 200: 50 + 200 = 250.
		Assert.Equal(900, PlayerPrefs.GetInt("puntos"));
		Assert.Equal("Stock: 250", Aviso());
	}

	[Fact]
	public void WithEverythingUnlockedItemsCostNothing()
	{
		PlayerPrefs.SetInt("Desbloq", 1);
		Tienda(0);
		Assert.Equal("#0", Engine.GuiTexts[Engine.GuiTexts.FindIndex(t => t.Key == "Kit Halloween") + 1].Key);
		Juegos.Pulsa("Buy", "Kit Halloween");
		Assert.Equal(1, PlayerPrefs.GetInt("Halloween"));
		Assert.Equal(0, PlayerPrefs.GetInt("puntos"));
	}

	[Fact]
	public void BuyingAKittenSkinDressesItAndMakesItAvailable()
	{
		PlayerPrefs.SetInt("piel", 3);
		PlayerPrefs.SetInt("SkinDisponibles", 1);
		Tienda(20000);
		// The drag brings the kitten item into reach.
		Desplaza(300);
		Juegos.Pulsa("Buy", "black kitten");
		Assert.Equal(4, PlayerPrefs.GetInt("piel"));
		Assert.Equal(3, PlayerPrefs.GetInt("SkinDisponibles"));
		// The kitten costs 15000 (20000 − 5000).
		Assert.Equal(5000, PlayerPrefs.GetInt("puntos"));
	}

	[Fact]
	public void SellingGivesThePriceBackAndRemovesTheItem()
	{
		PlayerPrefs.SetInt("collar", 1);
		Tienda(0);
		Juegos.Pulsa("Sell", "Necklace");
		Assert.Equal(0, PlayerPrefs.GetInt("collar"));
		Assert.Equal(1800, PlayerPrefs.GetInt("puntos"));
		// A fresh frame redraws the list without the sold item's Sell button.
		Engine.Frame();
		Assert.DoesNotContain(Engine.GuiTexts, t => t.Key == "Sell");
	}

	[Fact]
	public void SetWearsAnOwnedItemAndTakesItOffWhenWorn()
	{
		PlayerPrefs.SetInt("gafas", 2);
		Tienda(0);
		Desplaza(2100);
		Juegos.Pulsa("Set", "Sunglasses 2");
		Assert.Equal(2, PlayerPrefs.GetInt("gafaactual"));
		Engine.Frame();
		Juegos.Pulsa("Set", "Sunglasses 2");
		Assert.Equal(0, PlayerPrefs.GetInt("gafaactual"));
		Assert.Equal("Removed", Aviso());
	}

	[Fact]
	public void CloseOrEscapeGoesHomeWithTheLoadingScreen()
	{
		Tienda(0);
		Juegos.Pulsa("Close");
		Assert.True(GameObject.Find("Loading").activeSelf);
		// At 0.7 s the scene is still tienda. By 0.9 s it has switched to encasa1.
		Engine.Run(0.7f);
		Assert.Equal("tienda", Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Equal("encasa1", Application.loadedLevelName);

		Tienda(0);
		Engine.PressKey(KeyCode.Escape);
		Engine.Run(1);
		Assert.Equal("encasa1", Application.loadedLevelName);
	}
}

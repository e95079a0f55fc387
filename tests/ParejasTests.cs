/*
 * Plays the memory board, where cards Ficha1 to Ficha20 show ten faces, each once on an odd and
 * once on an even card. Helpers find a card's match or a differing card by comparing face
 * textures, and read the private Girado flag by reflection. The third GUI text holds attempts and
 * points. Tests cover matches, mismatches that turn back on a timer or on the next tap, ignored
 * taps, a full board, Escape and one card's own motion.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ParejasTests : Escena
{
	static GameObject Carta(int n) { return GameObject.Find("Ficha" + n); }
	static Texture Cara(int n) { return Carta(n).transform.FindChild("Plane").GetComponent<Renderer>().material.mainTexture; }
	/// <summary>
	/// Reads ficha's non-public Girado field by name, so renaming it breaks these tests only at run
	/// time.
	/// </summary>
	static bool Girada(int n) { return (bool)typeof(ficha).GetField("Girado", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Carta(n).GetComponent<ficha>()); }
	static void TocaCarta(int n) { Toca(Carta(n).transform.position); }
	/// <summary>
	/// Searches all twenty cards; First throws if no other card shares the face.
	/// </summary>
	static int Pareja(int n) { return Enumerable.Range(1, 20).First(m => m != n && Cara(m) == Cara(n)); }
	static int Otra(int n) { return Enumerable.Range(1, 20).First(m => m != n && Cara(m) != Cara(n)); }
	static string Marcador() { Engine.Frame(); return Engine.GuiTexts[2].Key; }

	[Fact]
	public void EachFaceLiesOnOneOddAndOneEvenCard()
	{
		Carga("juegoparejas");
		var impares = Enumerable.Range(0, 10).Select(i => Cara(2 * i + 1)).ToList();
		var pares = Enumerable.Range(0, 10).Select(i => Cara(2 * i + 2)).ToList();
		Assert.Equal(10, impares.Distinct().Count());
		Assert.Equal(10, pares.Distinct().Count());
		Assert.All(impares, c => Assert.Contains(c, pares));
	}

	[Fact]
	public void SameFacesLockAndScoreTen()
	{
		Carga("juegoparejas");
		Assert.Equal(new[] { "Level 1", "Level 1", "0 - 0" }, Engine.GuiTexts.Take(3).Select(t => t.Key));
		TocaCarta(1);
		Assert.True(Girada(1));
		TocaCarta(Pareja(1));
		// The first number counts attempts and the second points, so one match gives 1 - 10.
		Assert.Equal("1 - 10", Marcador());
		var pose = GameObject.Find("Gato").GetComponent<Animator>();
		// Any one of the four celebration poses is enough.
		Assert.Contains(new[] { "Punch", "Trepa", "DePie", "Salta" }, pose.GetBool);
		// Turning a locked card again has no effect.
		Carta(1).SendMessage("Gira");
		Assert.True(Girada(1));
	}

	[Fact]
	public void DifferentFacesTurnBackAfterAWhile()
	{
		Carga("juegoparejas");
		TocaCarta(1);
		TocaCarta(Otra(1));
		Assert.True(Girada(1) && Girada(Otra(1)));
		// Still face up at 1.4 s, both back down by 1.6 s, with no points.
		Engine.Run(1.4f);
		Assert.True(Girada(1));
		Engine.Run(0.2f);
		Assert.False(Girada(1) || Girada(Otra(1)));
		Assert.Equal("1 - 0", Marcador());
	}

	[Fact]
	public void ANewTapTurnsAMismatchBackAtOnceForAPoint()
	{
		Carga("juegoparejas");
		TocaCarta(1);
		TocaCarta(Pareja(1));
		var libres = Enumerable.Range(2, 19).Where(n => n != Pareja(1)).ToList();
		// a and b differ so they mismatch; tapping any third free card c turns them back at once
		// and costs one point, 10 - 1 = 9.
		int a = libres[0], b = libres.First(n => Cara(n) != Cara(a)), c = libres.First(n => n != a && n != b);
		TocaCarta(a);
		TocaCarta(b);
		TocaCarta(c);
		Assert.False(Girada(a) || Girada(b));
		Assert.True(Girada(c));
		Assert.Equal("2 - 9", Marcador());
	}

	[Fact]
	public void ATapOnATurnedCardDoesNothing()
	{
		Carga("juegoparejas");
		TocaCarta(1);
		TocaCarta(Pareja(1));
		Engine.Run(2);
		TocaCarta(1);
		int a = Otra(1);
		TocaCarta(a);
		Engine.Run(2);
		TocaCarta(a);
		Assert.True(Girada(a));
		TocaCarta(Pareja(a));
		// The taps on locked card 1 and on already-turned a are ignored, so only two attempts
		// count and the second pair adds ten.
		Assert.Equal("2 - 20", Marcador());
	}

	[Fact]
	public void ATapOnTheBackgroundDoesNothing()
	{
		Carga("juegoparejas");
		TocaCarta(1);
		Toca(new Vector3(5.5f, -0.45f, 0));
		TocaCarta(Pareja(1));
		Assert.Equal("1 - 10", Marcador());
	}

	[Fact]
	public void TheTenthPairFinishesTheBoard()
	{
		PlayerPrefs.SetInt("puntos", 1000);
		Carga("juegoparejas");
		Engine.Run(29);
		// The last tap lands where the Play button then shows, so it must not be on cards 10 or 11.
		var bajoPlay = new[] { 10, 11 };
		// OrderBy gives pairs touching card 10 or 11 key 0, so they come first and the rest keep
		// their order.
		foreach (int n in Enumerable.Range(1, 20).Where(n => n % 2 == 1).OrderBy(n => bajoPlay.Contains(n) || bajoPlay.Contains(Pareja(n)) ? 0 : 1))
		{
			TocaCarta(n);
			TocaCarta(Pareja(n));
		}
		Assert.Equal(2, PlayerPrefs.GetInt("Nivel"));
		// Starting from 1000, the board adds 100 and 150, which is 250 in all, the score both
		// posted and shown.
		Assert.Equal(1000 + 100 + 150, PlayerPrefs.GetInt("puntos"));
		Assert.Contains("Leaderboard: memory score 250 would be posted", Engine.Logs);
		Engine.Run(2);
		Assert.True(Carta(1).transform.position.y > 1);
		Assert.True(GameObject.Find("Fundido").GetComponent<GUITexture>().color.a > 0.9f);
		Assert.Contains(Engine.GuiTexts, t => t.Key == "Score 250");
		Juegos.Pulsa("Play");
		Engine.Run(1);
		Assert.Equal("juegoparejas", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeEndsTheRoundAndASecondGoesHome()
	{
		Carga("juegoparejas");
		Engine.PressKey(KeyCode.Escape);
		Engine.ReleaseKey(KeyCode.Escape);
		Engine.Frame();
		Engine.Frame();
		Assert.Contains(Engine.GuiTexts, t => t.Key == "Score 0");
		Juegos.Pulsa("Exit");
		Engine.Run(1);
		Assert.Equal("encasa1", Application.loadedLevelName);

		Carga("juegoparejas");
		// Two press, release and frame cycles: the first ends the round, the second goes home.
		for (int i = 0; i < 2; i++) { Engine.PressKey(KeyCode.Escape); Engine.ReleaseKey(KeyCode.Escape); Engine.Frame(); }
		Assert.Equal("encasa1", Application.loadedLevelName);
	}

	[Fact]
	public void ACardEasesFaceUpAndBackWobblesWhenIdleAndStaysWhenLocked()
	{
		var carta = new GameObject("carta").AddComponent<ficha>();
		Engine.Frame();
		Quaternion reposo = carta.transform.localRotation;
		carta.Gira();
		Engine.Run(20);
		Quaternion arriba = carta.transform.localRotation;
		// The absolute dot product of two unit quaternions drops below 0.9 only when they differ
		// by a noticeable rotation.
		Assert.True(Mathf.Abs(arriba.x * reposo.x + arriba.y * reposo.y + arriba.z * reposo.z + arriba.w * reposo.w) < 0.9f);
		carta.Gira();
		Engine.Run(5);
		float menor = 1, mayor = -1;
		for (int i = 0; i < 60 * 10; i++)
		{
			Engine.Frame();
			menor = System.Math.Min(menor, carta.transform.localRotation.x - reposo.x);
			mayor = Mathf.Max(mayor, carta.transform.localRotation.x - reposo.x);
		}
		// Face down and idle, the wobble swings local x about ±0.04 from rest; once locked, Gira
		// leaves the card within that band.
		Assert.InRange(mayor, 0.035f, 0.045f);
		Assert.InRange(menor, -0.045f, -0.035f);
		carta.Bloquea();
		carta.Gira();
		Engine.Run(5);
		Assert.InRange(carta.transform.localRotation.x - reposo.x, -0.045f, 0.045f);
	}
}

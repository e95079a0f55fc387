/*
 * Plays the minigolf scene through the test engine. Each round starts from the intro's OK button,
 * taps push the ball, and hand-sent collision messages stand in for the kitten touching it. Scores
 * are read from the first GUI text after a frame: a goal last touched by the player is worth one,
 * one last touched by the kitten is worth two. Other tests cover the timed end, Escape and Reset,
 * the sinking sphere, the cube's bounce and spin, and a ball that waits for the camera.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class MinigolfTests : Escena
{
	static Transform Pelota() { return GameObject.Find("Pelota01").transform; }
	static Collision Toque(string nombre) { return new Collision(GameObject.Find(nombre).GetComponent<Collider>()); }
	/// <summary>
	/// Runs one frame first so the GUI text reflects the last goal.
	/// </summary>
	static string Puntos() { Engine.Frame(); return Engine.GuiTexts[0].Key; }

	/// <summary>The round after its OK.</summary>
	static void Ronda()
	{
		Carga("minigolf");
		Juegos.Pulsa("OK");
	}

	/// <summary>How near the kitten comes to the ball in three seconds.</summary>
	static float Cercania()
	{
		Transform gato = GameObject.Find("Gatito").transform;
		float minima = float.MaxValue;
		// 180 frames make the three seconds of the summary, keeping the smallest ball distance
		// seen in any frame.
		for (int i = 0; i < 180; i++) { Engine.Frame(); minima = System.Math.Min(minima, Distancia(gato.position, Pelota().position)); }
		return minima;
	}

	/// <summary>
	/// Puts the ball below the field; the next frame lets the game respawn it and score the goal.
	/// </summary>
	static void Gol()
	{
		Pelota().position = new Vector3(2, -4, 2);
		Engine.Frame();
	}

	[Fact]
	public void IntroShowsTheRulesAndOkStartsTheRound()
	{
		CultureInfo antes = CultureInfo.CurrentUICulture;
		// Forces Spanish so the intro shows its Spanish text; the finally restores the previous
		// culture for later tests.
		CultureInfo.CurrentUICulture = new CultureInfo("es-ES");
		try
		{
			Carga("minigolf");
			Engine.Run(2);
			Assert.StartsWith("Balones fuera\n", Engine.GuiTexts[0].Key);
			Assert.False(GameObject.Find("Luz").GetComponent<Light>().enabled);
			Juegos.Pulsa("OK");
			Assert.True(GameObject.Find("Luz").GetComponent<Light>().enabled);
			Engine.Frame();
			Assert.Equal(new[] { "0", "0" }, Engine.GuiTexts.Take(2).Select(t => t.Key));
		}
		finally { CultureInfo.CurrentUICulture = antes; }
	}

	[Fact]
	public void TapOnTheBallPushesItAndTheKittenFollowsIt()
	{
		Ronda();
		Toca(Pelota().position);
		var gato = GameObject.Find("Gatito");
		Assert.True(gato.GetComponent<Animator>().GetBool("Trota"));
		Assert.True(Pelota().GetComponent<Rigidbody>().velocity.y > 0);
		Pelota().position = new Vector3(3.5f, 0.1f, 1);
		Assert.InRange(Cercania(), 0, 0.3f);
	}

	[Fact]
	public void TapOnTheFloorKeepsTheKittenOnItsBall()
	{
		Ronda();
		Toca(Pelota().position);
		Toca(new Vector3(1.5f, 0, 2.5f));
		Pelota().position = new Vector3(3.5f, 0.1f, 1);
		Assert.InRange(Cercania(), 0, 0.3f);
	}

	[Fact]
	public void KittenTouchingTheBallPushesItOn()
	{
		Ronda();
		Toca(Pelota().position);
		Engine.Run(0.5f);
		Vector3 antes = Pelota().GetComponent<Rigidbody>().velocity;
		GameObject.Find("Gatito").SendMessage("OnCollisionEnter", Toque("Pelota01"));
		Vector3 empuje = Pelota().GetComponent<Rigidbody>().velocity - antes;
		// Measured as the velocity change across the kitten's collision alone, so the ball's
		// earlier motion does not count.
		Assert.Equal(0.5f, empuje.magnitude, 3);
	}

	[Fact]
	public void BallOffTheFieldComesBackAndScoresForWhoTouchedItLast()
	{
		Ronda();
		Toca(Pelota().position);
		Gol();
		Assert.Equal(2f, Pelota().position.y);
		Assert.InRange(Pelota().position.x, 1, 4);
		// The player tapped last, so one point; after the kitten's touch the next goal adds two,
		// giving 3.
		Assert.Equal("1", Puntos());
		GameObject.Find("Gatito").SendMessage("OnCollisionEnter", Toque("Pelota01"));
		Gol();
		Assert.Equal("3", Puntos());
	}

	[Fact]
	public void ThreeKittenGoalsInARowGiveTwentyMore()
	{
		Ronda();
		Toca(Pelota().position);
		for (int i = 0; i < 3; i++)
		{
			GameObject.Find("Gatito").SendMessage("OnCollisionEnter", Toque("Pelota01"));
			Gol();
		}
		// Three kitten goals give 3 × 2 = 6, and the 20 bonus brings it to 26.
		Assert.Equal("26", Puntos());
	}

	[Fact]
	public void CameraFollowsTheBall()
	{
		Ronda();
		Toca(Pelota().position);
		Pelota().position = new Vector3(3.6f, 0.1f, 2.5f);
		Engine.Run(1);
		Assert.InRange(GameObject.Find("Camara").transform.position.x, 2.9f, 3.1f);
	}

	[Fact]
	public void AfterFiveMinutesThePointsAreSavedAndBackGoesHome()
	{
		// Starting at 100, one player goal and the five-minute end should store 101.
		PlayerPrefs.SetInt("puntos", 100);
		Ronda();
		Toca(Pelota().position);
		Gol();
		Engine.Run(300);
		Assert.Equal(101, PlayerPrefs.GetInt("puntos"));
		Juegos.Pulsa("Back");
		Engine.Run(1);
		Assert.Equal("encasa1", Application.loadedLevelName);
	}

	[Fact]
	public void ResetPlaysAgainAndEscapeEndsThenLeaves()
	{
		Ronda();
		// Escape is held for exactly one frame; Reset then reloads the scene back to its OK intro.
		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Engine.ReleaseKey(KeyCode.Escape);
		Juegos.Pulsa("Reset");
		Engine.Run(1);
		Assert.Equal("minigolf", Application.loadedLevelName);
		Assert.Contains(Engine.GuiTexts, t => t.Key == "OK");

		Juegos.Pulsa("OK");
		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Engine.ReleaseKey(KeyCode.Escape);
		// After OK, a first Escape is released and a second one leaves for the home scene.
		Engine.PressKey(KeyCode.Escape);
		Engine.Run(1);
		Assert.Equal("encasa1", Application.loadedLevelName);
	}

	[Fact]
	public void CentreSphereSinksUnderTheBallAndTheKittenAndRisesBack()
	{
		Ronda();
		GameObject esfera = GameObject.Find("Sphere");
		esfera.SendMessage("OnCollisionEnter", Toque("Pelota01"));
		// The ball sinks the sphere 0.06, and it is back at 0 within 0.1 s; the kitten staying on
		// it sinks it 0.17 until it leaves.
		Assert.Equal(-0.06f, esfera.transform.position.y);
		Engine.Run(0.1f);
		Assert.Equal(0, esfera.transform.position.y);
		esfera.SendMessage("OnCollisionEnter", Toque("Gatito"));
		esfera.SendMessage("OnCollisionStay", Toque("Gatito"));
		Engine.Run(1);
		Assert.Equal(-0.17f, esfera.transform.position.y);
		esfera.SendMessage("OnCollisionExit", Toque("Gatito"));
		Engine.Run(0.2f);
		Assert.Equal(0, esfera.transform.position.y);
		Assert.NotEmpty(esfera.GetComponent<AudioSource>().played);
	}

	[Fact]
	public void BallBouncesOffTheCubeWithItsSound()
	{
		Ronda();
		var cuerpo = Pelota().GetComponent<Rigidbody>();
		cuerpo.velocity = new Vector3(3, 0, 0);
		Pelota().SendMessage("OnCollisionEnter", Toque("Cubo"));
		// A speed of 3 along x comes back as 1 after the cube, with one bounce sound at volume
		// 1.5.
		Assert.Equal(new Vector3(1, 0, 0), cuerpo.velocity);
		Assert.Equal(1.5f, Pelota().GetComponent<AudioSource>().volume);
		Assert.Single(Pelota().GetComponent<AudioSource>().played);
	}

	[Fact]
	public void CubeTurnsAndNowAndThenFaster()
	{
		Random.InitState(4);
		Ronda();
		Transform cubo = GameObject.Find("Cubo").transform;
		float giro = 0, anterior = cubo.eulerAngles.y, mayor = 0;
		for (int i = 0; i < 60 * 40; i++)
		{
			Engine.Frame();
			// Adding 360 before the modulo counts a wrap forward: from 359 to 1 gives (1 - 359 +
			// 360) % 360 = 2.
			float paso = (cubo.eulerAngles.y - anterior + 360) % 360;
			anterior = cubo.eulerAngles.y;
			giro += paso;
			mayor = Mathf.Max(mayor, paso);
		}
		// Over 40 seconds the average must lie between 50 and 250 degrees per second; the fastest
		// frame, times 60 frames, must be near 250.
		Assert.InRange(giro, 50 * 40, 250 * 40);
		Assert.InRange(mayor * 60, 249, 251);
	}

	[Fact]
	public void WaitingBallFallsOnceTheCameraReachesSevenAndComesBackWhenItStrays()
	{
		// Gravity stays off until the main camera passes z 7; moving the camera back returns the
		// ball to the origin at rest with gravity off again.
		Escenas.Camara("Main Camera", 0, 0, 0);
		var bola = new GameObject("Bola");
		bola.AddComponent<Rigidbody>();
		bola.AddComponent<bolaputeante>();
		Engine.Frame();
		Assert.False(bola.GetComponent<Rigidbody>().useGravity);
		Camera.main.transform.position = new Vector3(0, 0, 7.2f);
		Engine.Frame();
		Assert.True(bola.GetComponent<Rigidbody>().useGravity);
		bola.transform.position = new Vector3(0, 0, 3);
		bola.GetComponent<Rigidbody>().velocity = new Vector3(0, -1, 1);
		Camera.main.transform.position = Vector3.zero;
		Engine.Frame();
		Assert.Equal(Vector3.zero, bola.transform.position);
		Assert.Equal(Vector3.zero, bola.GetComponent<Rigidbody>().velocity);
		Assert.False(bola.GetComponent<Rigidbody>().useGravity);
	}
}

/*
 * Runs the platform kitten through mouse, arrow-key and microphone input, and through collision
 * and trigger messages sent by hand. Toque gives each fake obstacle a Collider whose object name
 * identifies it. Scoring reads the static Items count and the saved puntos. The last tests build
 * the tilting platform, the on-screen arrows and the propeller on their own.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlataformaTests : Escena
{
	static Transform Gatito() { return GameObject.Find("Gatito").transform; }
	static Collision Toque(GameObject otro) { return new Collision(otro.AddComponent<Collider>()); }

	static void Pulsa()
	{
		// Holds the mouse at screen point 240, 400 for one frame; the caller releases it.
		Engine.PressMouse(240, 400);
		Engine.Frame();
	}

	[Fact]
	public void PressRunsASecondPressJumpsAndTheFloorEndsTheJump()
	{
		Carga("plataforma");
		Pulsa();
		Engine.ReleaseMouse();
		Engine.Run(1);
		Assert.True(Anim().GetBool("Trota"));
		// One second of trotting moves about one unit forward in z.
		Assert.InRange(Gatito().position.z, 0.95f, 1.05f);
		Pulsa();
		Assert.True(Anim().GetBool("Corresalta"));
		// A press during the run starts the jump with an upward speed of 3; touching an object
		// tagged Floor ends it.
		Assert.Equal(3, Gatito().GetComponent<Rigidbody>().velocity.y);
		Engine.ReleaseMouse();
		Engine.Frame();
		Assert.False(Anim().GetBool("Corresalta"));
		Assert.True(gatoplataforma.saltando);
		Gatito().SendMessage("OnCollisionEnter", Toque(new GameObject("Suelo") { tag = "Floor" }));
		Assert.False(gatoplataforma.saltando);
	}

	[Fact]
	public void LeftArrowWalksItBack()
	{
		Carga("plataforma");
		Engine.PressKey(KeyCode.LeftArrow);
		Engine.Run(1);
		Assert.True(Anim().GetBool("Patras"));
		// Walking back is about half speed: near -0.5 after one second.
		Assert.InRange(Gatito().position.z, -0.55f, -0.45f);
	}

	[Fact]
	public void LoudVoiceRunsAndJumpsWithTheMicrophoneOn()
	{
		PlayerPrefs.SetInt("microfono", 1);
		Carga("plataforma");
		// With constant 0.02 samples, two frames start the trot and one more speech frame jumps.
		var voz = Enumerable.Repeat(0.02f, 512).ToArray();
		Engine.Speak(voz);
		Engine.Frame();
		Engine.Frame();
		Assert.True(Anim().GetBool("Trota"));
		Engine.Speak(voz);
		Engine.Frame();
		Assert.True(Anim().GetBool("Corresalta"));
	}

	[Fact]
	public void BiscuitsCountOneCakesTwoAndBothFlyAway()
	{
		Carga("plataforma");
		foreach (var premio in new MonoBehaviour[] { new GameObject("galleta").AddComponent<galleta>(), new GameObject("pastel").AddComponent<pastel>() })
		{
			premio.gameObject.AddComponent<AudioSource>();
			// Sets each prize's public objeto field to its own object by reflection, since the two
			// types differ.
			premio.GetType().GetField("objeto").SetValue(premio, premio.gameObject);
			premio.SendMessage("OnTriggerEnter", Gatito().GetComponent<Collider>());
			Engine.Frame();
			// Each prize is triggered twice, yet the total is 1 + 2 = 3, so each counts only once.
			premio.SendMessage("OnTriggerEnter", Gatito().GetComponent<Collider>());
			Engine.Run(3);
			Assert.False(premio.gameObject);
		}
		Assert.Equal(3, gatoplataforma.Items);
	}

	[Fact]
	public void FallingRestartsAndStuckAgainstCubesDrops()
	{
		Carga("plataforma");
		Gatito().position = new Vector3(0, -1, 2);
		Engine.Frame();
		// Falling below the floor puts the kitten back at 0, 0.001, 0.
		Assert.Equal(new Vector3(0, 0.001f, 0), Gatito().position);
		var cubo = Toque(new GameObject("Cube"));
		// Six seconds pressing against a Cube pushes it back past z -2.5; half a second more
		// brings it forward past -0.5 with one sound.
		for (int i = 0; i < 60 * 6; i++) { Gatito().SendMessage("OnCollisionStay", cubo); Engine.Frame(); }
		Assert.True(Gatito().position.z < -2.5f);
		Gatito().GetComponent<AudioSource>().played.Clear();
		for (int i = 0; i < 30; i++) { Gatito().SendMessage("OnCollisionStay", cubo); Engine.Frame(); }
		Assert.True(Gatito().position.z > -0.5f);
		Assert.Single(Gatito().GetComponent<AudioSource>().played);
	}

	[Fact]
	public void MovingPlatformCarriesTheKitten()
	{
		Carga("plataforma");
		var plataforma = Toque(new GameObject("Plataforma"));
		for (int i = 0; i < 60; i++) { Gatito().SendMessage("OnCollisionStay", plataforma); Engine.Frame(); }
		// One second on the platform carries it back about 0.2.
		Assert.InRange(Gatito().position.z, -0.21f, -0.19f);
	}

	[Fact]
	public void GoalScoresFromTimeAndItemsAndShowsThePoints()
	{
		PlayerPrefs.SetInt("puntos", 100);
		Carga("plataforma");
		gatoplataforma.Items = 5;
		// After twenty seconds with five items, reaching Meta adds 150 to the 100 saved, and 150
		// shows as the last GUI text.
		Engine.Run(20);
		Assert.Contains(Engine.GuiTexts, t => t.Key == "20");
		Assert.Contains(Engine.GuiTexts, t => t.Key == "5");
		Gatito().SendMessage("OnCollisionStay", Toque(new GameObject("Meta")));
		Assert.Equal(250, PlayerPrefs.GetInt("puntos"));
		Assert.True(Anim().GetBool("Juega"));
		Engine.Frame();
		Assert.Equal("150", Engine.GuiTexts.Last().Key);
	}

	[Fact]
	public void TenMinutesEndTheRunAndEscapeGoesHome()
	{
		Carga("plataforma");
		gatoplataforma.Items = 10;
		// Just past ten minutes the light goes off, and the ten items become the saved puntos when
		// none were saved before.
		Engine.Run(600.1f);
		Assert.False(GameObject.Find("Luz").GetComponent<Light>().enabled);
		Assert.Equal(10, PlayerPrefs.GetInt("puntos"));
		Engine.PressKey(KeyCode.Escape);
		Engine.Run(1);
		Assert.Equal("encasa1", Application.loadedLevelName);
	}

	[Fact]
	public void PlatformTiltsBackAndForth()
	{
		var plataforma = new GameObject("plataforma").AddComponent<plataformamovil>();
		plataforma.transform.localRotation = Quaternion.Euler(0, 90, 0);
		float menor = 0, mayor = 0;
		for (int i = 0; i < 60 * 5; i++)
		{
			Engine.Frame();
			menor = System.Math.Min(menor, plataforma.transform.localRotation.x);
			mayor = Mathf.Max(mayor, plataforma.transform.localRotation.x);
		}
		Assert.InRange(mayor, 0.08f, 0.085f);
		Assert.InRange(menor, -0.085f, -0.08f);
	}

	[Fact]
	public void ArrowsSetTheirValueWhilePressedAndEaseItBack()
	{
		var flecha = new GameObject("flecha_der");
		flecha.transform.position = new Vector3(0, 0, 0);
		flecha.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 64, 64);
		flecha.AddComponent<flechas>();
		Engine.Frame();
		Engine.PressMouse(200, 60);
		Engine.Run(0.5f);
		Assert.Equal(1, flechas.sentido);
		Engine.ReleaseMouse();
		Engine.Run(0.25f);
		// A quarter second after release the value eases from 1 to about half.
		Assert.InRange(flechas.sentido, 0.48f, 0.52f);
	}

	[Fact]
	public void PropellerSpins()
	{
		var helice = new GameObject("helice").AddComponent<girahelice>();
		Engine.Frame();
		// One frame at 8000 degrees per second turns it 8000 / 60 ≈ 133.3 degrees.
		Assert.InRange(helice.transform.localEulerAngles.y, 8000 / 60f - 1, 8000 / 60f + 1);
	}
}

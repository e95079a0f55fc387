/*
 * Tests small scene components one at a time on bare game objects: the demo kitten's timed
 * routine, key-driven running, self-destroying effects, wings, star, flickering light, pulsing
 * button, static text, the mirror's screen read and the UI gradient. Periodic motion is checked by
 * sampling a value every frame and keeping its extremes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PequenosTests : Escena
{
	[Fact]
	public void DemoKittenSitsWalksCriesBegsAndStops()
	{
		Engine.AnimatorStates.Add(new KeyValuePair<string, string>("Anda", "BaseLayer.A_walk"));
		var gato = new GameObject("gato");
		gato.AddComponent<AudioSource>();
		gato.AddComponent<Animator>();
		var demo = gato.AddComponent<demogato>();
		demo.llora = new AudioClip();
		// Timeline: seated at 4.9 s, walking near z -4.75 at 12.9 s, crying at 13.9 s with the
		// clip played by 15.9 s, begging at 17.9 s, stopped near z -4.8 at 19.9 s.
		Engine.Run(4.9f);
		Assert.True(demo.animator.GetBool("Sentado"));
		Assert.Equal(0, gato.transform.position.z);
		Engine.Run(8);
		Assert.True(demo.animator.GetBool("Anda"));
		Assert.InRange(gato.transform.position.z, -4.76f, -4.73f);
		Engine.Run(1);
		Assert.True(demo.animator.GetBool("LLora"));
		Engine.Run(2);
		Assert.Contains(demo.llora, gato.GetComponent<AudioSource>().played);
		Engine.Run(2);
		Assert.True(demo.animator.GetBool("Suplica"));
		Engine.Run(2);
		Assert.False(demo.animator.GetBool("Suplica"));
		Assert.InRange(gato.transform.position.z, -4.82f, -4.78f);
	}

	[Fact]
	public void AKeySetsCorreAndBClearsItWinningOverA()
	{
		var gato = new GameObject("gato");
		gato.AddComponent<control>();
		Animator anim = gato.GetComponent<Animator>();
		Engine.PressKey(KeyCode.A);
		Engine.Frame();
		Assert.True(anim.GetBool("Corre"));
		// A is still held, so both keys are down in this frame and B's clear wins.
		Engine.PressKey(KeyCode.B);
		Engine.Frame();
		Assert.False(anim.GetBool("Corre"));
	}

	[Fact]
	public void EffectGoesWhenItsParticlesStopOrAfterASecond()
	{
		var efecto = new GameObject("efecto");
		efecto.AddComponent<ParticleSystem>();
		efecto.AddComponent<AutoDestroy>();
		var otro = new GameObject("otro");
		otro.AddComponent<ParticleSystem>();
		otro.AddComponent<AutoDestroy>();
		Engine.Frame();
		// Stopping emission destroys the first object within one frame; the other, still emitting,
		// lasts between 0.9 and 1.1 s.
		efecto.GetComponent<ParticleSystem>().enableEmission = false;
		Engine.Frame();
		Assert.False(efecto);
		Engine.Run(0.9f);
		Assert.True(otro);
		Engine.Run(0.2f);
		Assert.False(otro);
	}

	[Fact]
	public void WingsFlapBetweenMinusHalfAndOne()
	{
		var alas = new GameObject("alas");
		new GameObject("bicho").AddComponent<FlyWings>().wings = alas.transform;
		float menor = 1, mayor = -1;
		// Sixty frames cover at least one flap; the local z scale must dip near -0.5 and peak near
		// 1.
		for (int i = 0; i < 60; i++) { Engine.Frame(); menor = System.Math.Min(menor, alas.transform.localScale.z); mayor = Mathf.Max(mayor, alas.transform.localScale.z); }
		Assert.InRange(menor, -0.5f, -0.4f);
		Assert.InRange(mayor, 0.9f, 1);
	}

	[Fact]
	public void StarTurnsAtItsRandomRate()
	{
		Random.InitState(8);
		var estrella = new GameObject("estrella").AddComponent<estrellanavidadgira>();
		Engine.Frame();
		float primero = estrella.transform.localEulerAngles.y;
		Engine.Frame();
		// The change in one frame times 60 gives degrees per second, which for this seed must be
		// nonzero and between -20 and 60.
		float grados = (estrella.transform.localEulerAngles.y - primero) * 60;
		Assert.InRange(grados, -20, 60);
		Assert.NotEqual(0, grados);
	}

	[Fact]
	public void PumpkinLightFlickers()
	{
		var luz = new GameObject("calabaza");
		luz.AddComponent<Light>();
		luz.AddComponent<luzcalabaza>();
		var valores = new HashSet<float>();
		for (int i = 0; i < 30; i++) { Engine.Frame(); valores.Add(luz.GetComponent<Light>().intensity); }
		// At least 21 distinct intensities in 30 frames, all within 0.1 to 0.8.
		Assert.True(valores.Count > 20);
		Assert.All(valores, v => Assert.InRange(v, 0.1f, 0.8f));
	}

	[Fact]
	public void ButtonPulsesBetweenOneAndCantidad()
	{
		var boton = new GameObject("boton").AddComponent<botonvibra>();
		boton.Cantidad = 1.2f;
		float menor = 2, mayor = 0;
		// Over 600 frames the x scale must reach both 1 and Cantidad, 1.2.
		for (int i = 0; i < 600; i++) { Engine.Frame(); menor = System.Math.Min(menor, boton.transform.localScale.x); mayor = Mathf.Max(mayor, boton.transform.localScale.x); }
		Assert.InRange(menor, 0.99f, 1);
		Assert.InRange(mayor, 1.2f, 1.21f);
	}

	[Fact]
	public void TextMeshShowsTheStaticText()
	{
		var texto = new GameObject("texto");
		texto.AddComponent<TextMesh>();
		texto.AddComponent<pontexto3d>();
		// The text is static, set before the first frame reads it.
		pontexto3d.texto = "Hola";
		Engine.Frame();
		Assert.Equal("Hola", texto.GetComponent<TextMesh>().text);
	}

	[Fact]
	public void MirrorReadsTheScreenIntoItsMaterialAfterEachRender()
	{
		var camara = Escenas.Camara("Main Camera", 0, 0, 0);
		var espejo = camara.gameObject.AddComponent<espejo>();
		espejo.Mat = new Material();
		Engine.Run(0.5f);
		var imagen = (Texture2D)espejo.Mat.mainTexture;
		Assert.Equal(400, imagen.width);
		Assert.Equal(300, imagen.height);
	}

	static List<UIVertex> Malla(params float[] xy)
	{
		var vertices = new List<UIVertex>();
		// Reads xy as pairs, one vertex per pair at z 0.
		for (int i = 0; i < xy.Length; i += 2) vertices.Add(new UIVertex { position = new Vector3(xy[i], xy[i + 1], 0) });
		return vertices;
	}

	static List<UIVertex> Recolorea(Gradient gradiente, List<UIVertex> malla)
	{
		// Runs the gradient's ModifyMesh over the vertices and returns the stream it leaves.
		var vh = new VertexHelper(malla);
		gradiente.ModifyMesh(vh);
		var salida = new List<UIVertex>();
		vh.GetUIVertexStream(salida);
		return salida;
	}

	[Fact]
	public void GradientRecoloursTopToBottomOrLeftToRightShiftedByOffset()
	{
		var gradiente = new GameObject("texto").AddComponent<Gradient>();
		gradiente.StartColor = new Color(1, 0, 0, 1);
		gradiente.EndColor = new Color(0, 0, 1, 1);
		var vertical = Recolorea(gradiente, Malla(0, 0, 0, 100, 0, 50));
		// StartColor goes to the top: y 100 gets red 255, y 0 gets 0, and y 50 gets 127 from the
		// halfway blend.
		Assert.Equal(new byte[] { 0, 255, 127 }, new[] { vertical[0].color.r, vertical[1].color.r, vertical[2].color.r });
		gradiente.Offset = 0.5f;
		// An offset of 0.5 shifts the blend so the middle vertex gets no red.
		Assert.Equal(0, Recolorea(gradiente, Malla(0, 0, 0, 100, 0, 50))[2].color.r);
		gradiente.Offset = 0;
		gradiente.GradientType = Gradient.Type.Horizontal;
		var horizontal = Recolorea(gradiente, Malla(0, 0, 100, 0));
		// Horizontal runs from left to right: x 0 is fully red, x 100 has none.
		Assert.Equal(new byte[] { 255, 0 }, new[] { horizontal[0].color.r, horizontal[1].color.r });
	}

	[Fact]
	public void GradientDoesNothingWhenInactiveOrEmpty()
	{
		var gradiente = new GameObject("texto").AddComponent<Gradient>();
		gradiente.enabled = false;
		var malla = Malla(0, 0, 0, 100);
		// Disabled, the vertices keep their default colour with alpha 0; enabled, an empty list
		// yields nothing.
		Assert.Equal(0, Recolorea(gradiente, malla)[1].color.a);
		gradiente.enabled = true;
		Assert.Empty(Recolorea(gradiente, new List<UIVertex>()));
	}
}

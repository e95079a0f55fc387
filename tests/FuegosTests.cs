/*
 * Checks the fireworks scene that Juegos.Fuegos builds. Each test loads it with Carga and fires
 * through the launcher's Dispara method. It then reads the counter text, the cloned prefabs in
 * Engine.Objects and the kitten's Animator. One test sets a random seed before loading so its
 * draws repeat on every run. Another sets PlayerPrefs before loading to choose the kitten's skin.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FuegosTests : Escena
{
	/// <summary>
	/// Finds the launcher component by its object name in the scene loaded at the time of the call.
	/// </summary>
	static lanzador1 Lanzador() { return GameObject.Find("Lanzador").GetComponent<lanzador1>(); }

	[Fact]
	public void FiringLaunchesAShellAndKicksTheLauncher()
	{
		Carga("fireworks");
		Lanzador().Dispara();
		// The counter shows the shots left as two digits: 99 after one shot, and 00 once they run
		// out in the next test.
		Assert.Equal("99", Lanzador().Contador.text);
		GameObject cohete = GameObject.Find("Carcasa(Clone)");
		Rigidbody cuerpo = cohete.GetComponent<Rigidbody>();
		Assert.InRange(cuerpo.mass, 0.9f, 1.5f);
		// Mass varies between 0.9 and 1.5, so the test checks speed times mass: the shell's upward
		// momentum must stay near 16.7 whatever mass it gets.
		Assert.InRange(cuerpo.velocity.y * cuerpo.mass, 16.5f, 16.85f);
		Assert.Equal(new Vector3(0, 1, 0), cohete.transform.position);
		Assert.True(GameObject.Find("ExploDisp(Clone)"));
		GameObject chispas = GameObject.Find("Chispas(Clone)");
		// Firing kicks the launcher 2 units down. Within 0.3 seconds it is back at 0 and the
		// sparks clone is gone.
		Assert.Equal(-2, Lanzador().transform.position.y, 3);
		Engine.Run(0.3f);
		Assert.False(chispas);
		Assert.Equal(0, Lanzador().transform.position.y, 3);
	}

	[Fact]
	public void TheHundredthCallFiresNothingAndShowsInfo()
	{
		Carga("fireworks");
		// Hidden first, so the later check shows that running out of shots turned it on.
		Lanzador().Info.SetActive(false);
		for (int i = 0; i < 99; i++) Lanzador().Dispara();
		// Counted before the last two calls, so the equal final count proves those calls launched
		// nothing.
		int disparos = Engine.Objects.Count(o => o.name == "Carcasa(Clone)");
		Lanzador().Dispara();
		Lanzador().Dispara();
		Assert.Equal("00", Lanzador().Contador.text);
		Assert.True(Lanzador().Info.activeSelf);
		Assert.Equal(99, disparos);
		Assert.Equal(99, Engine.Objects.Count(o => o.name == "Carcasa(Clone)"));
	}

	[Fact]
	public void ShellsBurstIntoOneOfTwoAndTheSecondPleasesTheKitten()
	{
		// Set before Carga, replacing the seed 1 from Escena, so the random draws this test
		// depends on come out the same every run.
		Random.InitState(6);
		Carga("fireworks");
		for (int i = 0; i < 8; i++) Lanzador().Dispara();
		GameObject cohete = GameObject.Find("Carcasa(Clone)");
		// One frame lets the shell attach its smoke trail as its first child.
		Engine.Frame();
		Assert.Equal("Humo(Clone)", cohete.transform.GetChild(0).name);
		Engine.Run(1.45f);
		Assert.True(cohete.GetComponent<Renderer>().enabled);
		Animator gato = GameObject.Find("Gatito").GetComponent<Animator>();
		bool contento = false;
		// Juega may be on only briefly, so each of the 66 frames is sampled and the results are
		// OR-ed together.
		for (int i = 0; i < 66; i++) { Engine.Frame(); contento |= gato.GetBool("Juega"); }
		Assert.True(contento);
		Assert.False(cohete.GetComponent<Renderer>().enabled);
		Assert.InRange(cohete.GetComponent<AudioSource>().pitch, 0.7f, 1.2f);
		Assert.Contains(Engine.Objects, o => o.name == "Explo(Clone)");
		Assert.Contains(Engine.Objects, o => o.name == "Explo2(Clone)");
		// After 2.1 more seconds the shell object is destroyed and the kitten is sitting again.
		Engine.Run(2.1f);
		Assert.True(gato.GetBool("Sentado"));
		Assert.False(cohete);
		Assert.False(gato.GetBool("Juega"));
		Assert.DoesNotContain(Engine.Objects, o => o.name == "Carcasa(Clone)");
	}

	[Fact]
	public void TheKittenSitsInItsSkinAndEscapeGoesHome()
	{
		// A piel of 2 picks Pieles[2]. The second load shows that GatoRosa set to 1 wins over piel
		// and picks Pieles[6], the last of the seven skins.
		PlayerPrefs.SetInt("piel", 2);
		Carga("fireworks");
		var gato = GameObject.Find("Gatito").GetComponent<gato_ensanjuan>();
		Assert.Same(gato.Pieles[2], gato.mallagato.material.mainTexture);
		Assert.True(gato.anim.GetBool("Sentado"));
		PlayerPrefs.SetInt("GatoRosa", 1);
		Carga("fireworks");
		gato = GameObject.Find("Gatito").GetComponent<gato_ensanjuan>();
		Assert.Same(gato.Pieles[6], gato.mallagato.material.mainTexture);
		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal("encasa1", Application.loadedLevelName);
	}
}

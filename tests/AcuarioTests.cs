/*
 * Drives the aquarium and spider scenes through Engine by pressing the pointer, stepping frames or
 * seconds, and reading positions, headings, animation speeds, glass alpha and the saved "puntos".
 * Rumbo reads the fish's heading, and Giro turns two headings into one signed turn so that
 * wrapping past 360 does not look like a spin. Arana builds a spider outside any scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AcuarioTests : Escena
{
	static Transform Pez() { return GameObject.Find("Pez").transform; }
	static float Rumbo() { return Pez().eulerAngles.y; }
	/// <summary>The turn from one heading to another, in degrees from -180 to 180.</summary>
	static float Giro(float de, float a) { return (a - de + 540) % 360 - 180; }

	[Fact]
	public void PressOnTheTankSetsDestinoAndNoPressClearsIt()
	{
		Carga("acuario");
		Engine.PressMouse(240, 400);
		Engine.Frame();
		Assert.Equal(new Vector3(0, 0, -0.05f), InterfacePrin.Destino);
		Engine.ReleaseMouse();
		Engine.Frame();
		Assert.Equal(Vector3.zero, InterfacePrin.Destino);
	}

	[Fact]
	public void FishSwimAQuarterOfTheirSpeedAndFasterToTheCall()
	{
		Carga("acuario");
		Pez().rotation = Quaternion.Euler(0, 90, 0);
		Assert.All(Pez().GetComponent<Animation>().Cast<AnimationState>(), s => Assert.Equal(0.5f, s.speed));
		Vector3 antes = Pez().position;
		Engine.Run(1);
		// Swim distance per second is a quarter of the animation speed: 0.5 × 0.25 = 0.125.
		Assert.Equal(0.125f, Vector3.Distance(antes, Pez().position), 2);
		Engine.PressMouse(240, 700);
		Engine.Run(3);
		Vector3 llamada = InterfacePrin.Destino;
		antes = Pez().position;
		Engine.Run(1);
		// Answering the call raises the animation speed to 0.75, so the distance becomes 0.75 ×
		// 0.25 = 0.1875 per second.
		Assert.Equal(0.1875f, Vector3.Distance(antes, Pez().position), 2);
		Assert.All(Pez().GetComponent<Animation>().Cast<AnimationState>(), s => Assert.Equal(0.75f, s.speed));
		// A dot product above 0.99 means the fish faces the call point within about 8 degrees.
		Assert.True(Vector3.Dot(Pez().forward, (llamada - Pez().position).normalized) > 0.99f);
	}

	[Fact]
	public void FishNowAndThenSpinAndTurnWhileTouching()
	{
		// Seed 7 fixes the random spins, so the bounds below repeat.
		Random.InitState(7);
		Carga("acuario");
		float mayor = 0, anterior = Rumbo();
		for (int i = 0; i < 60 * 12; i++)
		{
			Engine.Frame();
			// Giro(350, 10) gives (10 − 350 + 540) % 360 − 180 = 20, so crossing 0 counts as 20
			// degrees, not 340.
			mayor = Mathf.Max(mayor, Mathf.Abs(Giro(anterior, Rumbo())));
			anterior = Rumbo();
		}
		Assert.InRange(mayor, 8, 9);
		Pez().SendMessage("OnCollisionEnter", new Collision(GameObject.Find("TapaFrontal").GetComponent<Collider>()));
		anterior = Rumbo();
		Engine.Run(0.5f);
		Assert.InRange(Giro(anterior, Rumbo()), 45, 55);
		Pez().SendMessage("OnCollisionExit", new Collision(GameObject.Find("TapaFrontal").GetComponent<Collider>()));
		anterior = Rumbo();
		Engine.Run(0.5f);
		Assert.InRange(Mathf.Abs(Giro(anterior, Rumbo())), 0, 9);
	}

	[Fact]
	public void SpongeFollowsThePointerCleansTheGlassAndGoesBack()
	{
		Carga("acuario");
		GameObject tapa = GameObject.Find("TapaFrontal");
		var esponja = GameObject.Find("Esponja").GetComponent<botonesponjalimp>();
		Vector3 inicio = esponja.transform.position;
		esponja.BotonPulsado();
		Engine.PressMouse(240, 400);
		Engine.Run(0.5f);
		Assert.Equal(new Vector3(240, 400, 0), esponja.transform.position);
		Assert.InRange(tapa.GetComponent<Renderer>().material.color.a, 0.19f, 0.21f);
		// Letting go puts the sponge back at its start and pauses cleaning, so alpha stays near
		// 0.2.
		esponja.SoltamosBoton();
		Assert.Equal(inicio, esponja.transform.position);
		Engine.Run(0.5f);
		Assert.InRange(tapa.GetComponent<Renderer>().material.color.a, 0.19f, 0.21f);
		// The pointer is still held at (240, 400), so pressing again resumes cleaning until alpha
		// reaches 0 within a second.
		esponja.BotonPulsado();
		Engine.Run(1);
		Assert.Equal(0, tapa.GetComponent<Renderer>().material.color.a);
	}

	/// <summary>
	/// Builds a spider with a GameManager holding manager, an AudioSource and a "corre" clip, then
	/// runs one frame so it picks its random size and speed.
	/// </summary>
	static animaspider Arana()
	{
		new GameObject("GameManager").AddComponent<manager>();
		var arana = new GameObject("Arana");
		arana.AddComponent<AudioSource>();
		Animacion(arana);
		var script = arana.AddComponent<animaspider>();
		script.Mancha = Engine.Prefab("Mancha");
		Engine.Frame();
		return script;
	}

	static Animation Animacion(GameObject o)
	{
		var anim = o.AddComponent<Animation>();
		anim.AddClip(new AnimationClip(), "corre");
		return anim;
	}

	[Fact]
	public void SpidersRunForwardAtARandomSizeAndSpeed()
	{
		var arana = Arana();
		float escala = arana.transform.localScale.x;
		Assert.InRange(escala, 0.15f, 0.35f);
		// The animation speed is 80 times the forward speed, and z after one second is five times
		// that speed: an animation speed of 4 gives 0.05 and z 0.25.
		float velocidad = arana.GetComponent<Animation>().Cast<AnimationState>().Single().speed / 80;
		Assert.InRange(velocidad, 0.03f, 0.08f);
		Engine.Run(1);
		Assert.InRange(arana.transform.position.z, velocidad * 5 * 0.98f, velocidad * 5 * 1.02f);
	}

	[Fact]
	public void ASquashedSpiderLeavesAStainAndScoresTwoOnce()
	{
		PlayerPrefs.SetInt("puntos", 10);
		var arana = Arana();
		Vector3 escala = arana.transform.localScale;
		// 9.8 seconds stays under the 10.1-second age that removes a spider and costs a point.
		Engine.Run(9.8f);
		arana.Chafada();
		arana.Chafada();
		Assert.Equal(12, PlayerPrefs.GetInt("puntos"));
		Assert.Equal(0.05f, arana.transform.localScale.y);
		// With x at 0.2, the stain is 0.2 × 0.7 = 0.14 wide and the flattened spider 0.14 × 1.3 =
		// 0.182.
		Assert.Equal(escala.x * 0.7f * 1.3f, arana.transform.localScale.x, 4);
		Assert.Equal(escala.x * 0.7f, GameObject.Find("Mancha(Clone)").transform.localScale.x, 4);
		Assert.Single(arana.GetComponent<AudioSource>().played);
		Engine.Run(0.6f);
		Assert.False(arana);
		Assert.Equal(12, PlayerPrefs.GetInt("puntos"));
	}

	[Fact]
	public void AnEscapedOrOldSpiderCostsAPoint()
	{
		PlayerPrefs.SetInt("puntos", 10);
		var arana = Arana();
		arana.transform.position = new Vector3(-21, 0, 0);
		Engine.Frame();
		Assert.False(arana);
		Assert.Equal(9, PlayerPrefs.GetInt("puntos"));
		arana = Arana();
		Engine.Run(10.1f);
		Assert.False(arana);
		Assert.Equal(8, PlayerPrefs.GetInt("puntos"));
	}
}

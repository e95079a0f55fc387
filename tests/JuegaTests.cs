/*
 * Drives the home scene encasa1 through taps, button methods, sent messages and time. It reads the
 * kitten's Animator bools, its position and the static GatoEnCasa.Nivel counters. Toca turns a
 * world point into a one-frame press through the main camera, and Engine.Run advances simulated
 * seconds. PlayerPrefs set before Carga supply saved values such as hunger, food or microphone
 * use.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class JuegaTests : Escena
{
	[Fact]
	public void TapOnTheFloorSendsTheKittenTrottingThere()
	{
		Carga("encasa1");
		// A floor point away from the ball. After 4 seconds the kitten must stand within 0.23 of
		// it on the floor, with trotting stopped.
		var punto = new Vector3(2.0f, 0, -1.8f);
		Toca(punto);
		Assert.True(Anim().GetBool("Trota"));
		Engine.Run(4);
		Assert.InRange(Distancia(Gato().transform.position, punto), 0, 0.23f);
		Assert.False(Anim().GetBool("Trota"));
	}

	[Fact]
	public void KittenMovesOnlyInTheRunOrWalkState()
	{
		Carga("encasa1");
		// With the Animator state table emptied, the tap still sets Trota, but the kitten must not
		// move by as much as 0.001.
		Engine.AnimatorStates.Clear();
		Vector3 antes = Gato().transform.position;
		Toca(new Vector3(2.0f, 0, -1.8f));
		Engine.Run(2);
		Assert.True(Anim().GetBool("Trota"));
		Assert.Equal(0, Distancia(Gato().transform.position, antes), 3);
	}

	[Fact]
	public void TapOnTheBallPushesItAndTheKittenChasesIt()
	{
		Carga("encasa1");
		// The tap lands just above the floor where the ball lies. It pushes the ball upward,
		// starts a trot and counts one play.
		Toca(new Vector3(1.2f, 0.05f, 0.2f));
		Assert.True(Anim().GetBool("Trota"));
		Assert.True(GameObject.Find("Pelota").GetComponent<Rigidbody>().velocity.y > 0);
		Assert.Equal(1, GatoEnCasa.Nivel.contajuego);
	}

	[Fact]
	public void AWeakKittenDoesNotGoAfterTheBall()
	{
		// A hunger count of 900 still lets the tap count a play, but the kitten neither trots nor
		// walks.
		PlayerPrefs.SetInt("contahambre", 900);
		Carga("encasa1");
		Toca(new Vector3(1.2f, 0.05f, 0.2f));
		Assert.Equal(1, GatoEnCasa.Nivel.contajuego);
		Assert.False(Anim().GetBool("Trota"));
		Assert.False(Anim().GetBool("Anda"));
	}

	[Fact]
	public void MoreThanNinetyPlaysGiveALevel()
	{
		Carga("encasa1");
		// Set to 90 so the next play passes ninety. The level rises one frame after the tap, and
		// the play count returns to 0.
		GatoEnCasa.Nivel.contajuego = 90;
		Toca(new Vector3(1.2f, 0.05f, 0.2f));
		Assert.Equal(0, GatoEnCasa.Nivel.nivel);
		Engine.Frame();
		Assert.Equal(1, GatoEnCasa.Nivel.nivel);
		Assert.Equal(0, GatoEnCasa.Nivel.contajuego);
	}

	[Fact]
	public void TouchingTheBallGivesPointsAndHunger()
	{
		Carga("encasa1");
		// The collision arrives by SendMessage, not physics. One touch from a fresh start gives
		// 202 points and hunger 251.
		Gato().SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Pelota").GetComponent<Collider>()));
		Assert.Equal(202, GatoEnCasa.Nivel.puntos);
		Assert.Equal(251, GatoEnCasa.Nivel.contahambre);
	}

	[Fact]
	public void BallButtonThrowsTheBallBesideTheKittenAndSendsItAfter()
	{
		Carga("encasa1");
		Gato().TocaPelota();
		Vector3 pelota = GameObject.Find("Pelota").transform.position;
		// The ball is dropped from height 1.305 at the kitten's own x.
		Assert.Equal(1.305f, pelota.y);
		Assert.Equal(Gato().transform.position.x, pelota.x);
		Assert.True(Anim().GetBool("Trota"));
		float minima = Distancia(Gato().transform.position, pelota);
		// This is the distance to where the ball was dropped, taken as the smallest over 180
		// frames, because the kitten may pass the point and keep going.
		for (int i = 0; i < 180; i++) { Engine.Frame(); minima = System.Math.Min(minima, Distancia(Gato().transform.position, pelota)); }
		Assert.InRange(minima, 0, 0.3f);
	}

	[Fact]
	public void LeftAloneItGoesToTheBallOrToTheRaisedTv()
	{
		Carga("encasa1");
		// About 20 idle seconds log the timer message and send the kitten trotting. After
		// TeleVisible(1), another idle spell takes it close to the TV.
		Engine.Run(20.2f);
		Assert.Contains("Tiempo cumplido...", Engine.Logs);
		Assert.True(Anim().GetBool("Trota"));
		Gato().TeleVisible(1);
		Engine.Run(20.2f);
		Vector3 tv = GameObject.Find("TV").transform.position;
		Assert.InRange(Distancia(Gato().transform.position, tv), 0, 0.75f);
	}

	[Fact]
	public void TwoTapsOnTheKittenMakeItPlayAndMoreMakeItCryLieOrClimb()
	{
		// Seed 3 fixes the random reaction to the later taps. Crying, lying down or climbing each
		// pass.
		Random.InitState(3);
		Carga("encasa1");
		// Raised 0.05 so the tap hits the kitten's body, not the floor under it.
		Vector3 gato = Gato().transform.position + new Vector3(0, 0.05f, 0);
		Toca(gato);
		Toca(gato);
		Assert.True(Anim().GetBool("Juega"));
		for (int i = 0; i < 4; i++) Toca(gato);
		Assert.True(Anim().GetBool("LLora") || Anim().GetBool("Tumbadito") || Anim().GetBool("Trepa"));
	}

	[Fact]
	public void PettingHandMakesTheKittenPurrAndGoesBackOnRelease()
	{
		Carga("encasa1");
		var mano = GameObject.Find("Mano").GetComponent<manotocagato>();
		Vector3 inicio = mano.transform.position;
		// The hand is armed before the tap. The extra frame lets the purr, the Panza bool and the
		// particles start. Releasing must return the hand to where it began.
		mano.BotonPulsado();
		Toca(Gato().transform.position + new Vector3(0, 0.05f, 0));
		Engine.Frame();
		Assert.True(manotocagato.TocaGato);
		Assert.True(Anim().GetBool("Panza"));
		Assert.Contains(Gato().RonRon, Gato().GetComponent<AudioSource>().played);
		Assert.True(Gato().Particulas.enableEmission);
		mano.SoltamosBoton();
		Assert.False(manotocagato.TocaGato);
		Assert.Equal(inicio, mano.transform.position);
	}

	[Fact]
	public void InTheKitchenTheKittenEatsFromTheBowl()
	{
		// With 300 food saved, 21 seconds of eating leave food 200, hunger 150, points 205 and
		// dirt 5. The second button press brings the kitten back to floor height 0.001.
		PlayerPrefs.SetInt("comida", 300);
		Carga("encasa1");
		GameObject.Find("BotonCocina").GetComponent<botoncocina>().PulsaBoton();
		Engine.Run(0.3f);
		Assert.Equal(GameObject.Find("Camara2").transform.position, Camera.main.transform.position);
		Toca(GameObject.Find("Comida").transform.position);
		Assert.True(Anim().GetBool("Come"));
		Engine.Run(21);
		Assert.Equal(200, GatoEnCasa.Nivel.comida);
		Assert.Equal(150, GatoEnCasa.Nivel.contahambre);
		Assert.Equal(205, GatoEnCasa.Nivel.puntos);
		Assert.Equal(5, GatoEnCasa.Nivel.contasucio);
		GameObject.Find("BotonCocina").GetComponent<botoncocina>().PulsaBoton();
		Engine.Run(0.3f);
		Assert.Equal(0.001f, Gato().transform.position.y);
	}

	[Fact]
	public void WithNoFoodItDoesNotEat()
	{
		PlayerPrefs.SetInt("comida", 0);
		Carga("encasa1");
		GameObject.Find("BotonCocina").GetComponent<botoncocina>().PulsaBoton();
		Engine.Run(0.3f);
		Toca(GameObject.Find("Comida").transform.position);
		Assert.False(Anim().GetBool("Come"));
	}

	[Fact]
	public void SleepButtonPutsItToSleepAndWakesItUp()
	{
		Carga("encasa1");
		Engine.Run(1);
		GameObject.Find("BotonDuerme").GetComponent<botonzzz>().BotonDuermePulsado();
		Engine.Run(0.3f);
		Assert.False(GameObject.Find("luztecho").GetComponent<Light>().enabled);
		Assert.Equal(0, GatoEnCasa.Nivel.durmiendo);
		Engine.Run(3.2f);
		Assert.Equal(1, GatoEnCasa.Nivel.durmiendo);
		Assert.Equal(1, PlayerPrefs.GetInt("durmiendo"));
		Assert.True(Gato().Zetas.enableEmission);
		GameObject.Find("BotonDuerme").GetComponent<botonzzz>().BotonDuermePulsado();
		Engine.Run(0.3f);
		Assert.Equal(0, GatoEnCasa.Nivel.durmiendo);
		Assert.True(GameObject.Find("luztecho").GetComponent<Light>().enabled);
	}

	[Fact]
	public void LoudVoiceCallsTheKittenToTheCameraAndMakesItMeow()
	{
		// Microphone use is switched on. 512 samples at 0.013 make a voice loud enough to make the
		// kitten meow and come to the camera.
		PlayerPrefs.SetInt("microfono", 1);
		Carga("encasa1");
		Toca(new Vector3(2.0f, 0, -1.8f));
		var voz = new float[512];
		for (int i = 0; i < voz.Length; i++) voz[i] = 0.013f;
		Engine.Speak(voz);
		Engine.Frame();
		Assert.Contains(Gato().miau1, Gato().GetComponent<AudioSource>().played);
		Engine.Run(6);
		Assert.InRange(Distancia(Gato().transform.position, Camera.main.transform.position), 0, 0.35f);
	}

	[Fact]
	public void KittenHittingABallMakesAtMostTenMore()
	{
		Carga("encasa1");
		var golpe = new Collision(GameObject.Find("Gatito").GetComponent<Collider>());
		// Twelve hits from the kitten leave only ten copies named Pelotas.
		for (int i = 0; i < 12; i++) GameObject.Find("Pelota").SendMessage("OnCollisionEnter", golpe);
		Assert.Equal(10, Engine.Objects.Count(o => o.name == "Pelotas"));
	}

	[Fact]
	public void ABallCopyBurstsWhenHit()
	{
		Carga("encasa1");
		var golpe = new Collision(GameObject.Find("Gatito").GetComponent<Collider>());
		GameObject.Find("Pelota").SendMessage("OnCollisionEnter", golpe);
		GameObject copia = GameObject.Find("Pelotas");
		copia.SendMessage("OnCollisionEnter", golpe);
		Assert.Contains(Engine.Objects, o => o.name == "Explo(Clone)");
		Engine.Run(0.2f);
		Assert.False(copia);
	}

	[Fact]
	public void ABallLeavingTheRoomComesBack()
	{
		Carga("encasa1");
		Transform pelota = GameObject.Find("Pelota").transform;
		// Moved to x 5, out of the room. One frame later the ball is back at height 1.305 with x
		// between 0.52 and 2.1.
		pelota.position = new Vector3(5, 0.05f, 0);
		Engine.Frame();
		Assert.Equal(1.305f, pelota.position.y);
		Assert.InRange(pelota.position.x, 0.52f, 2.1f);
	}
}

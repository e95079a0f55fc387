// Test helper: the objects the mini-games' scripts look up, and presses on what OnGUI drew.
using System.Linq;
using UnityEngine;

public static class Juegos
{
	/// <summary>
	/// Adds each mini-game builder to Engine.Scenes under its scene name, so that Engine.Load with
	/// that name builds it. Carga calls this before every load.
	/// </summary>
	public static void Registra()
	{
		// Minigolf returns its component, so a lambda wraps it; the other builders have no result
		// and are added as method groups.
		Engine.Scenes["minigolf"] = () => Minigolf();
		Engine.Scenes["bathroom"] = Bano;
		Engine.Scenes["tienda"] = Tienda;
		Engine.Scenes["plataforma"] = Plataforma;
		Engine.Scenes["juegoparejas"] = Parejas;
		Engine.Scenes["fireworks"] = Fuegos;
		Engine.Scenes["enlacalle"] = Calle;
		Engine.Scenes["acuario"] = Acuario;
	}

	/// <summary>The kitten of the fireworks and the street ride, sitting in its saved skin.</summary>
	static gato_ensanjuan GatoSentado()
	{
		// Seven blank textures give each skin index the scripts may pick its own object, which
		// lets tests compare them with Assert.Same.
		var gato = Escenas.Objeto("Gatito").AddComponent<gato_ensanjuan>();
		gato.anim = gato.gameObject.AddComponent<Animator>();
		gato.mallagato = gato.gameObject.AddComponent<Renderer>();
		gato.Pieles = new Texture2D[7];
		for (int i = 0; i < 7; i++) gato.Pieles[i] = new Texture2D(1, 1);
		gato.Loading = Escenas.Objeto("Loading");
		// Loading starts hidden.
		gato.Loading.SetActive(false);
		return gato;
	}

	/// <summary>Presses the centre of the rect where the last frame's OnGUI drew the text, for one frame;
	/// with despues, the first such text drawn after that one.</summary>
	public static void Pulsa(string texto, string despues = null)
	{
		var textos = Engine.GuiTexts;
		// When despues isn't drawn, FindIndex gives -1 and Skip(-1) skips nothing, so the search
		// starts at the first text. First throws if the text isn't there.
		int desde = despues == null ? 0 : textos.FindIndex(t => t.Key == despues);
		Rect r = textos.Skip(desde).First(t => t.Key == texto).Value;
		// OnGUI rects count y down from the top, while Escena.Pulsa counts y up, so the centre is
		// flipped against the screen height. Example: on the 800-pixel screen, a rect at y 100
		// with height 40 is pressed at y 800 - 120 = 680.
		Escena.Pulsa(r.x + r.width / 2, Screen.height - (r.y + r.height / 2));
	}

	/// <summary>Balls Out ("minigolf").</summary>
	public static GatoMinigolf Minigolf()
	{
		Camera cam = Escenas.Camara("Camara", 2, 1.5f, -3, 25);
		cam.gameObject.AddComponent<AudioSource>();
		Escenas.Objeto("Luz").AddComponent<Light>();
		// A box 0.1 thick centred at -0.05 puts the floor's top at height 0, where the ball and
		// the kitten rest.
		Escenas.Caja(Escenas.Objeto("Suelo", 2.5f, -0.05f, 2.5f), 6, 0.1f, 6);
		GameObject pelota = Escenas.Caja(Escenas.Objeto("Pelota01", 2.5f, 0.1f, 2.5f), 0.2f, 0.2f, 0.2f);
		pelota.AddComponent<Rigidbody>();
		// The bounce and hit scripts each get an empty clip, since they play a sound on impact.
		pelota.AddComponent<pelotaenjuego>().bote = new AudioClip();
		Escenas.Caja(Escenas.Objeto("Cubo", 4, 0.2f, 4), 0.4f, 0.4f, 0.4f).AddComponent<ControlCubo>();
		GameObject esfera = Escenas.Caja(Escenas.Objeto("Sphere", 1, 0, 3.5f), 0.4f, 0.4f, 0.4f);
		esfera.AddComponent<esferacentro>().golpe = new AudioClip();
		GameObject gatito = Escenas.Caja(Escenas.Objeto("Gatito", 2, 0.001f, 1), 0.15f, 0.2f, 0.35f);
		gatito.AddComponent<Animator>();
		var juego = gatito.AddComponent<GatoMinigolf>();
		juego.Camara = cam;
		juego.mallagato = gatito.AddComponent<Renderer>();
		juego.Pieles = new Texture2D[7];
		juego.Loading = Escenas.Objeto("Loading");
		juego.Loading.SetActive(false);
		return juego;
	}

	static GUITexture Boton(string nombre, float x, float y)
	{
		var boton = Escenas.Objeto(nombre, x, y).AddComponent<GUITexture>();
		// A 64 by 64 pixel inset gives GetScreenRect an area, so PulsaTextura has a centre to
		// press.
		boton.pixelInset = new Rect(0, 0, 64, 64);
		return boton;
	}

	static Animation Animacion(GameObject o, params string[] clips)
	{
		var anim = o.AddComponent<Animation>();
		// Each named clip lasts one second, and the scripts can play it by that name.
		foreach (string clip in clips) anim.AddClip(new AnimationClip { length = 1 }, clip);
		return anim;
	}

	/// <summary>The bathroom ("bathroom"): the faucet, the water, the kitten, the sponge and towel buttons.</summary>
	public static void Bano()
	{
		Escenas.Camara("Main Camera", 0, 0.5f, -1.5f);
		Escenas.Objeto("NivelAgua", 0, 0.001f, 0);
		Escenas.Objeto("Pelota", 1, 0.2f, 0);
		GameObject gatito = Escenas.Caja(Escenas.Objeto("gatito", 0, 0.2f, 0), 0.3f, 0.3f, 0.3f);
		var malla = gatito.AddComponent<Renderer>();
		var anim = gatito.AddComponent<Animator>();
		gatito.AddComponent<gatobanyo>();

		GUITexture esponja = Boton("BotonEsponja", 0.5f, 0.5f);
		// The sponge button starts disabled, and the faucet script holds it as texturabtn.
		esponja.enabled = false;
		esponja.gameObject.AddComponent<AudioSource>();
		var lava = esponja.gameObject.AddComponent<botonesponja>();
		lava.animator = anim;
		lava.mallagato = malla;
		// The sponge script gets eight skins, one more than the kittens of the other scenes.
		lava.Pieles = new Texture2D[8];
		for (int i = 0; i < 8; i++) lava.Pieles[i] = new Texture2D(1, 1);
		lava.Particulas = Escenas.Objeto("Espuma").AddComponent<ParticleSystem>();
		lava.Toalla = Boton("Toalla", 0.5f, 0.5f);
		lava.LLeno = new AudioClip();

		GameObject grifo = Escenas.Caja(Escenas.Objeto("grifo", 0.4f, 0.6f, 0.3f), 0.15f, 0.15f, 0.15f);
		// The faucet gets its open and close clips and its water particles.
		Animacion(grifo, "abregrifo", "cierragrifo");
		grifo.AddComponent<AudioSource>();
		var agua = grifo.AddComponent<animagrifo>();
		agua.Particulas = Escenas.Objeto("Chorro").AddComponent<ParticleSystem>();
		agua.texturabtn = esponja;
		agua.ConoInfo = Escenas.Objeto("ConoInfo");

		var casa = Boton("BotonCasa", 0.5f, 0.5f).gameObject.AddComponent<btnRetornoHome>();
		casa.Loading = Escenas.Objeto("Loading");
		casa.Loading.SetActive(false);
		casa.Luz = Escenas.Objeto("Luz");
		var pieles = Boton("BotonPieles", 0.5f, 0.3f).gameObject.AddComponent<ocultabtn>();
		// The skin button holds three textures and the same kitten renderer as the sponge.
		pieles.Pieles = new Texture2D[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
		pieles.rend = malla;
	}

	/// <summary>The shop ("tienda").</summary>
	public static void Tienda()
	{
		GameObject o = Escenas.Objeto("Tienda");
		var tienda = o.AddComponent<tiendajs>();
		tienda.imagenes = new Texture2D[20];
		tienda.Loading = Escenas.Objeto("Loading");
		tienda.Loading.SetActive(false);
	}

	/// <summary>Platforms ("plataforma").</summary>
	public static void Plataforma()
	{
		// Replaces the engine's list of Animator bool names and the state paths they lead to with
		// the four pairs this game uses. The bool Trota leads to BaseLayer.A_run, for example.
		Engine.AnimatorStates.Clear();
		foreach (string[] e in new[] { new[] { "Corresalta", "BaseLayer.A_corresalta" }, new[] { "Trota", "BaseLayer.A_run" }, new[] { "Patras", "BaseLayer.Andareves" }, new[] { "Anda", "BaseLayer.A_walk" } })
			Engine.AnimatorStates.Add(new System.Collections.Generic.KeyValuePair<string, string>(e[0], e[1]));
		Escenas.Camara("Main Camera", 0, 0.6f, -1);
		Escenas.Objeto("Musica").AddComponent<AudioSource>();
		Escenas.Objeto("Luz").AddComponent<Light>();
		Escenas.Objeto("Microfono").AddComponent<MicControl>();
		GameObject gatito = Escenas.Caja(Escenas.Objeto("Gatito", 0, 0.001f, 0), 0.15f, 0.2f, 0.35f);
		gatito.AddComponent<Animator>();
		gatito.AddComponent<Rigidbody>();
		gatito.AddComponent<AudioSource>();
		var juego = gatito.AddComponent<gatoplataforma>();
		juego.Loading = Escenas.Objeto("Loading");
		juego.Loading.SetActive(false);
	}

	/// <summary>Memory pairs ("juegoparejas"): twenty cards on a 4 by 5 board seen from above, each with its face, Plane.</summary>
	public static void Parejas()
	{
		Escenas.Camara("Main Camera", 0, 10, 0, 90).gameObject.AddComponent<AudioSource>();
		Escenas.Caja(Escenas.Objeto("Fondo", 0, -0.5f, 0), 12, 0.1f, 12);
		for (int i = 0; i < 20; i++)
		{
			// Card i sits in column i % 4 and row i / 4, with cards 2 apart: x runs from -3 to 3
			// and z from -4 to 4. Example: i 6 (Ficha7) is at x 1, z -2.
			GameObject carta = Escenas.Caja(Escenas.Objeto("Ficha" + (i + 1), -3 + 2 * (i % 4), 0, -4 + 2 * (i / 4)), 1.5f, 0.1f, 1.5f);
			carta.AddComponent<ficha>();
			// The face's thin box lies over the card only while the card shows its face.
			Escenas.Caja(Escenas.Objeto("Plane", carta.transform.position.x, 0.06f, carta.transform.position.z, carta.transform), 1.5f, 0.02f, 1.5f).AddComponent<Renderer>();
		}
		Escenas.Objeto("GooglePlay").AddComponent<MainGui>();
		GameObject manager = Escenas.Objeto("GameManager");
		manager.AddComponent<AudioSource>();
		var juego = manager.AddComponent<gamemanager>();
		juego.CaraFicha = new Material[10];
		// Ten faces for twenty cards, so each face is shared by one pair.
		for (int i = 0; i < 10; i++) juego.CaraFicha[i] = new Material { mainTexture = new Texture2D(1, 1) };
		juego.Marcador = new GUISkin();
		juego.anim = Escenas.Objeto("Gato").AddComponent<Animator>();
		juego.Gato = juego.anim.gameObject;
		juego.Fundido = Escenas.Objeto("Fundido", 0.5f, 0.5f);
		juego.Fundido.AddComponent<GUITexture>();
		// An opaque black fade colour.
		juego.ColorFunde = new Color(0, 0, 0, 1);
		juego.Loading = Escenas.Objeto("Loading");
		juego.Loading.SetActive(false);
	}

	/// <summary>Fireworks ("fireworks"): the launcher, its shells and the kitten.</summary>
	public static void Fuegos()
	{
		GatoSentado();
		// The shell is a prefab the launcher clones, which is where the Carcasa(Clone) name the
		// tests look for comes from. The burst, smoke and spark effects are prefabs as well.
		GameObject carcasa = Engine.Prefab("Carcasa");
		carcasa.AddComponent<Rigidbody>();
		carcasa.AddComponent<Renderer>();
		carcasa.AddComponent<AudioSource>();
		var cohete = carcasa.AddComponent<carcasa>();
		cohete.Explo = Engine.Prefab("Explo");
		cohete.Explo2 = Engine.Prefab("Explo2");
		cohete.Humo = Engine.Prefab("Humo");
		cohete.AudioExplo = new AudioClip();
		cohete.AudioExplo2 = new AudioClip();
		GameObject lanzador = Escenas.Objeto("Lanzador", 0, 0, 0);
		lanzador.AddComponent<AudioSource>();
		var lanza = lanzador.AddComponent<lanzador1>();
		lanza.Carcasa = carcasa;
		// FirePoint is a child one unit above the launcher. Turning it -90 degrees about x points
		// its forward axis straight up, so shells start at (0, 1, 0) and climb.
		lanza.FirePoint = Escenas.Objeto("FirePoint", 0, 1, 0, lanzador.transform).transform;
		lanza.FirePoint.rotation = Quaternion.Euler(-90, 0, 0);
		lanza.ExploDisp = Engine.Prefab("ExploDisp");
		lanza.Chispas = Engine.Prefab("Chispas");
		// The counter is a UI Text, and Info is a plain object that the launcher switches on when
		// it runs out of shots.
		lanza.Contador = Escenas.Objeto("Contador").AddComponent<UnityEngine.UI.Text>();
		lanza.Info = Escenas.Objeto("Info");
	}

	/// <summary>
	/// Builds a street kitten tagged Player, with seven skins and with a collar and a helmet as its
	/// children. Calle makes two: one on foot and one on the motorbike.
	/// </summary>
	static Gatito GatoCalle(string nombre, Transform padre = null)
	{
		GameObject o = Escenas.Caja(Escenas.Objeto(nombre, 0, 0, 0, padre), 0.15f, 0.2f, 0.35f);
		o.tag = "Player";
		o.AddComponent<AudioSource>();
		o.AddComponent<Rigidbody>();
		var gato = o.AddComponent<Gatito>();
		gato.anim = o.AddComponent<Animator>();
		gato.rend = o.AddComponent<Renderer>();
		gato.Pieles = new Texture2D[7];
		for (int i = 0; i < 7; i++) gato.Pieles[i] = new Texture2D(1, 1);
		gato.Complementos = new[] { Escenas.Objeto("collarpuesto", 0, 0, 0, o.transform) };
		gato.Casco = Escenas.Objeto("casco", 0, 0, 0, o.transform);
		return gato;
	}

	/// <summary>The street ride ("enlacalle"): the kitten, the horse, the motorbike, coins, a door, a barrel.</summary>
	public static void Calle()
	{
		Escenas.Objeto("Musica").AddComponent<AudioSource>();
		Escenas.Objeto("Luz").AddComponent<Light>();
		Escenas.Objeto("NombreTexto").AddComponent<UnityEngine.UI.Text>();
		GameObject ui = Escenas.Objeto("Interface");
		var jog = ui.AddComponent<interfacejog>();
		jog.Gato = GatoCalle("Gatito").gameObject;
		jog.GatoEnMoto = GatoCalle("gatoenmoto").gameObject;
		jog.GatoEnCaballo = Escenas.Objeto("GatoEnCaballo", 0, 1, 3);
		jog.Caballo = Escenas.Objeto("Caballo", 0, 0, 5);
		// The horse stands 5 ahead on z, turned 180 degrees to face back toward the kitten's
		// start.
		jog.Caballo.transform.rotation = Quaternion.Euler(0, 180, 0);
		jog.Caballo.AddComponent<caballo>().anim = jog.Caballo.AddComponent<Animator>();
		jog.CamGato = Escenas.Objeto("CamGato");
		jog.CamCaballo = Escenas.Objeto("CamCaballo");
		jog.Loading = Escenas.Objeto("Loading");
		jog.Loading.SetActive(false);
		jog.PanelFinal = Escenas.Objeto("PanelFinal");
		jog.CartelIni = Escenas.Objeto("CartelIni");
		// The starting sign begins hidden, while the end panel is left active.
		jog.CartelIni.SetActive(false);
		jog.MarcadorMonedas = Escenas.Objeto("Monedas").AddComponent<UnityEngine.UI.Text>();
		// Plain boxes under these names, with no script on them.
		foreach (string cosa in new[] { "collar", "cascomoto", "motocross", "Horse" }) Escenas.Caja(Escenas.Objeto(cosa), 0.3f, 0.3f, 0.3f);
		GameObject moneda = Escenas.Caja(Escenas.Objeto("Moneda"), 0.2f, 0.2f, 0.2f);
		moneda.AddComponent<AudioSource>().clip = new AudioClip();
		moneda.AddComponent<SpriteRenderer>();
		var coin = moneda.AddComponent<Coin>();
		// Each coin adds 5 when collected and spawns the Brillo prefab as its effect.
		coin.PointsToAdd = 5;
		coin.Effect = Engine.Prefab("Brillo");
		GameObject puerta = Escenas.Caja(Escenas.Objeto("PuertaLLave"), 1, 2, 0.2f);
		puerta.AddComponent<AudioSource>();
		var abre = puerta.AddComponent<abrepuerta>();
		abre.Ruido = new AudioClip();
		abre.puerta = Escenas.Objeto("Hoja", 0, 0, 0, puerta.transform);
		abre.Mensaje = Escenas.Objeto("Mensaje");
		abre.Mensaje.AddComponent<AudioSource>();
		// The message text is a child of the panel. The panel is hidden only after its parts are
		// added.
		abre.Mensaje.AddComponent<panelmensaje>().texto = Escenas.Objeto("TextoMensaje", 0, 0, 0, abre.Mensaje.transform).AddComponent<UnityEngine.UI.Text>();
		abre.Mensaje.SetActive(false);
		GameObject barril = Escenas.Caja(Escenas.Objeto("Barril"), 0.5f, 1, 0.5f);
		// The barrel carries the Barriles tag and gets clips for its hit and its explosion.
		barril.tag = "Barriles";
		barril.AddComponent<AudioSource>();
		var bum = barril.AddComponent<explota>();
		bum.explo = Engine.Prefab("Explosion");
		bum.SExplo = new AudioClip();
		bum.golpe = new AudioClip();
		// The motorbike kitten starts hidden; the interface already holds it through GatoEnMoto.
		jog.GatoEnMoto.SetActive(false);
	}

	/// <summary>The aquarium ("acuario"): the front glass, a fish and the sponge, seen from z -5.</summary>
	public static void Acuario()
	{
		Escenas.Camara("Main Camera", 0, 0, -5);
		Escenas.Objeto("interface").AddComponent<InterfacePrin>();
		GameObject tapa = Escenas.Caja(Escenas.Objeto("TapaFrontal", 0, 0, 0), 6, 6, 0.1f);
		// Half-transparent white, so the fish 2 units behind it stays visible.
		tapa.AddComponent<Renderer>().material.color = new Color(1, 1, 1, 0.5f);
		GameObject pez = Escenas.Objeto("Pez", 0, 0, 2);
		Animacion(pez, "nada");
		pez.AddComponent<ai_pez>();
		// The sponge button that cleans the glass is placed at x 400, y 100.
		Escenas.Objeto("Esponja", 400, 100, 0).AddComponent<botonesponjalimp>();
	}
}

// The host's part of the menu ("menuini") and home ("encasa1") scenes: the objects their scripts
// look up, with blank placeholders for textures, meshes and clips. Tests reuse these builders.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder adds objects in a fixed order, and that order matters: Engine starts scripts in the
/// order their objects were created, and GameObject.Find returns objects by name.
/// </summary>
public static class Escenas
{
	/// <summary>
	/// Must run before the first Engine.Load. Load calls the builder stored under the level's name,
	/// and for an unknown name it leaves the scene empty. A level that a script requests during a
	/// frame is rebuilt through the same table.
	/// </summary>
	public static void Registra()
	{
		Engine.Scenes["menuini"] = MenuIni;
		Engine.Scenes["encasa1"] = EnCasa;
	}

	/// <summary>
	/// The parent is set before the position, so x, y and z end up as world coordinates rather than
	/// offsets from the parent.
	/// </summary>
	public static GameObject Objeto(string nombre, float x = 0, float y = 0, float z = 0, Transform padre = null)
	{
		var o = new GameObject(nombre);
		if (padre != null) o.transform.parent = padre;
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	/// <summary>The main camera (tagged MainCamera) at the point, turned by the Euler angles.</summary>
	public static Camera Camara(string nombre, float x, float y, float z, float girox = 0, float giroy = 0)
	{
		GameObject o = Objeto(nombre, x, y, z);
		// The tag is how Camera.main finds this camera. Engine's mouse-down raycast goes through
		// Camera.main, and so do the scripts' own rays.
		o.tag = "MainCamera";
		o.transform.rotation = Quaternion.Euler(girox, giroy, 0);
		return o.AddComponent<Camera>();
	}

	/// <summary>A box collider of the given size at the object's centre.</summary>
	public static GameObject Caja(GameObject o, float ancho, float alto, float fondo)
	{
		// Returns the same object, so a call can wrap Objeto(...) directly. The size is the full
		// extent: 4 wide means 2 on each side of the centre.
		o.AddComponent<Collider>().size = new Vector3(ancho, alto, fondo);
		return o;
	}

	/// <summary>
	/// While a scene is being built, Engine skips its activation refresh. When the build ends, an
	/// object already switched off gets no Awake or OnEnable for its scripts until something calls
	/// SetActive(true).
	/// </summary>
	static GameObject Inactivo(string nombre, Transform padre = null)
	{
		GameObject o = Objeto(nombre, 0, 0, 0, padre);
		o.SetActive(false);
		return o;
	}

	static Texture2D Blanca() { return new Texture2D(1, 1); }
	/// <summary>
	/// Each slot gets its own texture instance, so two slots never share one object.
	/// </summary>
	static Texture2D[] Blancas(int n) { var t = new Texture2D[n]; for (int i = 0; i < n; i++) t[i] = Blanca(); return t; }
	static AudioClip Clip(string nombre) { return new AudioClip { name = nombre }; }
	static Text Texto(string nombre, Transform padre = null) { return Objeto(nombre, 0, 0, 0, padre).AddComponent<Text>(); }

	public static void MenuIni()
	{
		// botonplay gets its references assigned here rather than looking them up. Program then
		// finds it by the name "botonplay" and drives it directly.
		Objeto("MenuInicial").AddComponent<MenuInicial>();
		GameObject canvas = Objeto("Canvas");
		// Starts hidden under Canvas. When the menu fails to load encasa1, Program reads the text
		// of its InfoMsg child.
		GameObject panelInfo = Inactivo("PanelInfo", canvas.transform);
		panelInfo.AddComponent<CPanel>();
		Texto("InfoMsg", panelInfo.transform);
		// A GUITexture's position is read in viewport units from 0 to 1, so (0.5, 0.5) is the
		// centre of the screen.
		GameObject fundido = Objeto("FundidoImg", 0.5f, 0.5f);
		fundido.AddComponent<GUITexture>();
		var play = Objeto("botonplay", 0, 0, 0, canvas.transform).AddComponent<botonplay>();
		play.gameObject.AddComponent<AudioSource>();
		play.Beep = Clip("beep");
		play.Nombre = Objeto("Nombre", 0, 0, 0, canvas.transform).AddComponent<InputField>();
		play.PanelInfo = panelInfo;
		play.FundidoImg = fundido;
		play.Fundido = Objeto("Fundido");
		play.Canvass = canvas;
		play.PanelNombre = Objeto("PanelNombre", 0, 0, 0, canvas.transform);
		play.Biseles = new GameObject[3];
		// One bevel per kitten, indexed 0 to 2 to match the KITTEN argument. All of them start
		// inactive, so the one Program activates is the only one on.
		for (int n = 0; n < 3; n++) play.Biseles[n] = Inactivo("Bisel" + n, canvas.transform);
	}

	public static void EnCasa()
	{
		// Cleared first so that loading this scene again does not stack duplicate entries. Order
		// matters, because the first true parameter wins: if both Trota and Anda are true, the
		// state is BaseLayer.A_run.
		Engine.AnimatorStates.Clear();
		Engine.AnimatorStates.Add(new System.Collections.Generic.KeyValuePair<string, string>("Trota", "BaseLayer.A_run"));
		Engine.AnimatorStates.Add(new System.Collections.Generic.KeyValuePair<string, string>("Anda", "BaseLayer.A_walk"));

		// The interface starts before the kitten: its Start clears the alert of an earlier scene.
		GameObject canvas = Objeto("Interface");

		// The living room: the floor, its walls and furniture, the kitchen and the toys of each room.
		Camera camara = Camara("Main Camera", 2.9f, 0.19f, -3f, 3, 325);
		camara.fieldOfView = 50;
		camara.gameObject.AddComponent<LineRenderer>().enabled = false;
		// Three separate floors, each 0.1 thick and centred at y -0.05, so every top face is at y
		// 0. The x ranges are -0.55 to 3.45, -9.5 to -3.5 and 8.5 to 12.5, with gaps between them.
		Caja(Objeto("Suelo", 1.45f, -0.05f, -0.7f), 4, 0.1f, 4.2f);
		Caja(Objeto("Suelo", -6.5f, -0.05f, -0.7f), 6, 0.1f, 4.2f);
		Caja(Objeto("Suelo", 10.5f, -0.05f, -0.7f), 4, 0.1f, 4.2f);
		GameObject limites = Objeto("Limites");
		// Each wall is 0.1 thick. Limite1 spans x -0.65 to -0.55 and Limite2 spans 3.45 to 3.55,
		// so their inner faces line up with the first floor's edges.
		Caja(Objeto("Limite1", -0.6f, 0.3f, -0.7f, limites.transform), 0.1f, 0.6f, 4.2f);
		Caja(Objeto("Limite2", 3.5f, 0.3f, -0.7f, limites.transform), 0.1f, 0.6f, 4.2f);
		Caja(Objeto("Limite7", -1.5f, 0.3f, -0.2f, limites.transform), 0.1f, 0.6f, 1);
		// An empty object with no Camera component, only turned to face the given point.
		Objeto("Camara2", -1.4f, 0.62f, -1f).transform.LookAt(new Vector3(-2.01f, 0.565f, -0.22f));
		Caja(Objeto("Comida", -1.75f, 0.56f, -0.55f), 0.2f, 0.1f, 0.2f);
		Objeto("nivelcomida", -1.75f, 0.6f, -0.55f);
		GameObject casita = Caja(Objeto("Dollhouse", 0.2f, 0.2f, 1.0f), 0.4f, 0.4f, 0.4f);
		// A child of the house, so it moves with it. Its world point (0.2, 0.001, 0.6) sits just
		// in front of the house box, which spans z 0.8 to 1.2.
		Objeto("Spawn", 0.2f, 0.001f, 0.6f, casita.transform);
		Objeto("luztecho", 1.5f, 2.5f, -0.7f).AddComponent<Light>();
		Objeto("lampara-pie", 3.2f, 0, 1.2f).AddComponent<AudioSource>();
		// Shares the standing lamp's position. It starts inactive and is handed to the interface
		// as KitNavidad next to its toggle.
		GameObject kit = Objeto("kitnavidad", 3.2f, 0, 1.2f);
		kit.AddComponent<AudioSource>();
		kit.SetActive(false);

		GameObject pelota = Caja(Objeto("Pelota", 1.2f, 0.05f, 0.2f), 0.1f, 0.1f, 0.1f);
		pelota.AddComponent<Rigidbody>();
		var bote = pelota.AddComponent<pelotaencasa>();
		pelota.AddComponent<AudioSource>();
		bote.SonidoBote = Clip("bote");
		// Engine.Prefab keeps this object out of the scene; only its Instantiate copies appear in
		// it.
		bote.Explo = Engine.Prefab("Explo");
		GameObject drone = Caja(Objeto("Drone", -7f, 0.6f, -0.5f), 0.3f, 0.1f, 0.3f);
		drone.AddComponent<Rigidbody>();
		// vueladron records its position in Start, so ReiniciaPos later returns the drone to (-7,
		// 0.6, -0.5).
		drone.AddComponent<vueladron>();
		Caja(Objeto("mushroom_1", -6f, 0.1f, 0.5f), 0.2f, 0.2f, 0.2f);
		Caja(Objeto("Clock", 11f, 0.2f, 0.5f), 0.2f, 0.4f, 0.2f);
		Caja(Objeto("Robot", 9.8f, 0.1f, 0.4f), 0.2f, 0.2f, 0.2f);
		Objeto("Tree 4", -4f, 0, 0.8f);
		Objeto("SpinningTop", 9.5f, 0, 0.8f);
		Caja(Objeto("Rascador", 3f, 0.3f, 0.9f), 0.3f, 0.6f, 0.3f);

		GameObject tv = Caja(Objeto("TV", 1.96f, 0.1f, -0.52f), 0.6f, 0.4f, 0.1f);
		tv.AddComponent<AudioSource>();
		var tele = tv.AddComponent<tvsalon>();
		tele.Clip = Clip("tele");
		tele.Fondo = Objeto("Fondo", 1.96f, 0.1f, -0.55f, tv.transform);
		tele.Fondo.AddComponent<Renderer>();
		tele.BtnCamara = Objeto("BtnCamara");

		// The services the scripts message.
		Objeto("publicidadadmob").AddComponent<GoogleMobileAdsDemoScript>();
		// These objects carry only their scripts. MicControl, for example, starts recording in
		// Start and refreshes its static loudness every frame.
		Objeto("TIENDAGOOGLE").AddComponent<Purchaser>();
		Objeto("botonvideos").AddComponent<PlayV4VCAdButton>();
		Objeto("Microfono").AddComponent<MicControl>();

		// The kitten and the other kittens.
		GameObject gatito = Caja(Objeto("Gatito", 1.5f, 0.001f, -1f), 0.15f, 0.2f, 0.35f);
		gatito.AddComponent<Animator>();
		gatito.AddComponent<Rigidbody>();
		gatito.AddComponent<AudioSource>();
		// The mesh child sits at the kitten's own point, so it has no offset from the body.
		var malla = Objeto("malla", 1.5f, 0.001f, -1f, gatito.transform).AddComponent<SkinnedMeshRenderer>();
		var gato = gatito.AddComponent<GatoEnCasa>();
		gato.Gato = gatito.transform;
		gato.rend = malla;
		// Eight blank skins fill every slot the kitten's script can index.
		gato.Pieles = Blancas(8);
		gato.MeshGordo = new Mesh(); gato.MeshNormal = new Mesh(); gato.MeshFlaco = new Mesh();
		gato.Rotulo = Objeto("Rotulo", 1.5f, 0.4f, -1f, gatito.transform).AddComponent<TextMesh>();
		gato.Particulas = Objeto("Corazones", 1.5f, 0.3f, -1f, gatito.transform).AddComponent<ParticleSystem>();
		gato.Zetas = Objeto("Zetas", 1.5f, 0.3f, -1f, gatito.transform).AddComponent<ParticleSystem>();
		gato.Moscas = Inactivo("Moscas", gatito.transform);
		Objeto("collar", 1.5f, 0.1f, -0.85f, gatito.transform);
		Objeto("partyhat", 1.5f, 0.25f, -0.9f, gatito.transform);
		gato.Gafas = new[] { Inactivo("gafas1", gatito.transform), Inactivo("gafas2", gatito.transform), Inactivo("gafas3", gatito.transform) };
		gato.Sombreros = new[] { Inactivo("sombrero1", gatito.transform), Inactivo("sombrero2", gatito.transform), Inactivo("sombrero3", gatito.transform) };
		gato.beep = Clip("beep"); gato.RonRon = Clip("ronron"); gato.RingRing = Clip("ringring"); gato.RuidoBoton = Clip("boton");
		gato.GatoToca = Clip("toca"); gato.miau1 = Clip("miau"); gato.Bells = Clip("bells");
		gato.TLibreLimit = 2;
		gato.TexturasSofa = Blancas(4);
		gato.TexturasAlfombra = Blancas(4);
		gato.SofaMat = new Material(); gato.AlfombraMat = new Material(); gato.CuadroMat = new Material();
		gato.AlfombraNegra = Blanca(); gato.cuadroperrito = Blanca(); gato.cuadroperritohal = Blanca();
		gato.BotonVolver = Blanca(); gato.BotonHabita = Blanca();
		gato.KitHalloween = Inactivo("KitHalloween");
		gato.Bixo = Objeto("Bixo", 2.5f, 0.05f, 0.5f);
		gato.BolaLaser = Objeto("BolaLaser");
		// The loop creates objects named Gatito2, Gatito3 and Gatito4. For example, i = 0 gives
		// "Gatito2" at x 2.38, which becomes OtroGatito.
		float[] xs = { 2.38f, 2.15f, 2.25f };
		GameObject[] otros = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			otros[i] = Caja(Objeto("Gatito" + (i + 2), xs[i], 0.001f, 0.3f), 0.15f, 0.2f, 0.35f);
			otros[i].AddComponent<Animator>();
			otros[i].AddComponent<Rigidbody>();
			var otro = otros[i].AddComponent<Gatito2Control>();
			otro.Gato = otros[i].transform;
			// Looked up after AddComponent<Animator> on the same object, so it finds that
			// animator.
			otro.animator = otros[i].GetComponent<Animator>();
			otro.TLibreLimit = 2;
		}
		// The three slots take the objects in creation order: Gatito2, Gatito3 and Gatito4.
		gato.OtroGatito = otros[0]; gato.OtroGatito2 = otros[1]; gato.OtroGatito4 = otros[2];

		// The interface: labels, options, panels and buttons.
		gato.CanvasInterface = canvas;
		GameObject fondo = Objeto("FondoPant", 0, 0, 0, canvas.transform);
		gato.FondoPant = fondo;
		GameObject oscuro = Objeto("PanelOscuro", 0, 0, 0, canvas.transform);
		// Alpha 0 makes the dark panel fully transparent at first, even though its object is
		// active.
		oscuro.AddComponent<Image>().color = new Color(0, 0, 0, 0);
		gato.PanelOscuro = oscuro;
		// The shop, games and info panels all start hidden. Each CPanel shows or hides only its
		// own object.
		GameObject tienda = Inactivo("PanelTienda2", canvas.transform);
		tienda.AddComponent<CPanel>();
		GameObject juegos = Inactivo("PanelJuegos2", canvas.transform);
		juegos.AddComponent<CPanel>();
		GameObject info = Inactivo("PanelInfo", canvas.transform);
		info.AddComponent<CPanel>();
		gato.PanelInfo = info;

		var ui = canvas.AddComponent<interfaceGato>();
		ui.beep = Clip("beep");
		ui.PanelJuegos = juegos;
		ui.FondoPant = fondo;
		ui.Marcador = Texto("Marcador", canvas.transform);
		ui.Nivel = Texto("Nivel", canvas.transform);
		ui.Dias = Texto("Dias", canvas.transform);
		ui.Suciedad = Texto("Suciedad", canvas.transform);
		ui.Energia = Texto("Energia", canvas.transform);
		ui.Comida = Texto("ComidaTexto", canvas.transform);
		ui.Dinero = Texto("Dinero", canvas.transform);
		ui.Infoboton = info;
		ui.Infotext = Texto("Infotext", info.transform);
		ui.KitNavidadBtn = Objeto("KitNavidadBtn", 0, 0, 0, canvas.transform).AddComponent<Toggle>();
		ui.KitNavidad = kit;
		// The lookup by name works only because "lampara-pie" was created earlier in this builder.
		// Renaming that object would leave Lampara null.
		ui.Lampara = GameObject.Find("lampara-pie");
		ui.Music = Objeto("Music", 0, 0, 0, canvas.transform).AddComponent<Toggle>();
		ui.Microf = Objeto("Microf", 0, 0, 0, canvas.transform).AddComponent<Toggle>();

		var menu = Objeto("PanelesMenu", 0, 0, 0, canvas.transform).AddComponent<paneloscuroui>();
		menu.gameObject.AddComponent<AudioSource>();
		menu.Beep = Clip("beep");
		menu.PanelOscuro = oscuro;
		menu.PanelTienda = tienda;
		menu.PanelJuegos = juegos;

		Objeto("BotonDuerme", 0, 0, 0, canvas.transform).AddComponent<botonzzz>();
		Objeto("BotonCocina", 0, 0, 0, canvas.transform).AddComponent<botoncocina>();
		var jardin = Objeto("BotonJardin", 0, 0, 0, canvas.transform).AddComponent<botonjardin>();
		// The lock and unlock sprites are swapped onto the Image on the same object when the
		// button is pressed.
		jardin.ImagenLock = new Sprite(); jardin.ImagenUnLock = new Sprite();
		jardin.Imagen = jardin.gameObject.AddComponent<Image>();
		var habita = Objeto("BotonHabita", 0, 0, 0, canvas.transform).AddComponent<botonhabitajuego>();
		habita.ImagenLock = new Sprite(); habita.ImagenUnLock = new Sprite(); habita.ImagenRetorno = new Sprite();
		habita.Imagen = habita.gameObject.AddComponent<Image>();
		var zoom = Objeto("BotonZoom", 0, 0, 0, canvas.transform).AddComponent<botonzoom>();
		zoom.ImagenLock = new Sprite(); zoom.ImagenUnLock = new Sprite();
		zoom.Imagen = zoom.gameObject.AddComponent<Image>();
		Objeto("Mano", 60, 60, 0, canvas.transform).AddComponent<manotocagato>();
		// A GUITexture placed in viewport units at (0, 0.5). Engine's mouse-down check sends
		// OnMouseDown to the first GUITexture whose HitTest contains the pointer, before it tries
		// any raycast.
		GameObject candado = Objeto("BotonDesbloq", 0, 0.5f);
		candado.AddComponent<GUITexture>();
		var desbloq = candado.AddComponent<botondesbloq>();
		desbloq.ImagenLock = Blanca(); desbloq.ImagenUnLock = Blanca();
		GameObject banyera = Objeto("BotonBanyos", 0.5f, 0.1f);
		// A 64 by 64 pixel area gives the bath button a region that HitTest can hit.
		banyera.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 64, 64);
		banyera.AddComponent<BotonBanyos>().beep = Clip("beep");
	}
}

/*
 * Drives the pet's home screen. Start picks a language from the system locale, then restores the
 * music, microphone, decoration and pending-game settings from PlayerPrefs into the toggles.
 * Update refreshes the stat labels every frame from static counters that other scripts write,
 * shows a localized alert when mensaje is set, and times the ad requests. Button handlers either
 * send messages to named scene objects for purchases and reward videos, or run OpenLevel.
 * OpenLevel hides the UI, asks other objects to stop the camera and save, waits 0.8 seconds and
 * loads the target scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

[System.Serializable]
[RequireComponent (typeof (AudioSource))]
public class interfaceGato : MonoBehaviour
{
	public AudioClip beep;
	public GameObject PanelJuegos;
	public GameObject FondoPant;
    private Vector2 pos = new Vector2 (20,4);
    public Vector2 size = new Vector2 (20,60);
    private float speed = 0.8f;
    private float barDisplay=0.1f;
    /// <summary>
    /// Whole-number scale worked out in Start from the screen DPI; it stays 1 below 144 DPI or when
    /// the DPI is unknown.
    /// </summary>
    private float scrfactor = 1.0f;
    private float res=0f;


    /// <summary>
    /// Other scripts write these static counters; this class only reads them to fill the labels,
    /// and they keep their values across scene loads.
    /// </summary>
    public static int nivel=0;
    public static int juego=0;
    public static int dias=0;
    public static int hambre=0;
    public static int comida=0;
    public static int sucio=0;
    public static int gordo=0;
    public static int durmiendo=0;
    /// <summary>
    /// Index into the current language's row of mensajes: -1 means no alert is pending, 0 to 2
    /// select dirty, fat or weak, and 3 selects an empty text.
    /// </summary>
    public static int mensaje=0;
    public static bool Desactivado=true;
    /// <summary>
    /// When this is 1, ads are requested on scene changes, on returns from games and after the
    /// banner delay. With any other value, the video buttons load their scenes directly.
    /// </summary>
    public static int MuestraPubli=0;
    /// <summary>
    /// Holds Time.time, truncated to whole seconds, captured during the third second after the
    /// scene loads; 0 means the timer is not armed or has already fired.
    /// </summary>
    private int Publicidad=0;
    static public bool Musica=true;
    static public bool Microfono=true;
    /// <summary>
    /// Vertical offset for the sliding menu; Start sets it and Update raises it toward 0.
    /// </summary>
    private int posy=-420;
    static public bool MenuPulsado = false;
    private bool MenuJuegos = false;
    static public float FactorPantalla=1.0f;
    private DeviceOrientation hori;
    /// <summary>
    /// A nonzero value, restored from PlayerPrefs, marks a return from a game; Update clears it and
    /// may request a full-screen ad.
    /// </summary>
    public static int nJuego=0;
    public static bool Comprado=false;
	public static bool TiendaIniciada=false;

	public Text Marcador;
	public Text Nivel;
	public Text Dias;
	public Text Suciedad;
	public Text Energia;
	public Text Comida;
	public Text Dinero;
	public GameObject Infoboton;
	public Text Infotext;
	/// <summary>
	/// Row index into both frases and mensajes, so each table must keep one row per language in
	/// this order.
	/// </summary>
	private int idioma =1; // 0 es,1 en,2 fr,3 ger,4 russ,5 polish,6 port,7 italiano

    
    //MENU
    private string[][] frases = new string[][] {
        new string[] {"Baño", "Tienda", "Realidad", "Juegos", "Música", "Cerrar", "Menú", "Plataformas", "Sin publicidad", "Comprar Px", "Más juegos"},
        new string[] {"Bath", "Store", "Reality+", "Games", "Music", "Close", "Menu", "Platforms", "No ads", "Buy Px", "More games"},
        new string[] {"Bain", "Magasin", "Réalité", "Jeux", "Musique", "Sortez", "Menu", "Plateformes", "pas de publicité", "Acheter Px", "Plus de jeux"},
        new string[] {"Baden", "Speicher", "Realität", "Spiele", "Musik", "schließen", "Menü", "Plattformen", "keine Werbung", "kaufen Px", "mehr Spiele"},
        new string[] {"Ванная", "Магазин", "реальность", "Игры", "Музыка", "близко", "меню", "Платформы", "нет рекламы", "купить Px", "Другие игры"},
        new string[] {"łazienka", "Sklep", "rzeczywistość", "gry", "Muzyka", "Zamknij", "Menu", "Platformy", "brak reklam", "zakup Px", "Więcej gier"},
        new string[] {"Banho", "Loja", "Reality", "Jogos", "Música", "Fechar", "Menu", "Plataformas", "Sem publicidade", "Comprar Px", "Mais jogos"},
        new string[] {"Bagno", "Shop", "Realtà", "Giochi", "Musica", "Chiudi", "Menu", "Piattaforme", "Senza pubblicità", "comprare Px", "Altri giochi"}
    };
	/// <summary>
	/// Each row follows the order of mensaje's values so that Update can read
	/// mensajes[idioma][mensaje] directly.
	/// </summary>
	private string[][] mensajes = new string[][] {
		new string[] {"Tu gatito está sucio\nNecesita un buen baño","Tu gatito está gordo\nJuega mas con él","Tu gatito está débil\nDale de comer", string.Empty},
		new string[] {"Your kitten is dirty\nNeeds a good bath","Your kitty is fat\nPlay more with him","Your kitty is weak\nFeed him",string.Empty},
		new string[] {"Votre chaton est sale\nIl a besoin d'un bon bain","Votre chat est gros\nJouez avec lui plus","Votre chaton est faible\nNourrissez-le",string.Empty},
		new string[] {"Ihr Kätzchen ist verschmutzt\ner braucht ein gutes Bad","Ihre Katze ist Fett\nSpielen Sie mit ihm mehr","Ihr Kätzchen ist schwach\nFüttere ihn",string.Empty},
		new string[] {"Ваш котенок загрязнен\nему нужен хороший ванну","Ваш котенок жира\nИграть с ним больше","Ваш котенок слаб\nКормите его",string.Empty},
		new string[] {"Twój kot jest brudny\npotrzebują dobrego kąpieli","Twój kot jest gruby\nPlay z nim więcej","Kociak jest słaby\ngo karmić",string.Empty},
		new string[] {"Seu gatinho está sujo\nPrecisa de um bom banho","O seu gatinho é gordura\nJuega mais com ele","O seu gatinho é fraco\nAlimentá-lo",string.Empty},
		new string[] {"Il vostro gattino è sporca\nbisogno di un buon bagno","Il vostro gattino è grasso\ngiocare con lui più","Il vostro gattino è debole\nDale mangiare",string.Empty}
	};

	public Toggle KitNavidadBtn;
	public GameObject KitNavidad;
	public GameObject Lampara;
	public Toggle Music;
	public Toggle Microf;
	/// <summary>
	/// Applies the decoration toggle: on shows the kit, hides Lampara and mutes the lamp audio; off
	/// hides the kit, shows Lampara and mutes its audio only when the music is off. The choice is
	/// saved under KitNavidad, where Start reads it back.
	/// </summary>
	public virtual void Navidad() {
		if(KitNavidadBtn.isOn){
			KitNavidad.SetActive(true);
			if(GameObject.Find("lampara-pie"))
				((AudioSource)GameObject.Find("lampara-pie").GetComponent(typeof(AudioSource))).mute = true;
			PlayerPrefs.SetInt("KitNavidad", 1);
			Lampara.SetActive(false);
		}else{
			KitNavidad.SetActive(false);
			Lampara.SetActive(true);
			((AudioSource)GameObject.Find("lampara-pie").GetComponent(typeof(AudioSource))).mute = !Musica;
			PlayerPrefs.SetInt("KitNavidad", 0);
		}
	}
	/// <summary>
	/// Runs before Start on every load of this scene. It hides the overlay that OpenLevel shows and
	/// clears the static purchase and store flags, which would otherwise keep their values from a
	/// previous scene.
	/// </summary>
	public virtual void Awake() {
		FondoPant.SetActive(false);
		Lampara.SetActive(true);
		hori = Input.deviceOrientation;
		Comprado = false;
		TiendaIniciada = false;//false indica que se carga la tienda sólo cuando se pulsa el botón
	}
	public virtual void Start() {
		// Clears any alert left from an earlier scene so that Update does not reopen it.
		mensaje = -1;
		// Catalan and Basque fall back to Spanish (0); any language without a row uses English
		// (1).
		var sl=Application.systemLanguage;
		if (sl == SystemLanguage.English) idioma = 1;
		else if (sl == SystemLanguage.Spanish) idioma = 0;
		else if (sl == SystemLanguage.Catalan) idioma = 0;
		else if (sl == SystemLanguage.Basque) idioma = 0;
		else if (sl == SystemLanguage.French) idioma = 2;
		else if (sl == SystemLanguage.German) idioma = 3;
		else if (sl == SystemLanguage.Russian) idioma = 4;
		else if (sl == SystemLanguage.Polish) idioma = 5;
		else if (sl == SystemLanguage.Portuguese) idioma = 6;
		else if (sl == SystemLanguage.Italian) idioma = 7;
		else idioma=1;
		
		
		pos.x = Screen.width / 2 - size.x/2;
		res = Screen.dpi;
		Debug.Log("Res: "+res);
		// Example: 326 DPI gives 2*326/288 = 2.26, floored to 2; 160 DPI gives 1.11, floored to 1;
		// 0 or anything below 144 gives 1.
		if (res!=0) scrfactor= 2 * res / 288;
        if (res<144) scrfactor = 1;
		scrfactor=Mathf.Floor(scrfactor);
		int musica=1;
		// Music defaults to on and the microphone to off when no saved key exists.
		if(PlayerPrefs.HasKey("musica")) musica=PlayerPrefs.GetInt("musica");
		if(musica==0) Musica=false;
		else Musica=true;
		Music.isOn=Musica;
		int micro=0;
		if(PlayerPrefs.HasKey("microfono")) micro=PlayerPrefs.GetInt("microfono");
		if(micro==0) Microfono=false;
		else Microfono=true;
		Microf.isOn=Microfono;
		posy =(int)(-520 * scrfactor);
		nJuego = 0;
		if (PlayerPrefs.HasKey("nJuego")) nJuego = PlayerPrefs.GetInt("nJuego");
		// Seeds the key with 0 on first launch.
		if (!PlayerPrefs.HasKey("KitNavidad"))
			PlayerPrefs.SetInt("KitNavidad", 0);
		if (PlayerPrefs.GetInt("KitNavidad")==1)
			KitNavidadBtn.isOn = true;
		else KitNavidadBtn.isOn = false;
		// Applies the restored toggle state to the scene objects and writes it back to
		// PlayerPrefs.
		Navidad();
	}
	/// <summary>
	/// Copies the toggle into the shared Microfono flag and stores 1 or 0 under microfono, the key
	/// Start reads.
	/// </summary>
	public virtual void MicroOn() {
		Microfono=Microf.isOn;
		if(Microfono)
			PlayerPrefs.SetInt("microfono",1);
		else PlayerPrefs.SetInt("microfono",0);
	}
	/// <summary>
	/// Mutes or unmutes the decoration kit's audio when that object is active, and otherwise the
	/// lamp's audio, because GameObject.Find returns only active objects. The choice is then saved
	/// under musica.
	/// </summary>
	public virtual void MusicaOn() {
		bool isMusicOn = Music.isOn;
		if(GameObject.Find("kitnavidad")) GameObject.Find("kitnavidad").GetComponent<AudioSource>().mute = !isMusicOn;
		else GameObject.Find("lampara-pie").GetComponent<AudioSource>().mute = !isMusicOn;
		Musica=isMusicOn;
		if(Musica)
			PlayerPrefs.SetInt("musica",1);
		else PlayerPrefs.SetInt("musica",0);
	}
	/// <summary>
	/// Unlike most scene buttons, this one does not hide ads first; OpenLevel may still request a
	/// full-screen ad.
	/// </summary>
	public virtual void BtnBanio() { //se pasa a baño
		nJuego=0;
		PlayerPrefs.SetInt("nJuego",0);
		StartCoroutine(OpenLevel("bathroom"));
	}
	/// <summary>
	/// Hides every ad, then clears the pending-game marker in memory and in PlayerPrefs, so the
	/// next home-screen load is not treated as a return from a game.
	/// </summary>
	public virtual void BtnStore() {
		nJuego=0;
		GameObject.Find("publicidadadmob").GetComponent("GoogleMobileAdsDemoScript").SendMessage("OcultaTodos");
		PlayerPrefs.SetInt("nJuego",0);
		StartCoroutine(OpenLevel("tienda"));
		
	}
	public virtual void BtnPlataforma() {
		nJuego=0;
		GameObject.Find("publicidadadmob").GetComponent("GoogleMobileAdsDemoScript").SendMessage("OcultaTodos");
		PlayerPrefs.SetInt("nJuego",0);
		StartCoroutine(OpenLevel("plataforma"));
	}
	public virtual void BtnBalls() {
		nJuego=0;
		GameObject.Find("publicidadadmob").GetComponent("GoogleMobileAdsDemoScript").SendMessage("OcultaTodos");
		PlayerPrefs.SetInt("nJuego",0);
		StartCoroutine(OpenLevel("minigolf"));

	}
	public virtual void BtnRealidad() {
		nJuego=0;
		GameObject.Find("publicidadadmob").GetComponent("GoogleMobileAdsDemoScript").SendMessage("OcultaTodos");
		PlayerPrefs.SetInt("nJuego",0);
		StartCoroutine(OpenLevel("realidad"));
	}
	public virtual void BtnParejas() {
		nJuego=0;
		GameObject.Find("publicidadadmob").GetComponent("GoogleMobileAdsDemoScript").SendMessage("OcultaTodos");
		PlayerPrefs.SetInt("nJuego",0);
		StartCoroutine(OpenLevel("juegoparejas"));
	}
	/// <summary>
	/// With ads on, the reward-video object is asked to play a video, and the scene change is left
	/// to that object. Otherwise the scene loads directly through OpenLevel.
	/// </summary>
	public virtual void BtnAcuario() {
		if (MuestraPubli==1) {
			Desactivado=true;
			nJuego=0;
			GetComponent<AudioSource>().PlayOneShot(beep);
			GameObject.Find("botonvideos").GetComponent("PlayV4VCAdButton").SendMessage("MuestraVideoACalle");
		}else{
			GetComponent<AudioSource>().PlayOneShot(beep);
			FondoPant.SetActive(true);
			PanelJuegos.SetActive(false);
			StartCoroutine(OpenLevel("enlacalle"));
		}
	}
    public virtual void BtnFireworks() {
        if (MuestraPubli==1) {
            Desactivado=true;
            nJuego=0;
            GetComponent<AudioSource>().PlayOneShot(beep);
            GameObject.Find("botonvideos").GetComponent("PlayV4VCAdButton").SendMessage("MuestraVideoFW");
        }else{
            GetComponent<AudioSource>().PlayOneShot(beep);
			FondoPant.SetActive(true);
			PanelJuegos.SetActive(false);
            StartCoroutine(OpenLevel("fireworks"));
        }
    }
	public virtual void BtnMoregames() {
		nJuego=0;
		PlayerPrefs.SetInt("nJuego",0);
		StartCoroutine(OpenLevel("acuario"));
	}
	public virtual void BtnScoreboard() {
		GetComponent<AudioSource>().PlayOneShot(beep);
		Application.OpenURL("market://details?id=com.drabevel.kittywarrior");
	}
    /// <summary>
    /// Only forwards the request, by message name, to the purchase object. Comprado is set at once,
    /// before any purchase result is known, and Awake resets it on the next load.
    /// </summary>
    public virtual void BtnTienda50000() {
        GetComponent<AudioSource>().PlayOneShot(beep);
        GameObject.Find("TIENDAGOOGLE").GetComponent("Purchaser").SendMessage("CompraPx");
        Comprado=true;
    }
    public virtual void BtnTiendaNoAds() {
		GetComponent<AudioSource>().PlayOneShot(beep);
        GameObject.Find("TIENDAGOOGLE").GetComponent("Purchaser").SendMessage("CompraPremium");
        Comprado=true;
    }
    public virtual void BtnTienda100000() {
		GetComponent<AudioSource>().PlayOneShot(beep);
        GameObject.Find("TIENDAGOOGLE").GetComponent("Purchaser").SendMessage("CompraPx100000");
        Comprado=true;
    }
    public virtual void BtnTiendaUnlockall() {
		GetComponent<AudioSource>().PlayOneShot(beep);
        GameObject.Find("TIENDAGOOGLE").GetComponent("Purchaser").SendMessage("CompraDesbloq");
        Comprado=true;
    }
	/// <summary>
	/// Sets mensaje to -1 so that Update will not reopen the panel, then asks the panel to hide.
	/// </summary>
	public virtual void CierraMensaje() {
		mensaje=-1;
		Infoboton.GetComponent("CPanel").SendMessage("Muestra", false);
	}
	
	public virtual void Update() {
		// The panel opens only while it is inactive, so the text is set once per alert rather than
		// every frame.
		if(mensaje>-1 && (!Infoboton.activeSelf)){
			Infoboton.SetActive(true);
			Infoboton.GetComponent("CPanel").SendMessage("Muestra", true);
			Infotext.text=mensajes[idioma][mensaje];
		}
		// Energy is shown as 1000 minus hambre; for example, hambre 250 shows 750.
		int iEnergia = 1000 - hambre;
		Energia.text = iEnergia.ToString();
		Nivel.text = nivel.ToString();
		Suciedad.text = sucio.ToString();
		Dias.text = dias.ToString();
		Comida.text = comida.ToString();
		Marcador.text = juego.ToString();
		Dinero.text = juego.ToString();
        // The half-second delay lets the scene settle before the return ad. The marker is cleared
        // in both places so this runs once per return.
        if (nJuego>0 && Time.timeSinceLevelLoad > 0.5f) { //Regreso del juego
			Debug.Log("Regreso del juego");
            if (MuestraPubli==1) GameObject.Find("publicidadadmob").GetComponent("GoogleMobileAdsDemoScript").SendMessage("MuestraCompleto");
            PlayerPrefs.SetInt("nJuego",0);
            nJuego=0;
        }
        // The Publicidad == 0 guard means the timer is armed only once. Example: a scene loaded at
        // Time.time 40.0 arms the timer at 42, and the banner is requested once Time.time passes
        // 47.
        if (Mathf.Floor(Time.timeSinceLevelLoad) == 2 && Publicidad == 0) Publicidad = (int) Time.time;
        if (Publicidad > 0 && MuestraPubli == 1 && Time.time - Publicidad > 5) {
			Publicidad=0;
			GameObject.Find("publicidadadmob").GetComponent("GoogleMobileAdsDemoScript").SendMessage("MuestraBanner");
		}
        // Raises the menu by 20*scrfactor per frame until posy is no longer negative; starting at
        // -520 with scrfactor 1, that takes 26 frames.
        if (MenuPulsado==true && MenuJuegos==false && posy<0)
            posy=(int) (posy + 20*scrfactor);
	}

	/// <summary>
	/// Steps run in a fixed order: the UI is disabled and the beep played at once, then the camera
	/// is stopped and the prefs and pet data saved before loading. The 0.8-second wait lets the
	/// beep and any ad request run before the scene is replaced. The reality scene never gets the
	/// full-screen ad.
	/// </summary>
	public virtual IEnumerator OpenLevel(string level) {
		Desactivado=true;
		nJuego=0;
		GetComponent<AudioSource>().PlayOneShot(beep);
		FondoPant.SetActive(true);
		PanelJuegos.SetActive(false);
		GameObject.Find("TV").GetComponent("tvsalon").SendMessage("ApagaCamara");
		PlayerPrefs.Save();
        GameObject.Find("Gatito").GetComponent("GatoEnCasa").SendMessage("GrabaDatos");
        if (MuestraPubli==1 && level != "realidad") GameObject.Find("publicidadadmob").GetComponent("GoogleMobileAdsDemoScript").SendMessage("MuestraCompleto");
		yield return new WaitForSeconds(0.8f);
		Application.LoadLevel(level);
	}
	public virtual void Main() {
	}

}

/*
 * Handles the play button by first checking that a kitty is selected and unlocked. It then stores
 * the kitty's type, skin, name and unlocked-skin mask in PlayerPrefs. Finally it fades the screen
 * and loads encasa1 once the fade is dark enough.
 */
using UnityEngine;
using UnityEngine.UI;

public class botonplay : MonoBehaviour {
	
	public InputField Nombre;
	public GameObject PanelInfo;
	public Color finalColour = new Color(0,0,0,0.8f);
	private Text TextoMsg;
	public GameObject FundidoImg;
	public GameObject Fundido;
	public GameObject[] Biseles;
	private bool Saliendo;
	private int TipoGato = -1;
	private int Skin;
	private int PielAnt;
	public GameObject Canvass;
	public GameObject PanelNombre;
	public AudioClip Beep;
	
	public void Juega () {
		
		PlayerPrefs.SetInt("nJuego",0);
		GetComponent<AudioSource>().PlayOneShot(Beep);
		if(Nombre.text==string.Empty)Nombre.text="KittyZ";
		Debug.Log(Nombre.text);
		
		if(Nombre.text == "00000000T"){
			PlayerPrefs.SetInt("Desbloq",555);
		}
		
		//ver cual está seleccionado
		for(int n=0; n<Biseles.Length; n++){
			// If several bevels are active, the last active one wins.
			if(Biseles[n].activeSelf)TipoGato = n;
		}
		//si no hay ninguno seleccionado avisar
		if(TipoGato == -1){
			PanelInfo.GetComponent<CPanel>().Muestra(true);
				TextoMsg = GameObject.Find("InfoMsg").GetComponent<Text>();
				TextoMsg.text = "Select kitty";
			return;
		}
		//si hay uno sin comprado tb
		bool Bloq = false;
		// SkinDisponibles is a bitmask that uses 1, 2 and 4 for kitties 0, 1 and 2, and a zero
		// mask locks nothing. For example, mask 5 with kitty 1 gives 5&2 = 0, so that kitty is
		// blocked.
		if(Skin > 0){
			if(TipoGato == 0 && ((Skin&1)==0)) Bloq = true;
			if(TipoGato == 1 && ((Skin&2)==0)) Bloq = true;
			if(TipoGato == 2 && ((Skin&4)==0)) Bloq = true;
		}
		if(Bloq){
			PanelInfo.GetComponent<CPanel>().Muestra(true);
				TextoMsg = GameObject.Find("InfoMsg").GetComponent<Text>();
				TextoMsg.text = MenuInicial.Mensaje;
			return;
		}
			
			
		Debug.Log(TipoGato);
		PlayerPrefs.SetInt("TipoGato",TipoGato);
		// A Sucio value of 1 shifts the skin into the 3 to 5 range.
		if(PlayerPrefs.GetInt("Sucio") == 1){
			PlayerPrefs.SetInt("piel",TipoGato+3);
		}else{
			PlayerPrefs.SetInt("piel",TipoGato);
		}
		
		PlayerPrefs.SetString("nombre",Nombre.text);
		if(!PlayerPrefs.HasKey("SkinDisponibles")){
			//habilitar el skin elegido
			int NewSkin = 0;
			int tipo = TipoGato;
			if(tipo<0)tipo=0;
			if(tipo>5)tipo=5;
			
			if(tipo==0 || tipo==3) NewSkin = 1;
			if(tipo==1 || tipo == 4) NewSkin = 2;
			if(tipo==2 || tipo == 5) NewSkin = 4;
				
			PlayerPrefs.SetInt("SkinDisponibles",NewSkin);
		}

		//esconder el panel de nombre y empezar a llevarlo a la siguiente pagina
		PanelNombre.SetActive(false);
		Fundido.SetActive(true);
		
		Saliendo=true;
		
	}
	
	// Use this for initialization
	void Start () {
		if(PlayerPrefs.HasKey("SkinDisponibles")){
			Skin = PlayerPrefs.GetInt("SkinDisponibles");
		}
		if(PlayerPrefs.HasKey("piel")){
			PielAnt = PlayerPrefs.GetInt("piel");
		}
		
		Saliendo=false;
		Fundido.SetActive(false);
		if(PlayerPrefs.HasKey("nombre")){
			Nombre.text = PlayerPrefs.GetString("nombre");
		}
		Rect r =new Rect(0, 0, Screen.width, Screen.height);
		// Makes the fade image cover the whole screen.
		FundidoImg.GetComponent<GUITexture>().pixelInset = r;
	}
	
	// Update is called once per frame
	void Update () {
		if(Saliendo){
			FundidoImg.GetComponent<GUITexture>().color = Color.Lerp(FundidoImg.GetComponent<GUITexture>().color, finalColour, 3*Time.deltaTime);
			// The colour eases toward alpha 0.8, so crossing 0.75 ends the fade. Prefs are saved
			// before the scene changes.
			if(FundidoImg.GetComponent<GUITexture>().color.a >0.75f){
				PlayerPrefs.Save();
				Application.LoadLevel("encasa1");
			}
		}
	}
}

/*
 * Runs the ride-and-collect level's interface. It counts collected coins and biscuits, and swaps
 * between the cat on foot and the cat riding the horse by toggling the matching objects and
 * cameras. On leaving, it adds the coins to the saved points before loading the home scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class interfacejog : MonoBehaviour {

	public GameObject PanelFinal;
	public GameObject Loading;
	
	public GameObject Caballo;
	public GameObject Gato;
	public GameObject CamGato;
	public GameObject CamCaballo;
	public GameObject GatoEnCaballo;
	public GameObject GatoEnMoto;
	int Music;
	
	public Text MarcadorMonedas;
	int Monedas;
	int Galletas;
	
	public GameObject CartelIni;
	
	void Start () {
		
		Monedas=0;
		Galletas=0;
		if(CartelIni)
			CartelIni.SetActive(true);

		// A missing musica key reads as 1, so the music starts on unless the stored value is 0.
		Music=PlayerPrefs.GetInt("musica",1);
		if(Music==1)
			GameObject.Find("Musica").GetComponent<AudioSource>().mute=false;
		else
			GameObject.Find("Musica").GetComponent<AudioSource>().mute=true;
		
		
		FijaGato(Gato.transform.position);
	}

	public void PulsaOkInicial()
	{
		CartelIni.SetActive(false);
	}

	/// <summary>
	/// Dismounting happens only while the horse camera is active, so calls made while on foot do
	/// nothing.
	/// </summary>
	public void BajaDeAlgo()
	{
		if(CamCaballo.activeSelf)
			BajaCaballo();
	}
	
	public void RecibeMoneda(int cuan)
	{
		Monedas+=cuan;
		MarcadorMonedas.text=Monedas.ToString();
	}
	
	public void RecibeGalleta(int cuan)
	{
		Galletas+=cuan;
		// From the second biscuit on, every pickup turns off isKinematic on the vallamaderacab
		// body, handing it to physics.
		if(Galletas>1)
		{
			GameObject puente=GameObject.Find("vallamaderacab");
			puente.GetComponent<Rigidbody>().isKinematic=false;
		}
	}
	
	
	void FijaCaballo(Vector3 pos)
	{
		GatoEnCaballo.SetActive(true);
		Gato.SetActive(false);
		CamGato.SetActive(false);
		CamCaballo.SetActive(true);
		if(Music==1)
			GameObject.Find("Musica").GetComponent<AudioSource>().mute=false;
		else
			GameObject.Find("Musica").GetComponent<AudioSource>().mute=true;
		
	}
	
	void FijaMoto(Vector3 pos)
	{
		GatoEnMoto.SetActive(true);
		Gato.SetActive(false);
	}
	
	void BajaCaballo()
	{
		Caballo.GetComponent<Animator>().SetFloat("Forward",0f);
		GatoEnCaballo.SetActive(false);
		Gato.SetActive(true);
		// The cat reappears one unit to the side and front of the rider and is given a push.
		Gato.transform.position=GatoEnCaballo.transform.position+new Vector3( 1f, 0f, 1f);
		Gato.GetComponent<Rigidbody>().AddForce(10f, 10f, 100f);
		CamGato.SetActive(true);
		CamCaballo.SetActive(false);
	}
	
	void FijaGato(Vector3 pos)
	{
		Gato.transform.position=pos;
		GatoEnCaballo.SetActive(false);
		Gato.SetActive(true);
		CamGato.SetActive(true);
		CamCaballo.SetActive(false);
		if(Music==1)
			GameObject.Find("Musica").GetComponent<AudioSource>().mute=false;
		else
			GameObject.Find("Musica").GetComponent<AudioSource>().mute=true;
		
	}
	
	public void Niebla()
	{
		RenderSettings.fog=!RenderSettings.fog;
	}
	
	/// <summary>
	/// Hides the final panel, darkens the light and shows the loading overlay, then waits 1.5
	/// seconds before the coins are banked.
	/// </summary>
	public void Regresa()
	{
		if(Loading.activeSelf) return;
		PanelFinal.SetActive( false );
		
		GameObject.Find("Luz").GetComponent<Light>().intensity=0f;
		Loading.SetActive(true);
		StartCoroutine(RegresaYa());
	}

	IEnumerator RegresaYa()
	{
		yield return new WaitForSeconds(1.5f);
		
		// Coins are added to the points total kept in PlayerPrefs, which the memory game also
		// reads and adds to.
		int px=PlayerPrefs.GetInt("puntos");
		px+=Monedas;
		PlayerPrefs.SetInt("puntos", px);

		if((GameObject.Find("publicidadadmob")))
			GameObject.Find("publicidadadmob").GetComponent("GoogleMobileAdsDemoScript").SendMessage("MuestraCompleto");

		
		
		Application.LoadLevel("encasa1");
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape))
			Regresa();
		
	}
}

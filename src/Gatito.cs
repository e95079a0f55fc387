/*
 * Reacts to trigger contacts by object name: a collar or helmet is shown on the pet, a motorbike
 * or horse is reported to the interface with the pet's position, and each of these barks. On start
 * it hides accessories and applies the saved skin and name.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gatito : MonoBehaviour
{
	public Animator anim;                        // Reference to the animator component.
	private AnimatorStateInfo currentBaseState;	// a reference to the current state of the animator, used for base layer
	
	static int caeState = Animator.StringToHash("BaseLayer.C_Idle");	// these integers are references to our animator's states
														// and are used to check which state we're in ...
	private int TipoGato=1;
	private string Nombre=string.Empty;
	public AudioClip Ladrido;
	private Vector2 SonidoNormal;
	private Vector2 SonidoDormido;
	private Vector2 SonidoHabla;
	public Renderer rend;
	public Texture2D[] Pieles;
	public GameObject[] Complementos;
	private float Animando;
	public GameObject Casco;
	
	void OnTriggerEnter(Collider other)
	{
		// Contacts in the first two seconds after level load are ignored, so objects already
		// overlapping at spawn do not count as pickups.
		if(Time.timeSinceLevelLoad<2f){return;}
		//significa que se estan chocando
		if(other.gameObject.name=="collar")
		{
			Complementos[0].SetActive(true);
			Destroy(other.gameObject,0.1f);
			Ladra();
		}
		if(other.gameObject.name=="cascomoto")
		{
			if(Casco){
				Casco.SetActive(true);
				other.gameObject.SetActive(false);
			}
			Ladra();
		}
		if(other.gameObject.name=="motocross")
		{
			// The motorbike is taken only when the helmet is already shown; otherwise it stays and
			// the pet just barks.
			if(Casco && Casco.activeSelf){
				GameObject.Find("Interface").GetComponent<interfacejog>().SendMessage("FijaMoto",transform.position);
				other.gameObject.SetActive(false);
			}
			Ladra();
		}
		if(other.gameObject.name=="Horse")
		{
			GameObject.Find("Interface").GetComponent<interfacejog>().SendMessage("FijaCaballo",transform.position);
			Ladra();
		}
	}

	void OnEnable() {
		Debug.Log(transform.gameObject.name);
		if(transform.gameObject.name=="gatoenmoto"){
			anim.SetBool("DePie",true);
		}
	}

	void OnTriggerExit(Collider other) {
	}
	
	void OnTriggerStay(Collider other)
	{
	}
	public void Ladra()
	{
		if(!gameObject.activeSelf){return;}
		// Pitch is picked between 0.8 and 1.2 on each bark so repeats sound different; Ladrido
		// plays only while the AudioSource is enabled.
		base.GetComponent<AudioSource>().pitch = Random.Range(0.8f,1.2f);
		if( base.GetComponent<AudioSource>().enabled)
		{
			 base.GetComponent<AudioSource>().PlayOneShot(Ladrido);
		}
	}
	public void FijaComplementos()
	{
		for(int a=0;a<Complementos.Length;a++){
			if(Complementos[a]){
				Complementos[a].SetActive(false);
			}
		}
	}
	void Awake()
	{
	}
	// Use this for initialization
	void Start ()
	{
		if(Casco){Casco.SetActive(false);}
		// AJUSTA EL COLOR DE PIEL
		if(PlayerPrefs.HasKey("TipoGato")){
			
			TipoGato= PlayerPrefs.GetInt("piel");
			Nombre= PlayerPrefs.GetString("nombre");
			GameObject.Find("NombreTexto").GetComponent<Text>().text=Nombre;
			Debug.Log("Tipo gato: "+TipoGato);
			// Only saved values 0 to 5 pick a skin; when GatoRosa is 1, the next step overrides
			// that choice with index 6.
			if(TipoGato>-1 && TipoGato<6){
				rend.material.mainTexture = Pieles[TipoGato];
			}
			if(PlayerPrefs.HasKey("GatoRosa") && PlayerPrefs.GetInt("GatoRosa")==1)
			{
				rend.material.mainTexture =Pieles[6];
			}
		}//FIN PIELES
		// Runs after the skin setup and hides every assigned accessory, so the pet always starts
		// without them; empty slots are skipped.
		FijaComplementos();
	}
	
	void FixedUpdate ()
	{
	}
	
	 void Update ()
  {
	}
	void LimpiaPosturas()
	{
		anim.SetBool("Sentado",false);
		anim.SetBool("Trota",false);
		anim.SetBool("Come",false);
		anim.SetBool("Duerme",false);
		anim.SetBool("Punch",false);
		anim.SetBool("Suplica",false);
		anim.SetBool("Trepa",false);
		anim.SetBool("Tumbadito",false);
		anim.SetBool("Habla",false);
	}
}

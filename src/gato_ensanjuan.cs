/*
 * Shows the cat sitting with its saved skin, switches it to a playing pose for two seconds when
 * Contento is called, and returns home on Escape or Salir.
 */
using UnityEngine;
using UnityEngine.UI;

public class gato_ensanjuan : MonoBehaviour {

	public Animator anim;
	public GameObject Loading;
	float Tiempo;
	
	public Texture2D[] Pieles;
	public Renderer mallagato;
	
	public void Contento()
	{
		anim.SetBool("Sentado",false);
		anim.SetBool("Juega",true);
		Tiempo=Time.time;
	}
	public void Salir()
	{
		Loading.SetActive(true);
		Application.LoadLevel("encasa1");
	}
	void Start () {
		anim.SetBool("Sentado",true);

		int s=0;
		if(PlayerPrefs.HasKey("piel"))
			s=PlayerPrefs.GetInt("piel");

		mallagato.material.mainTexture=Pieles[s];

		// The GatoRosa flag overrides the saved skin with index 6, so Pieles needs at least seven
		// textures.
		if(PlayerPrefs.HasKey("GatoRosa") && PlayerPrefs.GetInt("GatoRosa")==1)
			mallagato.material.mainTexture=Pieles[6];

	}
	
	// Update is called once per frame
	void Update () {
	    if(Input.GetKeyDown(KeyCode.Escape))
		    Salir();

		if(Tiempo>0f && Time.time-Tiempo>2f)
		{
			Tiempo=0f;
			anim.SetBool("Sentado",true);
			anim.SetBool("Juega",false);
		}
	}
}

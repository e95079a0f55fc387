/*
 * Launches a shell that carries smoke and lasts a random 1.5 to 2.5 seconds. It then hides itself
 * and spawns one of two explosions with a randomised pitch.
 */
using UnityEngine;

public class carcasa : MonoBehaviour {
	
	
	public GameObject Explo, Explo2;
	private float tiempo;
	private float tvida;
	private bool muerto;
	public GameObject Humo;
	public AudioClip AudioExplo, AudioExplo2;
	
	// Use this for initialization
	void Start () {
		tvida = Random.Range(1.5f,2.5f);
		tiempo = Time.time;
		muerto = false;
		GameObject Hum = (GameObject) Instantiate(Humo,transform.position, transform.rotation);
		Hum.transform.parent = transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time-tiempo>tvida && !muerto){
			GetComponent<AudioSource>().pitch = Random.Range(0.7f,1.2f);
			muerto = true;
			transform.GetComponent<Renderer>().enabled = false;
			
			// Values 6 to 9, or 40 percent of the time, give Explo. Otherwise Explo2 plays and
			// also makes Gatito Contento.
			if(Random.Range(0,10)>5){
				Instantiate(Explo,transform.position, transform.rotation);
			
				GetComponent<AudioSource>().PlayOneShot(AudioExplo);
			}else{
				Instantiate(Explo2,transform.position, transform.rotation);
			
				GetComponent<AudioSource>().PlayOneShot(AudioExplo2);
				GameObject.Find("Gatito").GetComponent<gato_ensanjuan>().SendMessage("Contento",SendMessageOptions.DontRequireReceiver);
			}
			// The short delay lets the one-shot sound play from this object's AudioSource.
			Destroy(gameObject,0.8f);
		}
	}
}

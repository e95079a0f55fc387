/*
 * Swings puerta open when the player enters this trigger or Abre is called. The object named
 * PuertaLLave opens only when the LLavePuerta pref is 1; otherwise it shows a key message.
 */
using UnityEngine;

public class abrepuerta : MonoBehaviour {
	
	private int Abriendo;
	public AudioClip Ruido;
	public GameObject Mensaje;
	public GameObject puerta;
	
	void OnTriggerEnter(Collider hit){
		Debug.Log(hit.gameObject.tag);
		if(hit.gameObject.tag=="Player"){
			Abre();
		}
	}
	
	public void Abre(){
		if(transform.gameObject.name == "PuertaLLave"){
			if(PlayerPrefs.GetInt("LLavePuerta") == 1){
				// Only the first opening plays the sound, and Abriendo stays 1 while the door
				// swings.
				if(Abriendo==0){
					GetComponent<AudioSource>().PlayOneShot(Ruido);
				}
				Abriendo = 1;
			}
			if(PlayerPrefs.GetInt("LLavePuerta") == 0){
				Mensaje.SetActive(true);
				Mensaje.GetComponent<panelmensaje>().SendMessage("MuestraMensaje","You need a key!");
			}
		}else{
			if(Abriendo==0){
				GetComponent<AudioSource>().PlayOneShot(Ruido);
			}
			Abriendo = 1;		
		}
	}
	
	
	// Use this for initialization
	void Start () {
		Abriendo = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(Abriendo==1){
			puerta.transform.Rotate(0,12*Time.deltaTime,0);
			// The quaternion y component reaches 0.5 at 60 degrees, which takes about five seconds
			// at 12 degrees per second. State 2 stops the rotation.
			if(puerta.transform.localRotation.y > 0.5f){
				Abriendo=2;
			}
		}
	}
}

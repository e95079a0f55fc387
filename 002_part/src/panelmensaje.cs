/*
 * Shows a message panel: writes the given text, plays the beep once on this object's AudioSource,
 * then activates the panel itself.
 */
using UnityEngine;
using UnityEngine.UI;


public class panelmensaje : MonoBehaviour {
    public Text texto;
    public AudioClip Beep;

    // Use this for initialization
    void Start () {	
	}
	
    public void MuestraMensaje (string msg) {
        texto.text = msg;
        GetComponent<AudioSource>().PlayOneShot(Beep);
        gameObject.SetActive (true);
    }

    // Update is called once per frame
    void Update () {
	}
}

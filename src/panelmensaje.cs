/*
 * Shows a message panel: writes the given text, activates the panel itself, then plays the beep
 * once on this object's AudioSource.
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
        gameObject.SetActive (true);
        GetComponent<AudioSource>().PlayOneShot(Beep);
    }

    // Update is called once per frame
    void Update () {
	}
}

/*
 * Shows the character in the skin stored under "piel" and lets a UI Slider scale it. Pressing
 * Escape starts the exit coroutine once, guarded by Saliendo. The exit re-enables landscape
 * autorotation, sends "ApagaCamara" to the "transparente" component on "planofondo", shows Loading
 * and hides Luz. After 0.8 seconds it loads "encasa1".
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

public class gatovirtual : MonoBehaviour {
    public Animator animator;
    int tiempo;
    int tiempocamb;
    int tinicio;
    public Texture2D[] Pieles;
    public Renderer mallagato;

    int piel;

    float scrfactor;


    public GUISkin BotonSkin;


    float hSliderValue = 8.0f;

    [System.NonSerialized]
    public static int Anda = Animator.StringToHash("BaseLayer.A_walk");

    public GameObject Loading;

    public GameObject Luz;


    public Slider  ZLevel;

    bool Saliendo;

    public void Start () {
        animator = (Animator)GetComponent("Animator");
        tiempo = (int)Time.time;
        tiempocamb = Random.Range(10,20);
        tinicio = (int)Time.time;


        // Without a stored key piel stays 0, so the first skin is used.
        if (PlayerPrefs.HasKey ("piel"))
            piel = PlayerPrefs.GetInt ("piel");

        // Only indices 0 to 5 are applied, so Pieles needs six entries for every allowed value.
        if (piel > -1 && piel < 6)
            mallagato.material.mainTexture = Pieles[piel];

        float factor = Screen.dpi;

        if (factor != 0)
            scrfactor = 2*factor/ 288;
        if (factor < 144)
            scrfactor = 1;
        // Flooring keeps whole factors only; for example, 2.26 becomes 2.
        scrfactor = Mathf.Floor (scrfactor);
    }

    public void Zoom () {

        // All three axes take the slider's value, so the model scales uniformly.
        transform.localScale = new Vector3(ZLevel.value, ZLevel.value, ZLevel.value);
    }

    public void Update () {

        if (Input.GetKeyDown(KeyCode.Escape) && !Saliendo)
            StartCoroutine (OpenLevel("encasa1"));

    }

    public void OnGUI() {
    }

    public IEnumerator OpenLevel (string level){
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        GameObject.Find("planofondo").GetComponent("transparente").SendMessage("ApagaCamara");
        Saliendo = true;
        Loading.SetActive (true);
        Luz.SetActive(false);
        yield return new WaitForSeconds (0.8f);
        Application.LoadLevel(level);
    }
}

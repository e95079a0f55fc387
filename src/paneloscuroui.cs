/*
 * Opens and closes the shop and games panels behind a dimming overlay, beeping on each button.
 * Opening activates the overlay, and Update fades its colour toward translucent black every frame.
 * Closing hides the overlay and restores the colour captured at Start, so the next opening fades
 * in from scratch.
 */
using UnityEngine;
using UnityEngine.UI;                       // Necesario para modificar el componente Image

public class paneloscuroui : MonoBehaviour {

	public GameObject PanelOscuro;
	public GameObject PanelTienda;
	public GameObject PanelJuegos;
	private Color cpanelOscuro;		/* Color 0.0 original */
	private Color colorfinal;
	public AudioClip Beep;

	private void Start() {
        /* Inicio */
        PanelOscuro.SetActive(false);
        cpanelOscuro = PanelOscuro.GetComponent<Image>().color;
       	colorfinal = new Color(0.0f,0.0f,0.0f,0.75f);	/* Color 0.0 final */
    }

    public void SoloBeep() { 
    	// Disabling the AudioSource silences every button that calls this.
    	if (GetComponent<AudioSource>().enabled) GetComponent<AudioSource>().PlayOneShot(Beep);
    }

    public void BtnTienda() {
    	// Muestra el panel de la tienda
    	SoloBeep();
    	PanelTienda.GetComponent<CPanel>().Muestra(true);
    	PanelOscuro.SetActive(true);
    }

    public void CierraTienda() {
    	// Ocultamos el panel de la tienda
    	SoloBeep();
    	PanelTienda.GetComponent<CPanel>().Muestra(false);
    	PanelOscuro.SetActive(false);
    	PanelOscuro.GetComponent<Image>().color = cpanelOscuro;
    }

    public void BtnJuegos() { 
    	// Muestra el panel de los juegos
    	SoloBeep();
    	PanelJuegos.GetComponent<CPanel>().Muestra(true);
    	PanelOscuro.SetActive(true);
    }

    public void CierraJuegos() {
    	// Ocultamos el panel de los juegos
    	SoloBeep();
    	PanelJuegos.GetComponent<CPanel>().Muestra(false);
    	PanelOscuro.SetActive(false);
    	PanelOscuro.GetComponent<Image>().color = cpanelOscuro;
    }

    // Update is called once per frame
	void Update () {
		// Each frame moves 5·deltaTime of the remaining gap, an ease-out: at 60 fps that is about
		// 8%, so alpha starting at 0 reaches about 0.06 after one frame and approaches 0.75
		// without overshooting.
		if (PanelOscuro.activeSelf) PanelOscuro.GetComponent<Image>().color = Color.Lerp(PanelOscuro.GetComponent<Image>().color, colorfinal, 5.0f * Time.deltaTime);
    }
}

/*
 * Drives an on-screen arrow button; each instance is one GUITexture, placed by its name in Start.
 * Update hit-tests the first touch or the mouse against its own texture and steers the shared
 * statics sentido, power and turbo. Because those statics are shared, every arrow writes the same
 * values, and each Start resets them to zero. A mouse release stores "r", which makes the values
 * return to zero until a new press.
 */
using UnityEngine;

public class flechas : MonoBehaviour {
    Vector3 vector;
    string nombre;

    [System.NonSerialized]
    public static float sentido;
    [System.NonSerialized]
    public static float power;
    [System.NonSerialized]
    public static int turbo;

    /// <summary>
    /// nombre starts empty so OnGUI shows nothing before any input.
    /// </summary>
    public flechas(): base() {
        nombre = string.Empty;
    }

	public void Start () {
        //inicializar
        GetComponent<GUITexture>().enabled = true;
        nombre = GetComponent<GUITexture>().name;

        // The left and right arrows keep the y of 50 set below; up, down and "flecha_punio"
        // override it and sit 300 pixels left of the screen's right edge.
        if (nombre =="flecha_izq") {
            PonInsetX(12);
        }
        if (nombre =="flecha_der") {
            PonInsetX(180);
        }
        PonInsetY(50);

        if (nombre =="flecha_arriba"){
            PonInsetX(Screen.width-300);
            PonInsetY(230);
        }
        if (nombre =="flecha_abajo") {
            PonInsetX(Screen.width-300);
            PonInsetY(50);
        }

         if (nombre =="flecha_punio") {
            PonInsetX(Screen.width-300);
            PonInsetY(190);
        }


        // Clearing nombre stops the name from showing in OnGUI until there is input.
        nombre = string.Empty;
        sentido = 0;
        power = 0;
        turbo = 0;
   }

    /// <summary>
    /// Rect is a struct, so the inset is copied, changed and assigned back; changing the copy alone
    /// would not move the texture.
    /// </summary>
    void PonInsetX (float x) {
        Rect inset = GetComponent<GUITexture>().pixelInset;
        inset.x = x;
        GetComponent<GUITexture>().pixelInset = inset;
    }

    void PonInsetY (float y) {
        Rect inset = GetComponent<GUITexture>().pixelInset;
        inset.y = y;
        GetComponent<GUITexture>().pixelInset = inset;
    }

	public void Update () {

        // Only the first touch is tested; nombre is rewritten each frame a touch exists, so it
        // becomes empty as soon as the touch leaves this texture.
        if (Input.touchCount > 0) {
            vector = new Vector3(Input.GetTouch(0).position.x,
             Input.GetTouch(0).position.y,
              0);
            nombre = string.Empty;

            if (GetComponent<GUITexture>().HitTest(vector)== true){
                nombre = GetComponent<GUITexture>().name;
        } else
            nombre = string.Empty;
        }

        // Without a new press "r" stays in nombre on later frames, so the decay below keeps
        // running until sentido reaches zero.
        if (Input.GetMouseButtonUp(0))
            nombre = "r";

        if (Input.GetMouseButtonDown(0)) {
            Debug.Log("Mouse is down");
            vector = Input.mousePosition;
            nombre = string.Empty;
            if (GetComponent<GUITexture>().HitTest(vector))
                nombre = GetComponent<GUITexture>().name;
        }

        if (nombre == "r" && sentido != 0) {
            if (sentido > 0) {
                // Decay is 2 per second toward zero, clamped so it cannot cross it; for example
                // sentido 1 reaches 0 in 0.5 seconds.
                sentido -= Time.deltaTime * 2;
                if (sentido < 0)
                    sentido = 0;
            }

            if (sentido < 0) {
                sentido += Time.deltaTime * 2;
                if (sentido > 0)
                    sentido = 0;
            }
            if (power > 0) {
                power -= Time.deltaTime * 2;
                if (power < 0)
                    power = 0;
            }
            if (power < 0) {
                power += Time.deltaTime * 2;
                if (power > 0)
                    power = 0;
            }

        }

        // Any nonzero power is dropped at once on release, and turbo is cleared only here, so only
        // when power is nonzero.
        if (nombre == "r" && power != 0) {
            power = 0;
            turbo = 0;
        }

        if (nombre != string.Empty){
            if (nombre =="flecha_izq") {
                // Holding an arrow ramps at 3 per second to a limit of ±1; from 0 the limit is
                // reached in about 0.33 seconds.
                sentido -= Time.deltaTime * 3;
                if (sentido < -1)
                    sentido = -1;

            }
            if (nombre =="flecha_der") {
                sentido += Time.deltaTime * 3;
                if (sentido > 1)
                    sentido = 1;
            }
            if (nombre =="flecha_arriba") {
                power += Time.deltaTime * 3;
                if (power > 1)
                    power = 1;
            }
            if (nombre =="flecha_abajo") {
                power -= Time.deltaTime * 3;
                if (power < -1)
                    power = -1;
            }
            // turbo latches at 1 and is cleared only by the release branch above.
            if (nombre =="flecha_punio")
                turbo = 1;
        }
    }

    public void OnGUI () {
        if (nombre!= string.Empty && nombre != "r")
            GUI.Box(new Rect(0,150,300,30), "Nombre: " + nombre);
    }
}

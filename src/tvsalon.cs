/*
 * Raises a TV when its button is pressed and shows the device camera on its screen while the cat
 * talks. The next press stops the camera and lowers the TV. Destino is a small state machine: 0 is
 * down and idle, 1 is rising, 10 is up with the camera on, and 2 is lowering. BotonPulsado picks
 * the transitions, and Update moves the TV. On arrival at the top, Update starts the camera and
 * tells the Gatito object; on arrival at the bottom, it only tells Gatito.
 */
using UnityEngine;

public class tvsalon : MonoBehaviour {

    private WebCamTexture webcamTexture;
    private WebCamDevice[] devices;
    public GameObject Fondo;
    public GameObject BtnCamara;
    private int CualCam;
    public Quaternion baseRotation;
    private Vector3 Escala;

    //Mover la tele
    Vector3 Posini;
    Vector3 Posfinal;
    int Destino = 0;
    public AudioClip Clip;

    /// <summary>
    /// Stops the camera whenever the object is disabled, so the device isn't left playing.
    /// </summary>
    public void OnDisable() {
        ApagaCamara();
    }


    public void BotonPulsado() { 
        GetComponent<AudioSource>().PlayOneShot(Clip);
        // Presses made while rising or lowering only play the sound. The two ifs never chain,
        // because 0 becomes 1, not 10.
        if (Destino == 0) Destino = 1;
        if (Destino == 10) { 
            // Ha terminado de hablar el Gato, quitamos la cámara y bajamos la tele.
            Destino = 2;
            ApagaCamara();
        }
    }

    public void ConmutaCamara() { 
        ApagaCamara();
        CualCam++;
        if (CualCam == 1) { 
            Vector3 locScale = Fondo.transform.localScale;
            locScale.x = -locScale.x;
            Fondo.transform.localScale = locScale;
        }
        if (CualCam == 2) {
            CualCam = 0;
            Fondo.transform.localScale = Escala; 
            Fondo.transform.rotation = baseRotation;
        }
        EnciendeCam();
    }

    public void Rota() {
        /* Esto es para las cámaras frontales que salen al revés */
        Quaternion quat = Quaternion.Euler(0, 0, 90);
        Matrix4x4 m = Matrix4x4.TRS(Vector3.zero, quat, Vector3.one);
        Renderer r = Fondo.GetComponent<Renderer>();
        r.material.SetMatrix("_TextureRotation", m);
    }

    public void ApagaCamara() { 
        /* Apagamos la Camara actual */
        if (webcamTexture) { 
            if (webcamTexture.isPlaying) { 
                Debug.Log ("Camara apagada");
                webcamTexture.Stop();
            }
        }
    }

    private void EnciendeCam() { 
        /* Enciende la cámara CualCam */
        if (devices.Length > 0) {
            // With fewer devices than CualCam needs, the last listed camera is opened.
            if (CualCam >= devices.Length) CualCam = devices.Length - 1;
            if (CualCam < 0) CualCam = 0;
            webcamTexture.deviceName = devices[CualCam].name;
            Debug.Log(devices[CualCam].name);    
            if (!webcamTexture.isPlaying) { 
                webcamTexture.Play();
            }

            Renderer r = Fondo.GetComponent<Renderer>();            
            r.material.mainTexture = webcamTexture;
        }
    }
    
    private void IniciaCamara() { 
        Vector3 vrot = Fondo.transform.localEulerAngles;
        // Fondo's scale and Y rotation are chosen by screen orientation. Any other orientation
        // keeps the current values.
        Vector3 EscalaHorizontal = new Vector3(0.08924f, 1.0f, 0.06758f);
        Vector3 EscalaVertical = new Vector3(0.06870f, 1.0f, 0.0516f);
        if (Screen.orientation == ScreenOrientation.LandscapeLeft) {
            vrot.y = -180;
            Fondo.transform.localScale = EscalaHorizontal;
        }
        if (Screen.orientation == ScreenOrientation.Portrait) {
            vrot.y = -90;
            Fondo.transform.localScale = EscalaVertical;
        }
        Fondo.transform.localEulerAngles = vrot;

        // The texture is created on the first rise and reused; it was stopped when the TV was
        // lowered.
        if (!webcamTexture) webcamTexture = new WebCamTexture();
        devices = WebCamTexture.devices;
        if (devices.Length > 0) { 
            EnciendeCam();
        }
    }

    private void Start() {
        /* Inicio */
        baseRotation = Fondo.transform.rotation;
        // These are read before IniciaCamara turns and rescales Fondo, and ConmutaCamara restores them on wrap.
        Escala = Fondo.transform.localScale;
        CualCam = 0;
        Posini = transform.position;
        Posfinal = new Vector3 (1.96f,0.516f,-0.52f);
    }

    void Update() {
        if (Destino == 1) { 
            // Subir la tele
            transform.position = Vector3.Lerp(transform.position, Posfinal, 2.0f * Time.deltaTime);
            if (Vector3.Distance (Posfinal, transform.position) < 0.020f) {
                // Inicar la cámara
                Destino = 10;
                IniciaCamara();
                GameObject.Find("Gatito").GetComponent("GatoEnCasa").SendMessage("TeleVisible", 1);
            }
        }
        if (Destino == 2) { 
            // Bajar la tele
            transform.position = Vector3.Lerp(transform.position, Posini, 2.0f * Time.deltaTime);
            if (Vector3.Distance(Posini, transform.position) < 0.020f) {
                Destino = 0;
                GameObject.Find("Gatito").GetComponent("GatoEnCasa").SendMessage("TeleVisible", 10, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}

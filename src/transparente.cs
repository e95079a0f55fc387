/*
 * Shows the device camera on this object's own material and lets the user cycle between cameras.
 * Start reads the device list, stores the initial scale and rotation, shows the switch button only
 * when there is more than one camera, and starts camera 0. Switching stops the texture, advances
 * the index, mirrors or restores the object, then plays the new device.
 */
using UnityEngine;

public class transparente : MonoBehaviour {

    private WebCamTexture webcamTexture;
    private WebCamDevice[] devices;
    public GameObject Fondo;
    public GameObject BtnCamara;
    private int CualCam;
    public Quaternion baseRotation;
    private Vector3 Escala;

    public void ConmutaCamara() { 
        ApagaCamara();
        CualCam++;
        // Only indices 0 and 1 alternate. At 1 the object is mirrored on X. Reaching 2 wraps to 0
        // and restores the stored scale and rotation, so a third device is never picked.
        if (CualCam == 1) { 
            Vector3 locScale = transform.localScale;
            locScale.x = -locScale.x;
            transform.localScale = locScale;
        }
        if (CualCam == 2) {
            CualCam = 0;
            transform.localScale = Escala; 
            transform.rotation = baseRotation;
        }
        EnciendeCam();
    }

    public void Rota() {
        /* Esto es para las cámaras frontales que salen al revés */
        Quaternion quat = Quaternion.Euler(0, 0, 90);
        Matrix4x4 m = Matrix4x4.TRS(Vector3.zero, quat, Vector3.one);
        // This has an effect only if the material's shader reads _TextureRotation.
        GetComponent<Renderer>().material.SetMatrix("_TextureRotation", m);
    }

    public void ApagaCamara() { 
        /* Apagamos la Camara actual */
        if (webcamTexture.isPlaying) { 
            Debug.Log ("Camara apagada");
            webcamTexture.Stop();
        }
    }

    private void EnciendeCam() { 
        /* Enciende la cámara CualCam */
        if (devices.Length > 0) { 
            webcamTexture.deviceName = devices[CualCam].name;
            Debug.Log(devices[CualCam].name);    
            if (!webcamTexture.isPlaying) { 
                webcamTexture.Play();
            }

            Renderer r = GetComponent<Renderer>();            
            r.material.mainTexture = webcamTexture;
        }
    }

    private void Start() {
        /* Inicio */
        webcamTexture = new WebCamTexture();
        devices = WebCamTexture.devices;
        baseRotation = transform.rotation;
        Escala = transform.localScale;
        CualCam = 0;

        if (devices.Length > 1) { 
            BtnCamara.SetActive(true);
        } else {
            BtnCamara.SetActive(false);
        }

        if (devices.Length > 0) { 
            EnciendeCam();
        }
    }

    void Update() {
    }
}

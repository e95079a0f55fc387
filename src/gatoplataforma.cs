/*
 * Controls the player in a run along z. Mouse clicks, arrow and space keys, and microphone
 * loudness become press and release flags. Update turns those flags into Animator booleans and the
 * speed velocidad, moves the character only in moving states, and makes the camera follow.
 * Collisions add to a stuck timer, drag the character on platforms and trigger Finalizado at
 * "Meta". Finalizado scores the run from the time and Items, the static count raised by
 * collectibles, and adds the score to "puntos" in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class gatoplataforma : MonoBehaviour {
    public AudioClip beep;
    public Animator animator;
    Transform Gato ;
    [System.NonSerialized]
    public static float velocidad ;
    [System.NonSerialized]
    public static bool saltando;
    public AudioClip SonidoCorre;
    public AudioClip SonidoSalta;
    public AudioClip SonidoCae;
    public AudioClip SonidoMeta;
    public Texture2D FondoPuntos;
    public Texture2D FondoEstrellas;

    bool pulsader;
    bool pulsaizq;
    bool pulsasalto ;
    bool sueltader;
    bool sueltaizq;
    bool sueltasalto;

    public GUISkin MarcadorGUI;

    Vector3 inic;


    [System.NonSerialized]
    public static int Anda = Animator.StringToHash("BaseLayer.A_walk");
    [System.NonSerialized]
    public static int Corre = Animator.StringToHash("BaseLayer.A_run");
    [System.NonSerialized]
    public static int Corresalta = Animator.StringToHash("BaseLayer.A_corresalta");
    [System.NonSerialized]
    public static int Patras = Animator.StringToHash("BaseLayer.Andareves");

    float patras;

    float scrfactor = 1f;

    int Tiempo ;

    [System.NonSerialized]
    public static int Items ;
    bool Meta;

    float TXungo ;
    int PuntosTotal ;



    bool micro;

    public GameObject Loading ;

    bool pulsamic;

    public void OnCollisionExit(){
        // Leaving any collider resets the stuck timer, so it only builds during unbroken contact.
        TXungo = 0;
    }
    /// <summary>
    /// Touching "Cube" forces backward mode. Each physics step renews patras, so the backing
    /// continues during contact and stops about a second after it ends.
    /// </summary>
    public void OnCollisionStay(Collision hit){
        if (hit.gameObject.name == "Cube") {
            patras = Time.time;

            sueltader = false;
            sueltaizq = false;
            pulsader = false;
            pulsaizq = true;

			// At 0.8 per second, TXungo passes the limit of 5 checked in Update after about 6.25
			// seconds of continuous contact.
			TXungo += Time.deltaTime*0.8f;
        }
        if (hit.gameObject.name == "Cub" || hit.gameObject.name == "cubomovil")
			TXungo += Time.deltaTime*0.8f;

        if (Meta == true)
            TXungo = 0;

        // A "Plataforma" drags the character 0.2 units per second toward negative z.
        if (hit.gameObject.name == "Plataforma") {
            Vector3 pos = transform.position;
            pos.z -= 0.2f * Time.deltaTime;
            transform.position = pos;
        }
        // The !Meta check makes Finalizado run only once.
        if (hit.gameObject.name == "Meta" && !Meta)
            Finalizado();
    }

    /// <summary>
    /// Stops all movement flags and animations, then computes the score. Tiempo is normally kept
    /// current by OnGUI; it is read here only if still 0.
    /// </summary>
    public void Finalizado (){
        Meta = true;
        animator.SetBool ("Trota", false);
        animator.SetBool ("Anda", false);
        animator.SetBool ("Patras", false);
        animator.SetBool ("Corresalta", false);
        animator.SetBool ("Juega", true);
        sueltader = false;
        sueltaizq = false;
        pulsader = false;
        pulsaizq = false;
        pulsamic = false;
        velocidad = 0;


        GetComponent<AudioSource>().PlayOneShot (SonidoMeta);


        GameObject.Find("Luz").GetComponent<Light>().enabled=false;

        if (Tiempo == 0)
            Tiempo = (int)Time.timeSinceLevelLoad;

         // Score is 600 × Items / Tiempo; for example, 30 seconds and 4 items give 60/30 × 10 × 4
         // = 80.
         float puntos = 60f / Tiempo * 10f * Items ;
            PuntosTotal = (int)Mathf.Floor (puntos);

        int puntosinic;
        if (PlayerPrefs.HasKey ("puntos"))
			puntosinic = PlayerPrefs.GetInt ("puntos");
        else
            puntosinic = 0;


        // Adds this run to the running total, starting from 0 when no key exists.
        PlayerPrefs.SetInt("puntos", puntosinic + PuntosTotal);

    }

    public void OnCollisionEnter(Collision hit){

        Debug.Log (hit.gameObject.name);

        // Landing on anything tagged "Floor" plays the run sound and ends a jump.
        if (hit.gameObject.tag == "Floor"  ){
            GetComponent<AudioSource>().PlayOneShot (SonidoCorre);


            if (saltando == true) {
                animator.SetBool ("Corresalta", false);
                saltando = false;
            }

        }
    }


    public void Start () {
        Gato = transform;
        animator = (Animator)GetComponent("Animator");
        animator.SetBool ("Sentado", false);
        // inic is the respawn point used when the character falls.
        inic = Gato.position;

        int musicavar = 1;
        // Music plays unless "musica" is stored as something other than 1.
        if (PlayerPrefs.HasKey("musica") )
            musicavar = PlayerPrefs.GetInt("musica");

        if (musicavar == 1)
            GameObject.Find("Musica").GetComponent<AudioSource>().mute = false;
        else
            GameObject.Find("Musica").GetComponent<AudioSource>().mute = true;



        float factor = Screen.dpi;

        // scrfactor is dpi/144, falling back to 1 when dpi is 0 or below 144; for example, 326 dpi
        // gives about 2.26.
        if (factor != 0)
            scrfactor = 2*factor/ 288;
        if (factor < 144)
            scrfactor = 1;
        // Items is static, so it keeps its value across scene loads unless reset here.
        Items = 0;

        int microvar = 0;
        if (PlayerPrefs.HasKey ("microfono"))
            microvar = PlayerPrefs.GetInt ("microfono");

        if (microvar == 0)
            micro = false;
        else
            micro = true;

    }

    public void Update () {
        // After 600 seconds the run ends on its own.
        if (Time.timeSinceLevelLoad > 600 && !Meta)
            Finalizado ();

        if (TXungo > 0)
            if (TXungo > 5) {
                Vector3 caida = Gato.position;
                caida.y = -1.7f;
                Gato.position = caida;
                TXungo = 0;
            }

        if (Input.GetKeyDown(KeyCode.Escape))  
            StartCoroutine (OpenLevel("encasa1"));

        if (pulsaizq == true)
            if (!(Time.time - patras <= 1 ))
			sueltaizq = true;


        // The first click starts running; a click while already running requests a jump.
        if (Input.GetMouseButtonDown (0) && !Meta) {
            if (pulsader)
                pulsasalto = true;
            pulsader = true;
            sueltader = false;
            pulsaizq = false;
            sueltaizq = false;
        }

        // With the microphone enabled, loudness above 1.5 acts like a click; pulsamic marks a mic
        // jump so loudness below 1 releases it, and levels from 1 to 1.5 change nothing.
        if (MicControl.loudness > 1.5f)
            if (!Meta )
                if (micro == true){
                    if (pulsader){
                        pulsamic = true;
                        pulsasalto = true;
                    }
                    pulsader = true;
                    sueltader = false;
                    pulsaizq = false;
                    sueltaizq = false;
                }


        if (MicControl.loudness < 1 && pulsamic == true)
            if (!Meta)
                if (micro == true ){
                    if (pulsasalto){
                        sueltasalto = true;
                        pulsasalto = false;}
                    pulsamic =false;
                }


        if (Input.GetMouseButtonUp (0)){
            if (pulsasalto){
                sueltasalto = true;
                pulsasalto = false;
            }

        }


        if (Gato.position.y < -0.7f) {
            Gato.position = inic;
            GetComponent<AudioSource>().PlayOneShot(SonidoCae);
        }


        Vector3 centrado = Gato.position;
        // Pinning x to 0 keeps all motion on the z axis.
        centrado.x = 0;
        Gato.position = centrado;

        // pulsader stays true while running, so this branch resets velocidad to 1 every frame.
        if (Input.GetKeyDown(KeyCode.RightArrow)|| pulsader) {
            animator.SetBool ("Trota", true);
            animator.SetBool ("Anda", false);
            animator.SetBool ("Patras", false);
            velocidad = 1;
        }

        // A jump needs no jump in progress, a state other than Corresalta and "Trota" set. Zeroing
        // the velocity first gives each impulse the same height whatever the current fall speed.
        if (!saltando)
            if (Input.GetKeyDown (KeyCode.Space) || pulsasalto == true)
				if (animator.GetCurrentAnimatorStateInfo (0).nameHash != Corresalta)
				    if (animator.GetBool ("Trota")) {
					animator.SetBool ("Corresalta", true);
					velocidad = 1;
					saltando = true;
					Gato.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);
					Gato.GetComponent<Rigidbody> ().AddForce (0, 3, 0, ForceMode.Impulse);
				}


        // Releasing the jump input clears "Corresalta" and plays the jump sound; saltando stays
        // set until a "Floor" landing.
        if (Input.GetKeyUp(KeyCode.Space)|| sueltasalto == true){
            animator.SetBool ("Corresalta", false);
            GetComponent<AudioSource>().PlayOneShot(SonidoSalta);
            sueltasalto = false;
        }



        if (Input.GetKeyDown (KeyCode.LeftArrow)|| pulsaizq == true) {
            animator.SetBool ("Patras", true);
            animator.SetBool ("Trota", false);
            velocidad = -0.5f;
        }


        // Release leaves a speed of 0.1, which only moves the character while the Animator is in
        // transition or a moving state.
        if (Input.GetKeyUp(KeyCode.RightArrow)|| Input.GetKeyUp(KeyCode.LeftArrow)|| sueltader == true|| sueltaizq == true) {
            animator.SetBool ("Trota", false);
            animator.SetBool ("Anda", false);
            animator.SetBool ("Patras", false);
            sueltader = false;
            sueltaizq = false;
            velocidad = 0.1f;

        }


        // The character moves only in these states or during a transition; a jump adds 0.5, so a
        // speed of 1 becomes 1.5 units per second.
        if (animator.GetCurrentAnimatorStateInfo (0).nameHash == Patras || animator.GetCurrentAnimatorStateInfo (0).nameHash == Corre || animator.GetCurrentAnimatorStateInfo (0).nameHash == Anda || animator.GetBool("Corresalta") || animator.IsInTransition(0)) {
            Vector3 avance = Gato.position;
            if (saltando) {
                avance.z +=  (velocidad+0.5f) * Time.deltaTime;
            } else {avance.z += velocidad * Time.deltaTime;}
            Gato.position = avance;
        }
        Vector3 camara = Camera.main.transform.position;
        // The camera keeps its x and y and stays 0.5 ahead on z.
        camara.z = (Gato.position.z+0.5f);
        Camera.main.transform.position = camara;

    }

    public void OnGUI () {
        // The HUD is hidden while the loading screen is shown.
        if (Loading.activeSelf)
			return;
        if (Event.current.type.Equals(EventType.Repaint))
        {
            // Tiempo updates only on repaint and only before the finish, so it freezes at the
            // finishing time used for the score.
            if (!Meta)
                Tiempo = (int)Time.timeSinceLevelLoad;
            GUI.skin = MarcadorGUI;
            // Sizes scale with scrfactor; for example, a scrfactor of 2 gives a font size of 64
            // and a 720 by 128 group.
            GUI.skin.box.fontSize =(int)(32 * scrfactor);
            GUI.BeginGroup(new Rect(0,0, 360 * scrfactor, 64 * scrfactor));
            GUI.DrawTexture (new Rect (scrfactor * 40, 0, 100 * scrfactor, 44 * scrfactor), FondoPuntos);
            GUI.Box(new Rect(scrfactor * 40 ,0,100 * scrfactor ,44 *scrfactor), Tiempo.ToString());
            GUI.DrawTexture (new Rect (scrfactor * 140, 0, 100 * scrfactor, 44 * scrfactor), FondoEstrellas);
            GUI.Box (new Rect (scrfactor * 140, 0, 100 * scrfactor, 44 * scrfactor), Items.ToString ());
            GUI.EndGroup ();
        }

        if (Meta == true) {
            GUI.skin.label.fontSize = (int)(120 * scrfactor);
            GUI.Label (new Rect (0,120 * scrfactor, Screen.width, 100 * scrfactor), PuntosTotal.ToString ());
        }
    }


    /// <summary>
    /// Plays the beep and shows Loading, then waits 0.8 seconds before the scene changes.
    /// </summary>
    public IEnumerator  OpenLevel(string level){
        GetComponent<AudioSource>().PlayOneShot(beep);
        Loading.SetActive(true);
        yield return new WaitForSeconds(0.8f);
        Application.LoadLevel(level);

    }
}

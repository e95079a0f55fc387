/*
 * Runs a timed ball-pushing minigame in which a tapped ball makes the cat trot after it and shove
 * it, and scores each ball that falls off the field. Start loads audio, skin and language choices
 * from PlayerPrefs. OnGUI shows the intro panel first, and Update does nothing until its OK button
 * clears pantaini and records the start time. Update and OnCollisionEnter share the ball, target
 * and last-toucher state. When 300 seconds pass, Update adds the score to the stored total and
 * starts CargaDatos, whose parsed leaderboard OnGUI then draws under the Back and Reset buttons.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class GatoMinigolf : MonoBehaviour
{
	public Animator animator;
    public AudioClip beep;
    public AudioClip golpe;
    public AudioClip bonus;
    public Camera Camara;
    /// <summary>
    /// Last object the player tapped; when it is the ball, Update keeps moving the trot target onto
    /// the ball's position.
    /// </summary>
    Transform Objeto;
    public Texture2D barraSup;
    public Texture2D[] Pieles;
    public Renderer mallagato;
    Transform Gato;
	/// <summary>
	/// Set only by tapping the ball, so camera follow and respawn scoring stay inactive until the
	/// first tap.
	/// </summary>
	Transform Pelota = null;
	Vector3 endPoint;
	RaycastHit hitInfo;
	Vector3 Direction;
    public GUISkin PuntosSkin;
    /// <summary>
    /// Score for this round; it is added to the saved "puntos" total once, when the round ends.
    /// </summary>
    long Puntos = 0;
    /// <summary>
    /// Round start in whole seconds of Time.time; elapsed time is Time.time minus this value.
    /// </summary>
    long Tiempo = 0;
    /// <summary>
    /// Who last touched the ball: 0 nobody yet, 1 the player's tap, 2 the cat's collision. Its
    /// value is added to Puntos each time the ball falls, and it is not reset afterwards.
    /// </summary>
    int ultimo = 0;
    /// <summary>
    /// Counts consecutive falls where the cat touched last; a third one in a row pays the bonus.
    /// </summary>
    int contabonus = 0;
    /// <summary>
    /// Extra GUI scale that grows while a bonus streak is building.
    /// </summary>
    float scrampli = 0;
    bool Final = false ;
    json clasificacion;
    int registros;
    int idioma = 1;
    /// <summary>
    /// Indexed as frases[idioma][k], where k 0 is the back label, 1 the restart label and 2 the
    /// instructions; idioma comes from the switch in Start.
    /// </summary>
    string[][] frases = new string[][]
	{
        new string[]{"Volver", "Reiniciar",
        "Balones fuera\n" +
        "Haz click sobre la pelota para conseguir que el gatito la siga y la empuje fuera del campo. Si el último en tocar la pelota es el gatito, sumarás 2 puntos. Si consigues 3 veces seguidas que el gatito sea el último en tocarla, sumarás 20 puntos extras.\nTienes 5 minutos."},
        new string[]{"Back","Reset","Balls Out\nTap on the ball to get the kitten follow and push it upfield. If the last to touch the ball is the kitten, you'll earn 2 points. If you get 3 in a row that the kitten is the last to touch it, you'll earn 20 bonus points.\nYou have 5 minutes."},
        new string[]{"Arrière", "Redémarrage", "Balls Out\nCliquez sur la balle pour obtenir le chaton suivre et pousser à travers le terrain. Si le dernier à toucher le ballon est le chaton, vous gagnez 2 points. Si vous obtenez 3 dans une rangée que le chaton est le dernier à toucher, vous gagnerez 20 points supplémentaires.\nVous avez 5 minutes."},
        new string[]{"Zurück", "Neustart","Balls Out\nKlicken Sie auf den Ball zu bekommen das Kätzchen zu folgen und schieben Hochfeld. Wenn der letzte, den Ball zu berühren ist das Kätzchen, werden Sie 2 Punkte zu sammeln. Wenn Sie in Folge, dass das Kätzchen ist das letzte, es zu berühren erhalten 3, werden Sie 20 Bonuspunkte zu sammeln.\nSie haben 5 Minuten."},
        new string[]{"назад","перезапуск","Шары Out\nНажмите на мяч, чтобы получить котенок следовать и нажмите Апфилд. Если последний, кто коснулся мяча является котенок, вы будете зарабатывать 2 очка. Если вы получаете 3 подряд, что котенок является последним коснуться его, вы будете зарабатывать 20 бонусных баллов.\nУ вас есть 5 минут."},
        new string[]{"wrócić", "zresetować", "Balls Out\nKliknij na piłkę, aby kotek podążać i przesunąć w kierunku bramki przeciwnika. Jeżeli ostatni dotknąć piłki jest kotek, zarobisz 2 punkty. Jeśli masz 3 w wierszu, że kotek jest ostatnio jej dotknąć, można zdobyć 20 punktów bonusowych.\nMasz 5 minut."},
        new string[]{"Voltar", "Reiniciar", "Bolas fora\nClique na bola para tirar o gatinho a segui-la e empurrar os limites. Se o último a tocar na bola é o gatinho, você ganha 2 pontos. Se você receber 3 em uma linha que o gatinho é o último a tocá-lo, você vai ganhar 20 pontos de bônus.\nVocê 5 minutos."},
        new string[]{"Ritorno", "Riavviare", "Palle fuori\nFare clic sulla palla per ottenere il gattino di seguirla e spingere fuori dal campo. Se l'ultimo a toccare la palla è il gattino, potrai guadagnare 2 punti. Se si ottiene 3 di fila che il gattino è l'ultimo a toccarla, potrai guadagnare 20 punti bonus.\nHai 5 minuti."}
	};
    bool pantaini = true;
    public GameObject Loading;
    public int Salir = 0;
    Vector2 scrollPosition = Vector2.zero;
    void Start ()
	{
        // Default for "musica" is 1, which leaves the camera's music unmuted.
        Salir = 0;

        Gato = transform;

		animator = GetComponent("Animator") as Animator;
		
		animator.SetBool ("Sentado", false);
        int audio = 1;
        if (PlayerPrefs.HasKey("musica"))
            audio = PlayerPrefs.GetInt("musica");
        if (audio == 1)
            GameObject.Find("Camara").GetComponent<AudioSource>().mute = false;
        else
            GameObject.Find("Camara").GetComponent<AudioSource>().mute = true;
        // Skin index defaults to 0, and the "GatoRosa" flag overrides any choice with skin 6.
        int piel = 0;
        if (PlayerPrefs.HasKey("piel"))
            piel = PlayerPrefs.GetInt("piel");
        mallagato.material.mainTexture = Pieles[piel];
        if (PlayerPrefs.HasKey("GatoRosa") && PlayerPrefs.GetInt("GatoRosa") == 1)
            mallagato.material.mainTexture = Pieles[6];
        // Spanish, Catalan and Basque share row 0, and any language not listed falls back to
        // English, row 1.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Spanish:
                idioma = 0;
                break;
            case SystemLanguage.English:
                idioma = 1;
                break;
            case SystemLanguage.Catalan:
                idioma = 0;
                break;
            case SystemLanguage.Basque:
                idioma = 0;
                break;
            case SystemLanguage.French:
                idioma = 2;
                break;
            case SystemLanguage.German:
                idioma = 3;
                break;
            case SystemLanguage.Russian:
                idioma = 4;
                break;
            case SystemLanguage.Polish:
                idioma = 5;
                break;
            case SystemLanguage.Portuguese:
                idioma = 6;
                break;
            case SystemLanguage.Italian:
                idioma = 7;
                break;
            default:
                idioma = 1;
                break;
        }

        // The light stays off until the intro panel's OK button turns it on.
        GameObject.Find("Luz").GetComponent<Light>().enabled = false;
    }

	/// <summary>
	/// A cat collision pushes the ball along the cat's current heading with a fixed impulse of 0.5
	/// and marks the cat as last toucher. Hitting a wall only stops the walk and trot animations.
	/// </summary>
	void OnCollisionEnter(Collision hit) {
		if (hit.gameObject.name == "Pelota01") {
			Vector3 fuerza = Direction.normalized * 0.5f;
			hit.gameObject.GetComponent<Rigidbody>().AddForce(fuerza,ForceMode.Impulse);
            ultimo = 2;
            Debug.Log(fuerza);
        }
        else if (hit.gameObject.tag == "Paredes")
        {
            animator.SetBool("Anda", false);
            animator.SetBool("Trota", false);
        }
	}

	// Update is called once per frame
	void Update ()
    {
        if (pantaini)
            return;

        bool pulsado = false;

        // Runs once, because Final is set here. The round total is cast to int before it is added
        // to the stored points.
        if (Time.time - Tiempo > 300 && !Final)
        {
            Final = true;
            GetComponent<AudioSource>().PlayOneShot(bonus);
            animator.SetBool("Anda", false);
            animator.SetBool("Trota", false);
            GameObject.Find("Luz").GetComponent<Light>().enabled = false;
            int puntosinic;
            if (PlayerPrefs.HasKey("puntos"))
                puntosinic = PlayerPrefs.GetInt("puntos");
            else
                puntosinic = 0;
            PlayerPrefs.SetInt("puntos", (int)(puntosinic + Puntos));
            StartCoroutine(CargaDatos());
        }

        if (Final)
            Tiempo = (int)(Time.time - 300);
        if (Salir > 0 && Time.time - Salir > 1)
            Salir = 0;
        // The first Escape only ends the round, without saving points or fetching scores. A second
        // Escape while Final is set loads the home scene.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Final)
                StartCoroutine(OpenLevel("encasa1"));
            Salir = (int)Time.time;
            Final = true;
        }

        // Keeps the cat from sinking below the floor height of 0.001.
        if (Gato.position.y < 0.001f)
        {
            Vector3 vector3;
            vector3 = Gato.position;
            vector3.y = 0.001f;
            Gato.position = vector3;
        }

        if (Final)
            return;

        if (Input.GetMouseButtonDown(0) ) {
			Vector3 mousePos = Input.mousePosition;
			Ray ray = Camera.main.ScreenPointToRay(mousePos);
			pulsado = Physics.Raycast (ray, out hitInfo, 50.0f);
		}
		if( Pelota != null ) {
            float pos = Camara.transform.position.x;
            // The camera slides along x at 1 unit per second toward the ball once the gap exceeds
            // 0.5, and only while x is between 1.3 and 3.7.
            if (Pelota.position.x > pos && pos < 3.7f && Pelota.position.x - pos > 0.5f)
            {
                Vector3 vector;
                vector = Camara.transform.position;
                vector.x = Camara.transform.position.x + Time.deltaTime * 1;
                Camara.transform.position = vector;
            }
            if (pos > Pelota.position.x &&  pos > 1.3f && pos - Pelota.position.x > 0.5f)
            {
                Vector3 vector2;
                vector2 = Camara.transform.position;
                vector2.x = Camara.transform.position.x - Time.deltaTime * 1;
                Camara.transform.position = vector2;
            }
            // A ball below -3 has left the field. It is dropped back at height 2 at a random
            // integer x and z from 1 to 4, with its velocity cleared, and then scored.
            if (Pelota.position.y < -3)
            {
                Vector3 vector3;
                vector3 = Pelota.position;
                vector3.y = 2;
                Pelota.position = vector3;
                Vector3 vector4;
                vector4 = Pelota.position;
                vector4.x = UnityEngine.Random.Range(1, 5);
                Pelota.position = vector4;
                Vector3 vector5;
                vector5 = Pelota.position;
                vector5.z = UnityEngine.Random.Range(1, 5);
                Pelota.position = vector5;
                Pelota.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                GetComponent<AudioSource>().PlayOneShot(beep);
                // Example: three cat-last falls in a row take contabonus to 3, which adds 20,
                // resets the streak and also adds 2 for this fall. A fall after a player tap
                // breaks the streak.
                if (ultimo == 2)
                    contabonus++;
                else
                    contabonus = 0;
                if (contabonus > 2)
                {
                    Puntos += 20;
                    contabonus = 0;
                    GetComponent<AudioSource>().PlayOneShot(bonus);
                    scrampli = 0;
                }
                Puntos += ultimo;
            }
        }

		
		// Si el gato esta trotando, o andando y la animacion ha acabado
		if( animator.GetBool("Trota") == true ) {
            // comprueba si esta detras de la pelota

            if (Pelota != null && Pelota == Objeto){
				// The target keeps the cat's own height so the direction stays horizontal.
				endPoint = Pelota.position;
					endPoint.y = Gato.position.y;
            }

			Direction = endPoint-Gato.position;
			// Turns the heading toward the target at a limited rate each frame instead of snapping
			// to it.
			Direction = Vector3.RotateTowards(Gato.forward, Direction, 3.8397243f*Time.deltaTime, 0.0f);
			// para que no gire hacia abajo
			Direction = Direction.normalized;
			Gato.rotation = Quaternion.LookRotation(Direction);
            Quaternion quaternion;
            quaternion = Gato.rotation;
            quaternion.x = 0;
            Gato.rotation = quaternion;
            // mueve el gato
            float speed = 0.22f;
			if( animator.GetBool("Trota") ) {
                speed = 1.4f;
            }
			if( animator.GetBool("Trota") || (animator.GetBool("Anda") && !animator.IsInTransition(0) && !animator.GetBool("Sentado")) )
            {
                // Aims past the target by one unit along the heading, so the cat runs through the
                // ball rather than stopping at it.
                Gato.position = Vector3.MoveTowards(Gato.position,endPoint+Direction,speed*Time.deltaTime);
            }
		}
		

		if( pulsado ) {
			Objeto = hitInfo.transform;
			Debug.Log(Objeto.gameObject.name);
			// Tapping the floor points the target back at the ball, so the cat keeps chasing
			// whatever ball was last tapped.
			if( Objeto.gameObject.name == "Suelo" )	{	//no hay objetivo
                Objeto = Pelota;
            }		
			// si pulso la pelota comenzara a empujarla
			else {
                if (Objeto.gameObject.name == "Pelota01"){
					Pelota = Objeto;
					// Gives the tapped ball a small kick, mostly upward, and counts the player as
					// last toucher.
					Pelota.GetComponent<Rigidbody>().AddForce(1,50,1);
                    endPoint.x = Objeto.position.x;
					endPoint.z = Objeto.position.z;
					endPoint.y = Gato.position.y;
					animator.SetBool("Trota", true);
					// golpe
					GetComponent<AudioSource>().PlayOneShot(golpe);
					ultimo = 1;
				}
				if (Objeto.gameObject.name == "Cubo"){
					endPoint.x = Objeto.position.x;
					endPoint.z = Objeto.position.z;
					endPoint.y = Gato.position.y;
					animator.SetBool("Trota", true);
					// golpe
					GetComponent<AudioSource>().PlayOneShot(golpe);
				}
				if (Objeto.gameObject.name == "Sphere"){
					endPoint.x = Objeto.position.x;
					endPoint.z = Objeto.position.z;
					endPoint.y = Gato.position.y;
					animator.SetBool("Trota", true);
					// golpe
					GetComponent<AudioSource>().PlayOneShot(golpe);
				}
				// Tapping the other kitten sends it off with an impulse of 5 along the cat's
				// heading.
				if (Objeto.gameObject.name == "Gatito"){
					// golpe
					GetComponent<AudioSource>().PlayOneShot(golpe);
					Vector3 direcc = Direction.normalized*5;
					animator.SetBool("Trota", true);
					Objeto.gameObject.GetComponent<Rigidbody>().AddForce(direcc,ForceMode.Impulse);
				}
			}
		}
	}

    void OnGUI()
    {
        // Draws nothing while a scene load is in progress.
        if (Loading.activeSelf)
            return;


        float tamano = Screen.dpi;
        float escala = 1;
        // The scale is dpi/144, so a 288-dpi screen doubles every size. Screens below 144 dpi, or
        // reporting 0, stay at 1.
        if (tamano != 0)
            escala = 2*tamano / 288;
        if (tamano < 144)
            escala = 1;
        // After two cat-last falls in a row, the GUI swells by 0.001 per OnGUI call, up to about
        // 0.2 extra, until the bonus resets scrampli.
        if (contabonus > 1)
        {
            escala += scrampli;
            if (scrampli <0.2f)
            scrampli += 0.001f;
        }
        float inicio = (Screen.width / 2) - ((250 * escala) / 2) ;
        float yinicio = (10 * escala) ;
        GUI.skin = PuntosSkin;
        GUI.skin.box.fontSize = (int)(34 * escala);
        GUI.skin.button.fontSize = (int)(34 * escala);
        GUI.skin.box.normal.textColor = Color.white;
        GUI.skin.verticalScrollbar.fixedWidth = 16*escala;
        GUI.skin.verticalScrollbarThumb.fixedWidth = 16*escala;
        GUI.skin.label.fontSize = (int)(18*escala);
        if (pantaini)
        {
            GUI.Label(new Rect(inicio, 10, 250 * escala, 340 * escala), frases[idioma][2]);
            GUI.skin.button.fontSize = (int)(24 * escala);
            // The Score button only plays a beep. The OK button is drawn only on passes where
            // Score was not pressed.
            if (GUI.Button(new Rect(inicio, (320 * escala), (250 * escala), 32 * escala), "Score")) {
                GetComponent<AudioSource>().PlayOneShot(beep);
            }
            else
            {
                GUI.skin.button.fontSize = (int)(34 * escala);
                if(GUI.Button(new Rect(inicio, (285 * escala), (250 * escala), 32 * escala), "OK"))
                {
                    GetComponent<AudioSource>().PlayOneShot(beep);
                    pantaini =false;
            GameObject.Find("Luz").GetComponent<Light>().enabled = true;
                    Tiempo = (int)Time.time;
                }
        
            }
        }
        else
        {
            // The panel is 50 units tall during play and grows to 420 after the round ends, to fit
            // the buttons and leaderboard.
            int finfondo = 50;
            if (Final)
                finfondo = 420;
            GUI.BeginGroup(new Rect(inicio, yinicio, 250 * escala, finfondo * escala));
            GUI.DrawTexture(new Rect(0, 0, 250 * escala, 50 * escala), barraSup);
            GUI.Box(new Rect(3, 5 * escala, 125 * escala, 50 * escala), Puntos.ToString());
            GUI.Box(new Rect(118 * escala, 5 * escala, 125 * escala, 50 * escala), Mathf.Floor(Time.time - Tiempo).ToString());
            if (Final)
            {
                if (GUI.Button(new Rect(0, 65 * escala, 250 * escala, 40 * escala), frases[idioma][0]))
                {
                    GetComponent<AudioSource>().PlayOneShot(beep);
                    StartCoroutine(OpenLevel("encasa1"));
                }


                if (GUI.Button(new Rect(0, 115 * escala, 250 * escala, 40 * escala), frases[idioma][1]))
                {
                    GetComponent<AudioSource>().PlayOneShot(beep);
                    StartCoroutine(OpenLevel("minigolf"));
                }
            }
            GUI.skin.box.fontSize = (int)(24 * escala);

            int i;
            // registros stays 0 until CargaDatos succeeds, so no leaderboard appears if the
            // request fails or before it completes.
            if (registros > 0)
            {
                scrollPosition = GUI.BeginScrollView(new Rect(0, 205 * escala, 250 * escala, 210 * escala), scrollPosition, new Rect(0, (165 * escala), 233 * escala, (26 * escala) * registros));

                for (i = 0; i < registros; i++)
                {
                    GUI.skin.box.normal.textColor = Color.yellow;
                    GUI.Box(new Rect(0, 165 * escala + i * 26 * escala, 115 * escala, 26 * escala), clasificacion._get(i).getString("nombregato"));
                    GUI.skin.box.normal.textColor = Color.red;
                    GUI.Box(new Rect(125 * escala, 165 * escala + (i * 26 * escala), (105 * escala), 26 * escala), clasificacion._get(i).getString("puntos"));
                }
                GUI.EndScrollView();
            }
            GUI.EndGroup();
        }
    }

    IEnumerator OpenLevel(string level)
    {
        // Activating Loading also stops OnGUI, and the 0.8 s wait lets the beep play before the
        // scene changes.
        Loading.SetActive (true);
        GetComponent<AudioSource>().PlayOneShot(beep);
        yield return new WaitForSeconds(0.8f);
        Application.LoadLevel(level);
    }


    IEnumerator CargaDatos()
    {
        // ---For timestamp---
        DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        // Whole Unix seconds, sent as the request's date parameter.
        double timestamp = (System.DateTime.UtcNow - epochStart).TotalSeconds;
        timestamp = Mathf.Floor((float)timestamp);
        // – end –

        string URL = "http://scores.example/apis/gatitoz.php?accion=leeclas&cliente=";
        string nombre = PlayerPrefs.GetString("nombre");
        // An empty or missing saved name is sent as "NoName". The name is URL-escaped, unlike the
        // other parameters.
        if(string.IsNullOrEmpty(nombre))
            nombre = "NoName";

        URL += SystemInfo.deviceUniqueIdentifier + "&fecha=" + timestamp + "&puntos=" + Puntos + "&nombregato=" + WWW.EscapeURL(nombre) + "&juegoid=1";
        Debug.Log(URL);

        WWW w = new WWW(URL);
        yield return w;
        // On error the coroutine stops without touching clasificacion or registros.
        if (w.error != null)
        {
            print(w.error);
            w.Dispose();
            yield break;
        }
        else
        {
            Debug.Log(w.text);
            clasificacion = json.fromString(w.text);
            // Each entry is later read through its "nombregato" and "puntos" fields in OnGUI.
            registros = clasificacion.length();
        }
        w.Dispose();
    }
}

/*
 * Runs one round of the memory game: it deals ten faces onto twenty cards, turns mouse clicks into
 * card flips, judges each pair, animates the cat, draws the score overlay and saves level and
 * points when the board is cleared. Each click is raycast from the main camera. Cuenta counts the
 * cards turned in the current attempt, Ficha1 and Ficha2 hold them, and Fallo with Tiempo keeps a
 * mismatched pair visible until a timeout or the next click. Ten matches, or Escape, switch into
 * the exit state: the screen fades, the cat moves, every card flies off, and the Play and Exit
 * buttons then reload the round or leave.
 */
using UnityEngine;
using System.Collections;

public class gamemanager : MonoBehaviour {
	RaycastHit hitInfo;
	bool hit=false;
	GameObject Ficha1;
	GameObject Ficha2;
	int Cuenta;
	bool Fallo;
	float Tiempo;
	float TiempoEspera=1.5f;
	
	public AudioClip SPulsa;
	public AudioClip SError;
	public AudioClip SPareja;
	public AudioClip SGanada;
	int Aciertos=0;
	public GUISkin Marcador;
	int Puntos;
	public Texture MarcadorTxt;
	public Animator anim;
	float TAnim;
	public GameObject Gato;
	public GameObject Fundido;
	public Color ColorFunde;
	
	int PuntosPartida;
	
	public Material[] CaraFicha;
	
	float scrfactor=1f;
	
	int Tiradas;
	int Level =1;
	bool Saliendo;
	bool Musica;
	
	public GameObject Loading;
	
	/// <summary>
	/// Swaps each slot with a randomly chosen slot, in place; the shared CaraFicha array is
	/// reordered, so the second call in GeneraFichas deals a fresh order.
	/// </summary>
	void Shuffle (Material[] deck){
		for (int i = 0; i < deck.Length; i++) {
			Material temp = deck[i];
			int randomIndex = Random.Range(0, deck.Length);
			deck[i] = deck[randomIndex];
			deck[randomIndex] = temp;
		}
	}
	
	
	/// <summary>
	/// Odd-numbered and even-numbered cards each receive one shuffled pass of the faces, so with
	/// exactly ten faces each face lands on one odd and one even card; objects Ficha1 to Ficha20
	/// must exist.
	/// </summary>
	void GeneraFichas()
	{
		int cara=0;
		Shuffle(CaraFicha);
		for(int i=1; i<20; i+=2)
		{
			string nombre= "Ficha"+i.ToString();
			GameObject.Find(nombre).transform.GetChild(0).GetComponent<Renderer>().material=CaraFicha[cara];
			cara++;
		}
		cara=0;
		Shuffle(CaraFicha);
		for(int i=2; i<21; i+=2)
		{
			string nombre= "Ficha"+i.ToString();
			GameObject.Find(nombre).transform.FindChild("Plane").GetComponent<Renderer>().material=CaraFicha[cara];
			cara++;
		}

		
	}
	
	void Start () {

		// Music defaults to on when no preference is stored; a stored 0 mutes the camera's audio
		// source.
		int s=1;
		if(PlayerPrefs.HasKey("musica"))
			s=PlayerPrefs.GetInt("musica");
		if(s==0)Musica=false;else Musica=true;
		Camera.main.GetComponent<AudioSource>().mute=!Musica;
		
		Rect r=new Rect(0f, 0f, Screen.width, Screen.height);
		Fundido.GetComponent<GUITexture>().pixelInset=r;

		if(PlayerPrefs.HasKey("puntos"))
		{
			Puntos=PlayerPrefs.GetInt("puntos");
		}
		else
			Puntos=0;

		if(PlayerPrefs.HasKey("Nivel"))
		{
			Level=PlayerPrefs.GetInt("Nivel");
		}
		else
			Level=1;

		
		// Overlay sizes scale with screen height: at 1120 pixels high, sh is 840 and scrfactor
		// 1.5, so the 35-point label becomes 52.
		float sh=Screen.height*3f/4f;
		scrfactor=sh/560f;
		
		
		// The opening jump lasts until TAnim runs out; Update drains TAnim at half a unit per
		// second, so 1.5 lasts three seconds.
		anim.SetBool("Salta", true);
		TAnim=1.5f;
		PuntosPartida=0;
		Tiradas=0;
		
		GeneraFichas();
	}
	
	/// <summary>
	/// Clears every posture flag so the next SetBool leaves a single pose active.
	/// </summary>
	void LimpiaPosturas()
	{
		anim.SetBool("Anda",false);
		anim.SetBool("Sentado",false);
		anim.SetBool("Salta",false);
		anim.SetBool("Cae",false);
		anim.SetBool("Juega",false);
		anim.SetBool("Trota",false);
		anim.SetBool("Come",false);
		anim.SetBool("DePie",false);
		anim.SetBool("LLora",false);
		anim.SetBool("Duerme",false);
		anim.SetBool("Punch",false);
		anim.SetBool("Suplica",false);
		anim.SetBool("Trepa",false);
		anim.SetBool("Panza",false);
	}
	IEnumerator Recarga()
	{
		GetComponent<AudioSource>().PlayOneShot(SPulsa);
		yield return new WaitForSeconds(0.5f);
		StopCoroutine(Recarga());
		Application.LoadLevel("juegoparejas");
	}
	IEnumerator Regresa()
	{
		Loading.SetActive(true);
		GetComponent<AudioSource>().PlayOneShot(SPulsa);
		yield return new WaitForSeconds(0.5f);
		StopCoroutine(Regresa());
		Application.LoadLevel("encasa1");
	}
	
	/// <summary>
	/// Enters the exit state; a second Escape press in Update then loads the home scene directly.
	/// </summary>
	void Salir()
	{
		Saliendo=true;
		TAnim=5f;
		AnimaFichasFinal();
		Debug.Log("Saliendo...");
	}

	void OnGUI()
	{
		if(Loading.activeSelf)
			return;

		Marcador.label.fontSize=(int)(35f*scrfactor);
		Marcador.label.normal.textColor=new Color(0f, 0f, 0f);
		GUI.skin=Marcador;
		
		if(Application.isLoadingLevel)
			return;
		// Each label is drawn twice, black and then yellow offset by two scaled pixels, giving a
		// drop shadow.
		if(Aciertos==10 || Saliendo)
		{
			
			GUI.skin.label.fontSize=(int)(80f*scrfactor);
			GUI.skin.label.normal.textColor=new Color(0f, 0f, 0f);
			GUI.Label(new Rect(2f*scrfactor, 2f*scrfactor+Screen.height/3, Screen.width, 80f*scrfactor),"Score "+PuntosPartida.ToString());
			GUI.skin.label.normal.textColor=new Color(1f, 1f, 0f);
			GUI.Label(new Rect(2f*scrfactor, Screen.height/3, Screen.width, 60f*scrfactor),"Score "+PuntosPartida.ToString());
			
			GUI.skin.button.fontSize=(int)(35f*scrfactor);
			if(GUI.Button(new Rect(Screen.width/4, 90f*scrfactor+Screen.height/3, Screen.width/2, 50f*scrfactor), "Play")) 
			{
				StartCoroutine(Recarga());
			}
			
			if(GUI.Button(new Rect(Screen.width/4, 150f*scrfactor+Screen.height/3, Screen.width/2, 50f*scrfactor), "Exit")) 
			{
				StartCoroutine(Regresa());
			}
			
			
		}
		else
		{
			GUI.Label(new Rect(10f*scrfactor, 2f*scrfactor, 150f*scrfactor, 60f*scrfactor), "Level "+Level.ToString());
			GUI.skin.label.normal.textColor=new Color(1f, 1f, 0f);
			GUI.Label(new Rect(8f*scrfactor, 0f, 150f*scrfactor, 60f*scrfactor), "Level "+Level.ToString());
			
			GUI.DrawTexture(new Rect(150f*scrfactor, 2f*scrfactor, 150f*scrfactor, 60f*scrfactor), MarcadorTxt );
			string mostrar=Tiradas.ToString( )+" - "+PuntosPartida.ToString();
			GUI.skin.label.normal.textColor=new Color(0f, 0f, 0f);
			GUI.Label(new Rect(150f*scrfactor, 2f*scrfactor, 150f*scrfactor, 60f*scrfactor), mostrar);
			GUI.skin.label.normal.textColor=new Color(1f, 1f, 0f);
			
			GUI.Label(new Rect(148f*scrfactor, 0f, 150f*scrfactor, 60f*scrfactor), mostrar);
			
			// The clock shows whole seconds since the scene loaded, the same clock the time bonus
			// uses.
			int cron=(int)Time.timeSinceLevelLoad;
			GUI.skin.label.normal.textColor=new Color(0f, 0f, 0f);
			GUI.Label(new Rect(300f*scrfactor, 2f*scrfactor, 100f*scrfactor, 60f*scrfactor), cron.ToString( ));
			GUI.skin.label.normal.textColor=new Color(1f, 1f, 0f);
			GUI.Label(new Rect(298f*scrfactor, 0f, 100f*scrfactor, 60f*scrfactor), cron.ToString( ));
		}
		
	}
	
	
	/// <summary>
	/// Cards are looked up by name and told to fly off; missing ones are skipped, and
	/// DontRequireReceiver avoids an error when an object has no handler.
	/// </summary>
	void AnimaFichasFinal()
	{
		for(int i=1; i<21; i++)
		{
			string fich="Ficha"+i.ToString();
			GameObject fic=GameObject.Find(fich);
			if(fic)
			{
				fic.SendMessage("Finaliza", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Aciertos==10 || Saliendo)
		{
			Fundido.GetComponent<GUITexture>().color=Color.Lerp(Fundido.GetComponent<GUITexture>().color, ColorFunde, 1.2f* Time.deltaTime);
			Gato.transform.position=Vector3.Lerp(Gato.transform.position, new Vector3(0f, 0f, -1.89f), 2f* Time.deltaTime);
		}
		
		// When TAnim crosses zero, the posture flags are cleared once, returning the cat to its
		// default state.
		if(TAnim>0f)
		{
			TAnim-=0.5f*Time.deltaTime;
			if(TAnim<0f)
			{
				TAnim=0f;
				LimpiaPosturas();
			}
		}
		
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(Saliendo)
			{
				Application.LoadLevel("encasa1");
			}
			else
				Salir();
		}
		
		
		// A mismatched pair stays face up for TiempoEspera seconds, then both cards are turned
		// back and the attempt restarts.
		if(Fallo)
		{
			if(Time.time-Tiempo>TiempoEspera)
			{
				Ficha1.SendMessage("Gira");
				Ficha2.SendMessage("Gira");
				Fallo=false;
				Cuenta=0;
			}
		}
		
		// hit is reset each frame so only the frame of a fresh press acts on hitInfo.
		hit=false;
		
		if(Input.GetMouseButtonDown(0))
		{
			Vector3 mp=Input.mousePosition;
			Ray r=Camera.main.ScreenPointToRay(mp);
			hit=Physics.Raycast(r, out hitInfo, 20f);
		}
		
		if(hit)
		{
			
			if(hitInfo.transform.gameObject.name=="Fondo")
			{
				hit=false;
				return;
			}
		
			// A hit on a child named Plane flips nothing. If a mismatch is still showing, it
			// turns that pair back early at a cost of one point, floored at zero.
			if(hitInfo.transform.gameObject.name=="Plane")
			{
				if(Fallo)
				{
					Ficha1.SendMessage("Gira");
					Ficha2.SendMessage("Gira");
					Fallo=false;
					Debug.Log("Fallo");
					Cuenta=0;
					PuntosPartida--;
					if(PuntosPartida<0)
						PuntosPartida=0;
				}
				return;
			}
			
			if(Cuenta<2)
				hitInfo.transform.gameObject.SendMessage("Gira");
			Cuenta++;
			if(Cuenta==1)
			{
				// Clicking a new card while a mismatch is still showing turns that pair back at
				// once and costs one point, never below zero.
				if(Fallo)
				{
					Ficha1.SendMessage("Gira");
					Ficha2.SendMessage("Gira");
					Fallo=false;
					Debug.Log("Fallo");
					PuntosPartida--;
					if(PuntosPartida<0)
						PuntosPartida=0;
				}
				Ficha1=hitInfo.transform.gameObject;
				Ficha2=null;
				GetComponent<AudioSource>().PlayOneShot(SPulsa);
			}
			if(Cuenta==2)
			{
				Ficha2=hitInfo.transform.gameObject;
				
				// Cards match when their Plane children render the same main texture, so the
				// comparison is by texture, not by material.
				Material Plano1= Ficha1.transform.FindChild("Plane").GetComponent<Renderer>().material;
				Material Plano2= Ficha2.transform.FindChild("Plane").GetComponent<Renderer>().material;
				
				// Tiradas counts every completed pair attempt, matched or not, and is shown before
				// the score.
				Tiradas++;
				
				if(Plano1.mainTexture == Plano2.mainTexture)
				{
					Debug.Log("Pareja");
					Ficha1.SendMessage("Bloquea");
					Ficha2.SendMessage("Bloquea");
					Cuenta=0;
					Aciertos++;
					PuntosPartida+=10;
					LimpiaPosturas();
					// Random.Range with ints excludes the upper bound, so one of the four cases is
					// always chosen.
					switch(Random.Range(1, 5))
					{
						case 1:
							anim.SetBool("Punch",true);
							break;
						case 2:
							anim.SetBool("Trepa",true);
							break;
						case 3:
							anim.SetBool("DePie",true);
							break;
						case 4:
							anim.SetBool("Salta",true);
							break;
					}
					
					TAnim=1f;
					
					if(Aciertos>9)
					{
						LimpiaPosturas();
						GetComponent<AudioSource>().PlayOneShot(SGanada);
						// The saved level is read back and incremented here; a missing key reads
						// as 1, as Start shows it.
						int niv=PlayerPrefs.GetInt("Nivel",1);
						niv++;
						PlayerPrefs.SetInt("Nivel", niv);
					
						// Time bonus: finishing at 60 seconds adds 120 points, and finishing after
						// 180 seconds adds none. The round total is then added to the saved
						// points.
						float pdes=180f-Time.timeSinceLevelLoad; //Puntos por tiempo
						if(pdes<0f)
							pdes=0f;
						PuntosPartida+=(int)pdes;
						int pun=PlayerPrefs.GetInt("puntos");
						pun+=PuntosPartida;
						Puntos=pun;
						PlayerPrefs.SetInt("puntos", pun);
						PlayerPrefs.Save();
						anim.SetBool("Juega",true);
						
						GameObject.Find("GooglePlay").GetComponent("MainGui").SendMessage("SubePuntosMemory", PuntosPartida);

						TAnim=5f;
						AnimaFichasFinal();
					}
					else
					{
						GetComponent<AudioSource>().PlayOneShot(SPareja);
					}
				}
				else
				{
					Debug.Log("No Pareja");
					// A mismatch ends the attempt immediately and is timestamped so the delayed
					// turn-back in Update can fire.
					Cuenta=0;
					Fallo=true;
					Tiempo=Time.time;
					GetComponent<AudioSource>().PlayOneShot(SError);
					LimpiaPosturas();
					anim.SetBool("Suplica",true);
					TAnim=0.5f;
				}
			}
		}
	}	
}

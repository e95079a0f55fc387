/*
 * Drives a virtual pet cat in a house scene: it turns taps, microphone loudness and static button
 * flags into animator booleans and a floor target, then steers the cat there and reacts to what it
 * bumps into. Persistent stats live in the static Nivel object. LoadSavedData fills Nivel from
 * PlayerPrefs, SaveDataPlayer writes it back, and two coroutines exchange it with a web service
 * keyed by the device id. FixedUpdate polls buttons, purchases and flies at most once per 0.2
 * seconds. Update runs the camera, timers, eating and the movement state machine. LimpiaPosturas
 * clears the posture flags before most new poses are set.
 */
using UnityEngine;
using System;
using System.Collections;
using Random = UnityEngine.Random;

[Serializable]
public class GatoEnCasa : MonoBehaviour{
	/// <summary>
	/// Full-path hashes of the walk, run and run-jump states; steering compares the current state's
	/// nameHash with them, so the cat turns and slides only while one of these clips plays.
	/// </summary>
	[NonSerialized]
	public static int Anda = Animator.StringToHash("BaseLayer.A_walk");
	[NonSerialized]
	public static int Corre = Animator.StringToHash("BaseLayer.A_run");
	[NonSerialized]
	public static int Corresalta = Animator.StringToHash("BaseLayer.A_corresalta");
	/// <summary>
	/// Filled by the tap raycast in Update and read later in the same frame.
	/// </summary>
	private RaycastHit hitInfo;
	/// <summary>
	/// Current play or tap target; boredom, taps and TocaPelota set it, arrival and several
	/// collisions clear it, and CheckMoscas checks it for the drone jump.
	/// </summary>
	private Transform Objeto;
	/// <summary>
	/// When set, steering now and then re-aims endPoint at this transform, so the cat follows a
	/// rolling toy.
	/// </summary>
	private Transform Pelota;
	public GameObject PanelInfo; 
	public AudioClip beep;
	public AudioClip RonRon;
	public AudioClip RingRing;
	public AudioClip RuidoBoton;
	public GameObject Moscas;
	public AudioClip GatoToca;
	/// <summary>
	/// Time of the last drone jump; CheckMoscas allows another only 5 seconds later.
	/// </summary>
	private float Salta;
	public TextMesh Rotulo;
	public ParticleSystem Particulas;
	public float DuracionParticulas=3f;
	/// <summary>
	/// Whole-second Time.time at which the particle burst began; 0 means no burst, which also lets
	/// the petting reaction start.
	/// </summary>
	private int InicioPart;
	/// <summary>
	/// Counts taps on the cat; thresholds 2, 3 and 5 pick play, belly-up, sulking or climbing, and
	/// it drops to 0 when one of the later reactions fires.
	/// </summary>
	private int contatoques;
	public AudioClip miau1;
	public Animator animator;
	public Transform Gato;
	/// <summary>
	/// Destination on the floor; y is copied from startPoint, not from the target.
	/// </summary>
	private Vector3 endPoint;

	private float startTime;
	private Vector3 startPoint;
	/// <summary>
	/// True while the cat walks to endPoint; the steering block in Update runs only then.
	/// </summary>
	private bool Muevete;
	private float duration=10.0f;

	private Vector3 PosicionInicial;
	
	[NonSerialized]
	public static PlayerLevel Nivel=new PlayerLevel();

	private Vector3 moveDirection;
	private bool EstaEnSuelo;
	/// <summary>
	/// Squared-distance arrival threshold: 0.2 stops within about 0.45 units of endPoint and 0.05
	/// within about 0.22. At 0 the test can never pass, so such runs end only through a collision.
	/// </summary>
	private float DistMinima=0.2f;
	private int TempHastaSentarse = 5;
	/// <summary>
	/// Seconds of rest, counted from TiempoReposo, before an idle cat sits or lies down.
	/// </summary>
	public float seSientaDespuesDe=15;
	/// <summary>
	/// Last moment the cat was steering or was tapped; the idle timers in Update count from it.
	/// </summary>
	private float TiempoReposo;
	/// <summary>
	/// When true, a collision does not end the current walk, so calls toward the camera go on after
	/// bumping into something.
	/// </summary>
	private bool aCasa;
	private bool TocaPared;
	/// <summary>
	/// Name of the last object touched; the idle wander toward the camera does not start while this
	/// is the carpet.
	/// </summary>
	private string hitobject;

	/// <summary>
	/// Set by furniture and boundary contacts, cleared on collision exit or when the floor is
	/// touched.
	/// </summary>
	private bool Colision=false;
	public Texture2D[] Pieles;
	public Renderer rend;
	private bool AComer=false;
	private bool AJugar=false;
	private bool EnHabita=false;
	public AudioClip Bells;
	public Mesh MeshGordo;
	public Mesh MeshNormal;
	public Mesh MeshFlaco;
	private bool Laser=false;
	/// <summary>
	/// Toggles laser mode: the main camera's LineRenderer and the laser ball follow the flag, and
	/// while it is on taps send the cat straight to the hit point. Turning it off restores full
	/// ceiling light only when Halloween is 0, so the dimmed Halloween lighting stays.
	/// </summary>
	public void LaserBtn() {
		Laser=!Laser;
		Camera.main.GetComponent<LineRenderer>().enabled=Laser;
		BolaLaser.SetActive(Laser);
		if (Laser)
			GameObject.Find("luztecho").GetComponent<Light>().intensity=0.4f;
		else if(Halloween==0)
			GameObject.Find("luztecho").GetComponent<Light>().intensity=1;
	}
	public Vector3 Direction;
	private bool EnCocina=false;
	[NonSerialized]
	public static bool EnJardin;
	[NonSerialized]
	public static int ADormir=0;
	/// <summary>
	/// Collision grace timer: while Time.time minus TLibre is below TLibreLimit, both collision
	/// handlers return early. It is often set 2 seconds ahead: TLibre = t+2 with a limit of 1
	/// ignores contacts until t+3.
	/// </summary>
	private float TLibre=0;
	public float TLibreLimit;
	private json jugador;
	private Vector3 CamaraPosIni;
	private Quaternion CamaraRotIni;
	private Quaternion GatoRotIni;
	public Texture2D BotonVolver;
	public Texture2D BotonHabita;
	
	/// <summary>
	/// Time the play pose started; Update clears Juega 5 seconds later.
	/// </summary>
	private float GatoSaltando=0;
	/// <summary>
	/// Boredom clock; 20 seconds after it the cat goes to play with an object chosen for the
	/// current room. Taps and ball throws reset it.
	/// </summary>
	private float TAburrido=0;
	private bool TVis=false;
	/// <summary>
	/// 1 shows ads, 0 hides them; copied into interfaceGato.MuestraPubli every frame.
	/// </summary>
	private int MuestraPubli=1;
	private int Desbloqueo=0;
	/// <summary>
	/// Start time for the one-off reward check in FixedUpdate; set to 0 once that check has run.
	/// </summary>
	private float ContaVid;
	/// <summary>
	/// Shared countdown for eating, the punch after eating and climbing, drained at 5 units per
	/// second; 100 units last 20 seconds.
	/// </summary>
	private float Comiendo;
	private bool EnAlfombra;
	/// <summary>
	/// Start of continuous toy contact; after 4 seconds the pose is reset, and a fresh hit or
	/// leaving the toy clears it.
	/// </summary>
	private float Tparado;
	/// <summary>
	/// Microphone loudness this frame, or 0 when the microphone option is off.
	/// </summary>
	private float voz;
	/// <summary>
	/// Adds reward points; FixedUpdate calls it with the value left in the PuntosGanados
	/// preference.
	/// </summary>
	public void VideoVisto(int px) {
		Nivel.puntos+=px;
	}
	/// <summary>
	/// Argument 10 marks the TV as off, any other value as on. The boredom clock moves back 18
	/// seconds, so the 20-second play check fires about 2 seconds later and picks the TV or the
	/// ball.
	/// </summary>
	public void TeleVisible(int sino) {
		if (sino==10)
			TVis=false;
		else
			TVis=true;
		TAburrido=Time.time-18;
		// Early in the game Time.time-18 is negative; 1 keeps the clock positive, because the
		// boredom check runs only while TAburrido is above 0.
		if (TAburrido<0)
			TAburrido=1;
	}
	public Texture2D[] TexturasSofa;
	public Texture2D[] TexturasAlfombra;
	public Material SofaMat;
	public Material AlfombraMat;
	private int ColorMuebles=0;
	public GameObject OtroGatito;
	public GameObject OtroGatito2;
	public GameObject OtroGatito4;
	/// <summary>
	/// 1 turns on the Halloween kit, dark carpet, themed picture and dimmer ceiling light; it comes
	/// from prefs or from the cloud.
	/// </summary>
	private int Halloween=0;
	public Texture2D AlfombraNegra;
	public Texture2D cuadroperrito;
	public Texture2D cuadroperritohal;
	public Material CuadroMat;
	public GameObject KitHalloween;
	public GameObject Bixo;
	public GameObject[] Gafas;
	public GameObject[] Sombreros;
	public GameObject FondoPant;
	public GameObject CanvasInterface;
	public GameObject BolaLaser;
	public GameObject PanelOscuro;
	private DeviceOrientation hori;
	/// <summary>
	/// Caches the orientation and hides the fade screen and the Bixo object before Start runs.
	/// </summary>
	public void Awake(){
		hori=Input.deviceOrientation;
		FondoPant.SetActive(false);
		Bixo.SetActive(false);
		Laser=false;
	}
	public ParticleSystem Zetas;
	private float ZoomIni=0;
	private float Contador=0;
	public void Start(){
		Contador=0;
		BolaLaser.SetActive(false);
		OtroGatito.SetActive(false);
		OtroGatito2.SetActive(false);
		OtroGatito4.SetActive(false);
		EnJardin=false;
		EnHabita=false;
		// Default textures; LoadSavedData applies them again with the saved colour index.
		SofaMat.mainTexture=TexturasSofa[ColorMuebles];
		AlfombraMat.mainTexture=TexturasAlfombra[ColorMuebles];
		ContaVid=Time.time;

		// This saved camera pose is where the room buttons return to.
		CamaraPosIni=Camera.main.transform.position;
		CamaraRotIni=Camera.main.transform.localRotation;
		CamaraRotIni.z=0;
		// Landscape gets a narrower view. ProcesaCamara rewrites fieldOfView every frame after
		// this.
		if (Input.deviceOrientation==DeviceOrientation.LandscapeLeft || Input.deviceOrientation==DeviceOrientation.LandscapeRight)
			Camera.main.fieldOfView=35;
		else
			Camera.main.fieldOfView=52;
		ZoomIni=Camera.main.fieldOfView;

		animator=(Animator)GetComponent("Animator");
		Anda = Animator.StringToHash("BaseLayer.A_walk");
		Corre = Animator.StringToHash("BaseLayer.A_run");
		// Must run before the ad check and accessory setup below, which read MuestraPubli and
		// Nivel.
		LoadSavedData();
		if (MuestraPubli==0) {
			interfaceGato.MuestraPubli=MuestraPubli;
			GameObject.Find("publicidadadmob").GetComponent("GoogleMobileAdsDemoScript").SendMessage("OcultaTodos");
		}
		interfaceGato.MuestraPubli=MuestraPubli;
		Particulas.enableEmission = false;
		Muevete=false;
		AComer=false;
		PosicionInicial=Gato.position;
		// 0.001 is the floor height the cat is held at everywhere outside the kitchen.
		PosicionInicial.y=.001f;
		GatoRotIni=Gato.localRotation;
		// The coroutine runs until its first yield here. The web reply arrives after Start returns
		// and ends in LoadSavedData, which does not repeat the sleep and accessory setup below.
		StartCoroutine(LeeJugadorNube());
		GameObject obj;
		// A cat saved asleep goes to its sleeping spot and is turned. It is made kinematic so
		// physics does not move it.
		if (Nivel.durmiendo==1){
			LimpiaPosturas();
			GameObject.Find("luztecho").GetComponent<Light>().enabled=false;
			Gato.position=new Vector3(2.499289f,.001f,-2.305367f);
			animator.SetBool("Duerme",true);
			Gato.transform.Rotate(0,-90,0);
			Gato.GetComponent<Rigidbody>().isKinematic=true;
		}
		// Each accessory is shown or hidden from its counter; GameObject.Find returns null for
		// missing or inactive objects, hence the null checks.
		obj=GameObject.Find("collar");
		if (Nivel.collar>0){
			if (obj)
				obj.SetActive(true);
		}
		else		
			if (obj)
				obj.SetActive(false);

		obj=GameObject.Find ("Rascador");
		if (Nivel.rascador>0){
			if (obj)
				obj.SetActive(true);
		}
		else		
			if (obj)
				obj.SetActive(false);

		obj=GameObject.Find ("partyhat");
		if (Nivel.partyhat>0){
			if (obj)
				obj.SetActive (true);
		}
		else
			if (obj)
				obj.SetActive(false);
	
		TAburrido=Time.time;
		
		// otrogatito is a bitmask: bits 1, 2 and 4 each enable one extra kitten, so 5 shows
		// OtroGatito and OtroGatito4.
		if ((Nivel.otrogatito & 1)>0)
			OtroGatito.SetActive(true);
		if ((Nivel.otrogatito & 2)>0)
			OtroGatito2.SetActive(true);
		if ((Nivel.otrogatito & 4)>0)
			OtroGatito4.SetActive(true);

		// Owners of the party hat wear their own, so the Halloween hat shows only when partyhat is
		// 0.
		if (Halloween==1){
			KitHalloween.active=true;
			GameObject.Find("luztecho").GetComponent<Light>().intensity=0.4f;
			AlfombraMat.mainTexture=AlfombraNegra;
			CuadroMat.mainTexture=cuadroperritohal;
			if (Nivel.partyhat==0){
				obj=GameObject.Find("sombrero");
				if (obj)
					obj.active=true;
			}
			else{
				obj=GameObject.Find("sombrero");
				if (obj)
					obj.active=false;
			}
		}
		else{
			KitHalloween.active=false;
			GameObject.Find("luztecho").GetComponent<Light>().intensity=1;
			CuadroMat.mainTexture=cuadroperrito;
			obj=GameObject.Find("sombrero");
			if (obj)
				obj.active=false;
		}
		// The stored choice is 1-based: gafaactual 1 selects Gafas[0], and 0 means none.
		if (Nivel.gafaactual>0 && Nivel.gafas>0)
			Gafas[Nivel.gafaactual-1].SetActive(true);
		if (Nivel.sombreactual>0 && Nivel.partyhat>0)
			Sombreros[Nivel.sombreactual-1].SetActive(true);
		interfaceGato.Desactivado=false;
		if (Nivel.haybixo==1)
			Bixo.SetActive(true);
		else
			Bixo.SetActive(false);
	}

	/// <summary>
	/// Continuous contact: a Peonza contact puts the cat back at Spawn facing yaw 90. Toys push the
	/// cat back and the toy up each physics step, and reset the pose after 4 seconds. Furniture
	/// stops the walk and drops the target.
	/// </summary>
	public bool OnCollisionStay (Collision hit){
		hitobject=hit.gameObject.name;
		if (TLibre>0) {
			if (Time.time-TLibre<TLibreLimit) return true;
			TLibre=0;
		}
		if (hit.gameObject.name == "Peonza")
		{
			// Makes the Spawn object's parent collider a trigger so the cat can be placed inside
			// it.
			GameObject.Find("Spawn").transform.parent.gameObject.GetComponent<Collider>().isTrigger=true;
			transform.position=GameObject.Find("Spawn").transform.position;
			GetComponent<AudioSource>().PlayOneShot(RuidoBoton);
			LimpiaPosturas();
			Gato.rotation=Quaternion.Euler(Gato.eulerAngles.x,90,Gato.eulerAngles.z);
			
		}else{
		if (hit.gameObject.name=="Alfombra")
			EnAlfombra=true;
			
		if (hit.gameObject.name=="TV")
		{
			LimpiaPosturas();
		}else{
		if (hit.gameObject.name == "Pelota"
			|| hit.gameObject.name == "Drone"
			|| hit.gameObject.tag == "Juguete")
		{
			Debug.Log("Tiempo excedido en:"+hit.gameObject.name);
			Vector3 force = Direction.normalized*(-.5f);
			GetComponent<Rigidbody>().AddForce(force, ForceMode.Impulse);
			// Random sideways force: Random.Range(0,10) gives 0 to 9, so x runs from 5 down to -4,
			// with 20 upward.
			hit.gameObject.GetComponent<Rigidbody>().AddForce((5-Random.Range(0,10)), 20, 1);
			Particulas.enableEmission = true;
			InicioPart=(int)Time.time;
			if (Tparado==0) {
				Tparado=Time.time;
				Debug.Log("Tiempo iniciado");
			}
			if (Time.time-Tparado>4) {
				Debug.Log("Tiempo excedido");
				LimpiaPosturas();
			}
		}
		
		if (hit.gameObject.name=="Limite6"){
			EnAlfombra=true;
			LimpiaPosturas();
		}
		// Names are checked against hitobject, which was set from the same contact at the top.
		if (hitobject=="sofa" || hitobject=="mesita" || hit.gameObject.tag=="Mueble")
		{
			Colision=true;
			TocaPared=true;
			LimpiaPosturas();
			
			Debug.Log("Toca limite Stay: "+hitobject);
			Pelota=null;
			Muevete=false;
		}
		}}
		return false;
	}
	
	/// <summary>
	/// First contact: toys get a kick and score. Carpet and floor pin the cat to the ground under
	/// root motion. A requested scratcher visit starts climbing, and names starting with Limi, or
	/// the sofa, abort the walk.
	/// </summary>
	public bool OnCollisionEnter (Collision hit){
		hitobject=hit.gameObject.name;
		if (TLibre>0) {
			if (Time.time-TLibre<TLibreLimit) return true;
			TLibre=0;
		}
		if (hit.gameObject.name=="TV")
		{
			LimpiaPosturas();
			
		}else
		if (hit.gameObject.name == "Pelota" || hit.gameObject.name =="Pelotas"
			|| hit.gameObject.name == "Drone"
			|| hit.gameObject.tag == "Juguete")
		{
			// Kick along the cat's heading; the Stay handler uses the opposite sign to push the
			// cat back.
			Vector3 force = Direction.normalized*.5f;
			Tparado=0;
			hit.gameObject.GetComponent<Rigidbody>().AddForce(force, ForceMode.Impulse);
			// Each toy hit gives 2 points and 1 hunger, with hunger capped at 1000; ActualizaGordo
			// may then switch the body mesh.
			Nivel.puntos=Nivel.puntos+2;
			Nivel.contahambre=Nivel.contahambre+1;
			GetComponent<AudioSource>().PlayOneShot(GatoToca);
			if (Nivel.contahambre>1000) Nivel.contahambre=1000;
			ActualizaGordo();
		}else{
		if (hit.gameObject.name=="Alfombra") {
			EnAlfombra=true;
			animator.applyRootMotion=true;
			Gato.position=new Vector3(Gato.position.x,.001f,Gato.position.z);
			// Freezing Y and rotation keeps physics from lifting or tipping the cat while root
			// motion drives it.
			Gato.GetComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
		}else
			EnAlfombra=false;
		// AJugar is set by tapping the scratcher; on contact the cat climbs for 100 units of
		// Comiendo, which is 20 seconds.
		if (AJugar && hit.gameObject.name=="Rascador")
		{
			LimpiaPosturas();
			Comiendo=100;
			animator.SetBool("Trepa", true);
		}else{
		foreach (ContactPoint contact in hit.contacts) {
        	Debug.DrawRay(contact.point, contact.normal, Color.white);
		}
		
		// While heading for food the remaining checks are skipped, so the walk to the bowl is not
		// cut short.
		if (AComer) return false;
			
		Objeto=null;
		
		// Food and scratcher contacts must not reach the boundary branch below.
		if (hit.gameObject.name=="Comida" || hit.gameObject.name=="Rascador") return false;

		if (hitobject=="Suelo")
		{
			EstaEnSuelo=true;
			Colision=false;
			animator.applyRootMotion=true;
			Gato.position=new Vector3(Gato.position.x,.001f,Gato.position.z);
			Gato.GetComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
			Debug.Log ("Toca suelo");
		}else
		if (hitobject.Length>3)
		if (hitobject.Substring(0,4)=="Limi" || hitobject=="sofa")
		{
			GetComponent<AudioSource>().PlayOneShot(GatoToca);
			Muevete=false;
			EstaEnSuelo=false;
			LimpiaPosturas();
			Colision=true;
			TocaPared=true;
			LimpiaPosturas();
			Debug.Log("Toca limite enter: "+hitobject);
			Pelota=null;
		}}}
		return false;
	}
	/// <summary>
	/// Sets the Dollhouse collider back to solid once the cat leaves it.
	/// </summary>
	public void OnTriggerExit( Collider hit){
		if (hit.gameObject.name=="Dollhouse")
			hit.gameObject.GetComponent<Collider>().isTrigger=false;
	}
	/// <summary>
	/// Clears contact flags, and on every exit writes all stats to PlayerPrefs, so saving follows
	/// physics contacts.
	/// </summary>
	public void OnCollisionExit (Collision hit){
		if (hit.gameObject.name=="Alfombra")
			EnAlfombra=false;
		if (hit.gameObject.name=="Pelotas" || hit.gameObject.name == "Pelota" 
			|| hit.gameObject.name == "Drone"
			|| hit.gameObject.tag == "Juguete")
			Tparado=0;
		
		Colision=false;
		TocaPared=false;
		SaveDataPlayer();
	}
	public void FixedUpdate(){
		if (hori!=Input.deviceOrientation)
			hori=Input.deviceOrientation;
		
		// Time-based throttle: the helpers run at most once per 0.2 seconds, whatever the physics
		// step.
		if (Time.time-Contador>0.2f)
		{
			Contador=Time.time;
			CheckBotones();
			CheckMoscas();
			CheckCompra();
			if (Nivel.durmiendo==0)
				Zetas.enableEmission=false;
			else
				Zetas.enableEmission=true;
		}

		// Five seconds after Start, credits the points left in PuntosGanados once and zeroes the
		// key so they are not counted twice.
		if (ContaVid>0 && Time.time-ContaVid>5) {
			ContaVid=0;
			if (PlayerPrefs.HasKey("PuntosGanados")) {
				if (PlayerPrefs.GetInt("PuntosGanados")>0) {
					VideoVisto(PlayerPrefs.GetInt("PuntosGanados"));
					PlayerPrefs.SetInt("PuntosGanados",0);
				}
			}
		}
		
		// Button flags are handled every physics step, not throttled.
		CheckEstadoBotones();
	}
	private bool GuiVisible=true;
	
	/// <summary>
	/// Per-frame behaviour, in order: camera, height pin, voice, sleep and eating timers, interface
	/// sync, menu handling, idle and boredom, steering, petting and finally the tap. Several early
	/// returns end the frame, so later steps are skipped in those frames.
	/// </summary>
	public void Update (){
		if (interfaceGato.Microfono)
			voz=MicControl.loudness*1;
		else
			voz=0;
		Ray ray=new Ray();
		bool hittest=false;
		ProcesaCamara();
		// In the kitchen the cat stays at counter height and boredom is held off; elsewhere it is
		// pinned to the floor every frame.
		if (EnCocina){
			Gato.position=new Vector3(Gato.position.x,.565f,Gato.position.z);
			TAburrido=Time.time;
		}
		else
			Gato.position=new Vector3(Gato.position.x,.001f,Gato.position.z);
		// Loudness above 0.6 counts as talking. Above 1.1 the cat meows at a pitch equal to the
		// loudness, capped at 1.6. Above 1.2 it also targets the camera, so loudness 1.4 gives
		// pitch 1.4, a meow and a new endPoint.
		if (voz>0.6f)
		{
			if (voz>1.1f)
			{
				GetComponent<AudioSource>().pitch=voz;
				if (GetComponent<AudioSource>().pitch>1.6f)
					GetComponent<AudioSource>().pitch=1.6f;
				// maulla holds the last meow time and resets after 2 seconds, so voice meows come
				// at most once per 2 seconds.
				if (maulla==0 && Nivel.durmiendo==0){
					GetComponent<AudioSource>().Stop();
					GetComponent<AudioSource>().PlayOneShot(miau1);
					maulla=Time.time;
				}
			}
			if (voz>1.2f){
				endPoint.x=Camera.main.transform.position.x;
				DistMinima=0.1f;
				endPoint.z=Camera.main.transform.position.z;
				endPoint.y=startPoint.y;
				Pelota=null;
				aCasa=true;
			}
		}
		else
			tiempohablando=0;
		if (Time.time-maulla>2)
			maulla=0;
		// Completes a sleep request 3 seconds after MandaADormir, once the falling pose has
		// played.
		if (ADormir>0){
			if (Time.time-ADormir>3){
				LimpiaPosturas();
				
				Nivel.durmiendo=1;
				animator.SetBool("Duerme", true);
				SaveDataPlayer();
				ADormir=0;
			}
		}
		// Eating: Comiendo counts down at 5 per second and is shown in the interface. Once it
		// drops below 0 the meal is booked: +5 points, 100 food used (floor 0), hunger -100 (floor
		// 50) and dirt +5. A punch pose with Comiendo 12 lasts 2.4 seconds.
		if (animator.GetBool("Come")==true && EnCocina)
		{
			Debug.Log("Comiendo");
			if (Comiendo>=0){
				Comiendo-=Time.deltaTime*5;
				if (Comiendo>0)
					interfaceGato.juego=(int)Comiendo;
			}
			else
			{
				Debug.Log("No Comiendo");
				AComer=false;
				interfaceGato.juego=0;
				Nivel.puntos=Nivel.puntos+5;
				LimpiaPosturas();
				animator.SetBool("Punch",true);
				Comiendo=12;
				if (GameObject.Find("nivelcomida"))
					GameObject.Find("nivelcomida").SetActive(false);
				Particulas.enableEmission = true;
				InicioPart=(int)Time.time;
				Nivel.comida=Nivel.comida-100;
				if (Nivel.comida<0)
					Nivel.comida=0;
				PlayerPrefs.SetInt("comida",Nivel.comida);
				Nivel.contahambre=Nivel.contahambre-100;
				if (Nivel.contahambre<50)
					Nivel.contahambre=50;
				Nivel.contasucio=Nivel.contasucio+5;
				ActualizaGordo();
			}
		}
		// The punch after a meal; in laser mode Punch is left running.
		if (animator.GetBool("Punch")==true && Laser==false)
		{
			Comiendo-=Time.deltaTime*5;
			if (Comiendo<0){
				interfaceGato.juego=0;
				animator.SetBool("Punch",false);
				Comiendo=0;
				LimpiaPosturas();
			}
		}
		// Scratcher climbing: when the countdown ends it pays 20 points and 1 dirt and switches to
		// play.
		if (animator.GetBool("Trepa")==true && AJugar)
		{
			if (Comiendo>=0){
				Comiendo-=Time.deltaTime*5;
				interfaceGato.juego=(int)Comiendo;
			}
			else
			{
				AJugar=false;
				Nivel.puntos=Nivel.puntos+20;
				LimpiaPosturas();
				animator.SetBool("Juega",true);
				Comiendo=0;
				Nivel.contasucio=Nivel.contasucio+1;
			}
		}
		// With no countdown running, the interface counter shows the points.
		if (Comiendo==0)
			interfaceGato.juego=(int)Nivel.puntos;
		// Copies the stats into the static interface fields each frame.
		interfaceGato.nivel=Nivel.nivel;
		interfaceGato.hambre=Nivel.contahambre;
		interfaceGato.comida=Nivel.comida;
		interfaceGato.sucio=Nivel.contasucio;
		interfaceGato.gordo=Nivel.gordo;
		interfaceGato.durmiendo=Nivel.durmiendo;
		interfaceGato.MuestraPubli=MuestraPubli;
		interfaceGato.MenuPulsado=PanelOscuro.activeSelf;
		if (Nivel.durmiendo!=0)
			animator.SetBool("Duerme",true);
		// While the dark menu panel is open, walking is cancelled. Escape closes whichever panel
		// exists, relights the room unless the cat sleeps, and ends the frame.
		if (PanelOscuro.activeSelf){
			interfaceGato.MenuPulsado=true;
			if (animator.GetBool("Anda") || animator.GetBool("Trota"))
				LimpiaPosturas();
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				interfaceGato.MenuPulsado=false;
				if (GameObject.Find("PanelJuegos2")){
					PanelOscuro.SetActive(false);
					GameObject.Find("PanelJuegos2").GetComponent("CPanel").SendMessage("Muestra",false);
				}
				if (GameObject.Find("PanelTienda2")){
					PanelOscuro.SetActive(false);
					GameObject.Find("PanelTienda2").GetComponent("CPanel").SendMessage("Muestra",false);
				}
				if (Nivel.durmiendo==0)
					GameObject.Find("luztecho").GetComponent<Light>().enabled=true;
				return;
			}
		}
		// With a menu open, the rest of the behaviour, taps and steering included, is skipped.
		if (interfaceGato.MenuPulsado==true) return;
		// Every 91 play actions raise the level, adding 5 dirt and 10 hunger.
		if (Nivel.contajuego>90){
			Nivel.contajuego=0;
			Nivel.nivel=Nivel.nivel+1;
			Nivel.contasucio=Nivel.contasucio+5;
			Nivel.contahambre=Nivel.contahambre+10;
			ActualizaGordo();
		}

		// Escape first leaves a side room by raising its button flag for CheckEstadoBotones; only
		// from the living room does it save and quit.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (EnJardin)
				botonjardin.Pillada=true;
			else if(EnCocina)
				botoncocina.Pillada=true;
			else if(EnHabita)
				botonhabitajuego.Pillada=true;
			else {
				StartCoroutine(GrabaDatosySale());
			}
		}
		if (Input.GetMouseButtonDown(0))
		{
			Vector3 pos=Input.mousePosition;
			ray = Camera.main.ScreenPointToRay(pos);
			// Raycast up to 20 units; the hit is acted on further down, after the idle and
			// steering steps.
			hittest=Physics.Raycast(ray, out hitInfo,20);
			
		}
		if (GatoSaltando>1f){
			if (animator.GetBool("Juega") && (Time.time-GatoSaltando)>5f)
			{
				GatoSaltando=0;
				animator.SetBool("Juega",false);
			}
		}
		// Keeps the cat from sinking below the floor unless the run-jump is active.
		if (!animator.GetBool("Corresalta"))
		{
			if (Gato.position.y<.001f){
				Gato.position=new Vector3(Gato.position.x,.001f,Gato.position.z);
			}
		}
		// After seSientaDespuesDe seconds without steering, an idle cat sits when
		// Random.Range(0,20) is above 8 (11 of 20 values) and otherwise lies down, unless a hand
		// is touching it.
		if (Muevete==false && Nivel.durmiendo==0 && EnCocina==false)
		{
			if (Time.time-seSientaDespuesDe>TiempoReposo)
			{
			if (animator.GetBool("Tumbadito")==false && animator.GetBool("Sentado")==false){
				if (animator.GetBool("Anda")==false && animator.GetBool("Trota")==false){
					if (manotocagato.TocaGato==false){
						LimpiaPosturas();
						TLibre=Time.time+2;
						if (Random.Range(0,20)>8)
							animator.SetBool("Sentado",true);
						else
							animator.SetBool("Tumbadito",true);
					}
				}
			}
			// A finished fall or stand pose becomes sitting one time in five (values 16 to 19),
			// otherwise lying.
			if (animator.GetBool("Cae") || animator.GetBool("DePie")) {
				LimpiaPosturas();
				if (Random.Range(0,20)>15)
					animator.SetBool("Sentado",true);
				else
					animator.SetBool("Tumbadito",true);
			}
			}
			// After 15 seconds of rest off the carpet the cat trots meowing toward the camera;
			// with DistMinima 0 and aCasa set, only a collision handler ends that run.
			if (((Time.time-TiempoReposo)>15) && hitobject!="Alfombra" && Nivel.durmiendo==0 && AComer==false && manotocagato.TocaGato==false){
					TLibre=Time.time+2;
					aCasa=true;
					LimpiaPosturas();
					animator.SetBool("Trota", true);
					Muevete=true;
					Transform tr;
					tr=Camera.main.transform;
					endPoint.x=tr.position.x;
					DistMinima=0;
					endPoint.z=tr.position.z;
					endPoint.y=startPoint.y;
					GetComponent<AudioSource>().pitch=1;
					GetComponent<AudioSource>().Stop();
					GetComponent<AudioSource>().PlayOneShot(miau1);
			}
		}
		// Steering turns the heading toward endPoint at 150 degrees per second (200 when trotting)
		// and moves at 0.22 units per second (0.6 when trotting). Weight scales both: gordo 0
		// multiplies by 0.8 (trot 160 and 0.48), gordo 2 by 1.1 (trot 220 and 0.66).
		if (Muevete==true && Nivel.durmiendo==0 && EnCocina==false)
		{
			// Random.Range(0,10) > 8 holds one frame in ten, so a moving toy is re-aimed at only
			// now and then.
			if (Pelota!=null)
				if (Random.Range(0,10)>8){
					endPoint=Pelota.position;
					endPoint.y=.001f;
				}
			TiempoReposo=Time.time;
			var aimVector = endPoint - Gato.position;
			float degreesPerSecond = 150;
			if (animator.GetBool("Trota")==true)
				degreesPerSecond = 200;
			float SpeedSelec=0.22f;
			
			if (animator.GetBool("Trota"))
				SpeedSelec=0.6f;
			int PesoGato=Nivel.gordo;
			if (PesoGato==0) {
				degreesPerSecond=(int)(degreesPerSecond*0.8f);
				SpeedSelec=SpeedSelec*0.8f;
			} else if (PesoGato==2) {
				degreesPerSecond=(int)(degreesPerSecond*1.1f);
				SpeedSelec=SpeedSelec*1.1f;
			}
			Direction = Vector3.RotateTowards(Gato.forward, aimVector, degreesPerSecond * Mathf.Deg2Rad*Time.deltaTime, 0.0f);
			Direction = Direction.normalized;
			if (animator.GetCurrentAnimatorStateInfo(0).nameHash == Corre || animator.GetCurrentAnimatorStateInfo(0).nameHash == Anda || animator.GetCurrentAnimatorStateInfo(0).nameHash == Corresalta) 
				Gato.rotation = Quaternion.LookRotation(Direction);
			// Zeroes the rotation's x component so steering does not tilt the cat.
			Gato.rotation=new Quaternion(0,Gato.rotation.y,Gato.rotation.z,Gato.rotation.w);
			if (animator.GetCurrentAnimatorStateInfo(0).nameHash == Corre || animator.GetCurrentAnimatorStateInfo(0).nameHash == Anda || animator.GetCurrentAnimatorStateInfo(0).nameHash == Corresalta) 
				Gato.position = Vector3.MoveTowards(Gato.position, endPoint+Direction,SpeedSelec*Time.deltaTime);
			// Stops on arrival or on a collision that is not a call home. In laser mode the cat
			// then punches, and boredom is put off by 2 extra seconds.
			if (((Gato.position-endPoint).sqrMagnitude<DistMinima) || (Colision==true && aCasa==false)){
				Muevete=false;
				LimpiaPosturas();
				if (Laser && animator.GetBool("Punch")==false){
					animator.SetBool("Punch",true);
					TAburrido=Time.time+2;
				}
				Objeto=null;
			}
		}
		// Petting by the hand: belly-up pose, a purr if nothing is playing, and particles. A
		// non-zero InicioPart blocks re-entry until the burst ends.
		if (manotocagato.TocaGato==true && Nivel.durmiendo==0 && InicioPart==0)
		{
			if (animator.GetBool("Panza")==false)
			{
				LimpiaPosturas();
				Muevete=false;
				animator.SetBool("Panza", true);
			}
			if (InicioPart==0) {
				GetComponent<AudioSource>().pitch=1;
				if (GetComponent<AudioSource>().isPlaying==false)
					GetComponent<AudioSource>().PlayOneShot(RonRon);
				Particulas.enableEmission = true;
				InicioPart=(int)Time.time;
			}
		}
		// After DuracionParticulas seconds the burst ends; if the hand is gone, the cat rolls back
		// with the fall pose.
		if (Particulas.enableEmission==true && InicioPart>0 && ((Time.time-InicioPart)>DuracionParticulas))
		{
			Particulas.enableEmission = false;
			if (manotocagato.TocaGato==false)
			{
				LimpiaPosturas();
				animator.SetBool("Cae", true);
			}
			GetComponent<AudioSource>().pitch=1;
			InicioPart=0;
		}
		// Boredom: 20 seconds after TAburrido the cat picks a room-specific target.
		// Random.Range(0,10) > 4 is true for 5 of 10 values, so each option is equally likely. In
		// the living room it goes for the ball, or for the TV when TeleVisible marked it on.
		if (TAburrido>0 && Nivel.durmiendo==0 && EnCocina==false){
			if (Time.time-TAburrido>20){
				TLibre=Time.time;
				if (EnJardin){
					// juega en el jardin
					if (Random.Range(0,10)>4)
						Objeto=GameObject.Find("mushroom_1").transform;
					else
						Objeto=GameObject.Find("Drone").transform;
					DistMinima=0.2f;
				}else if (EnHabita){
					//juega en la habitación
					if (Random.Range(0,10)>4)
						Objeto=GameObject.Find("Clock").transform;
					else
						Objeto=GameObject.Find("Robot").transform;
				}else{
					//juega en el salon
					if (TVis==false){
						Objeto=GameObject.Find("Pelota").transform;
						DistMinima=0;
					}else{
						Objeto=GameObject.Find("TV").transform;
						DistMinima=0.5f;
						TLibre=Time.time+2;
					}
				}
				// Pelota is set too, so steering keeps re-aiming at the target.
				Pelota=Objeto;
				endPoint.x=Objeto.position.x;
				endPoint.z=Objeto.position.z;
				endPoint.y=startPoint.y;
				LimpiaPosturas();
				animator.SetBool("Trota", true);
				TAburrido=Time.time;
				Debug.Log("Tiempo cumplido...");
			}
		}

		
		// Tap handling. A tap resets boredom and cancels eating and the homeward flag; after a
		// recent collision the new walk gets aCasa.
		if (hittest)
		{
			TAburrido=Time.time;
			aCasa=false;
			AComer=false;
			hittest=false;
			Debug.Log("Hit: "+hitInfo.transform.gameObject.name);
			Objeto=hitInfo.transform;
			if (Colision==true) aCasa=true;
			// Tapping the cat itself; taps are ignored while it sleeps.
			if (Objeto.gameObject.name=="Gatito"){
				if (Nivel.durmiendo==1) return;
				Objeto=null;
				contatoques+=1;
				TiempoReposo=Time.time;
				if (EnAlfombra==true)
				{
					if (contatoques>3 && Random.Range(0,10)>7){
						LimpiaPosturas();
						animator.SetBool("Panza", true);
						GetComponent<AudioSource>().pitch=1;
						if (GetComponent<AudioSource>().isPlaying==false)
							GetComponent<AudioSource>().PlayOneShot(RonRon);
						contatoques=0;
						Nivel.contasucio+=1;
					}
					
					if (InicioPart==0) {
						Particulas.enableEmission = true;
						InicioPart=(int)Time.time;
					}
				}
				
				// The second tap starts play, which ends 5 seconds later.
				if (contatoques==2)
				{
					LimpiaPosturas();
					animator.SetBool("Juega", true);
					GatoSaltando=Time.time;
				}
				
				// Past 3 taps, each tap has a 20% chance (8 or 9 of 0 to 9) to sulk: one in ten of
				// those also cries, the rest lie down. Otherwise, past 5 taps it climbs.
				if (contatoques>3 && Random.Range(0,10)>7 && animator.GetBool("Panza")==false)
				{
					contatoques=0;
					LimpiaPosturas();
					Nivel.contasucio+=1;
					if (Random.Range(0,10)>8){
						animator.SetBool("Sentado",true);
						animator.SetBool("LLora",true);
					}
					else{
						LimpiaPosturas();
						animator.SetBool("Tumbadito",true);
					}
				}else if (contatoques>5) {
					contatoques=0;
					LimpiaPosturas();
					animator.SetBool("Trepa", true);
				}
			}else{
				// In the kitchen only food and water respond to taps.
				if (EnCocina && hitInfo.transform.gameObject.name!="Comida" && hitInfo.transform.gameObject.name!="Bebedero") return;
				TLibre=Time.time;
				GetComponent<AudioSource>().pitch=1;
				// Laser mode: beam and ball jump to the hit point and the cat trots there,
				// stopping within about 0.14 units (threshold 0.02).
				if (Laser){
					Camera.main.GetComponent<LineRenderer>().SetPosition(1,hitInfo.point);
					endPoint.x=hitInfo.point.x;
					endPoint.z=hitInfo.point.z;
					endPoint.y=startPoint.y;
					if (BolaLaser.activeSelf)
						BolaLaser.transform.position=hitInfo.point;
					DistMinima=0.02f;
					Pelota=null;
					LimpiaPosturas();
					Muevete=true;
					startPoint=Gato.position;
					animator.SetBool("Trota", true);
					return;
				}else
				if (hitInfo.transform.gameObject.name!="Suelo"){
					if (PanelInfo.activeSelf==false)
					GetComponent<AudioSource>().PlayOneShot(beep);
				}else
				{
					Camera.main.GetComponent<LineRenderer>().SetPosition(1,hitInfo.point);
					endPoint.x=hitInfo.point.x;
					endPoint.z=hitInfo.point.z;
					endPoint.y=startPoint.y;
					DistMinima=0.05f;
					Pelota=null;
					LimpiaPosturas();
					Muevete=true;
					startPoint=Gato.position;
					animator.SetBool("Trota", true);
					return;
				}
				
				if (Nivel.durmiendo==1) return;
				// Tapping the vase only adds 3 dirt.
				if (hitInfo.transform.gameObject.name=="vase_5"){
					Nivel.contasucio=Nivel.contasucio+3;
					return;
				}
				if (Objeto.gameObject.name!="Suelo")
				{
					startPoint=Gato.position;
					
					Muevete=true;
					// Tapping the carpet calls the cat toward the camera, with aCasa set so bumps
					// do not stop it.
					if (hitInfo.transform.gameObject.name=="Alfombra"){
						Transform tr;
						tr=Camera.main.transform;
						endPoint.x=tr.position.x;
						DistMinima=0.1f;
						endPoint.z=tr.position.z;
						endPoint.y=startPoint.y;
						Pelota=null;
						aCasa=true;
						LimpiaPosturas();
						animator.SetBool("Trota", true);
						return;
					}else{
					// Objects under Limites are walls; taps on them are ignored.
					if (hitInfo.transform.parent!=null && hitInfo.transform.parent.gameObject.name=="Limites") return;
						endPoint.x=Objeto.position.x;
						endPoint.z=Objeto.position.z;
						endPoint.y=startPoint.y;
						DistMinima=0.2f;
						Pelota=null;
						// Other kittens: the cat trots over until a collision stops it.
						if (Objeto.gameObject.name=="Gatito2" || Objeto.gameObject.name=="Gatito3" || Objeto.gameObject.name=="Gatito4") {
							DistMinima=0f;
							LimpiaPosturas();
							animator.SetBool("Trota", true);
							return;
						}
						// Food or water: the cat faces the bowl and eats in place, but only with
						// food left and the nivelcomida object present. Comiendo starts at 100, or
						// at the remaining food when less, which is then used up at once.
						if (hitInfo.transform.gameObject.name=="Comida" || hitInfo.transform.gameObject.name=="Bebedero")
						{
							LimpiaPosturas();
							DistMinima=0;
							Gato.LookAt(hitInfo.transform.position);
							AComer=true;
							if (Nivel.comida<1 || !GameObject.Find("nivelcomida")) {
								AComer=false;
								return;
							}
							Comiendo=100;
							if (Nivel.comida<100){
								Comiendo=Nivel.comida;
								Nivel.comida=0;
							}
							animator.SetBool("Come", true);
							return;
						}
						
						if (hitInfo.transform.gameObject.name=="Rascador") {
							DistMinima=0;
							AJugar=true;
							LimpiaPosturas();
							animator.SetBool("Trota", true);
						return;
						}
						if (hitInfo.transform.parent!=null && hitInfo.transform.parent.gameObject.name=="Limites") return;
						// Names starting with Pelot, or Drone, get kicked up with a random
						// sideways force and earn one play point. Gait follows hunger: below 600
						// trot, 601 to 800 walk, above 800 none, and exactly 600 sets none. The
						// length check guards the 5-character Substring.
						if (hitInfo.transform.name.Length>4 && hitInfo.transform.tag!="Juguete")
						if (hitInfo.transform.name.Substring(0,5)=="Pelot" || hitInfo.transform.name=="Drone"){
							if (EnAlfombra){
								GetComponent<AudioSource>().Stop();
								GetComponent<AudioSource>().PlayOneShot(miau1);
							}
							LimpiaPosturas();
							Pelota=hitInfo.transform;
							Pelota.GetComponent<Rigidbody>().AddForce((5-Random.Range(0,10)), 50, 1);
							DistMinima=0;
							Nivel.contajuego=Nivel.contajuego+1;
							LimpiaPosturas();
							if (Nivel.contahambre<600)
								animator.SetBool("Trota", true);
							else if (Nivel.contahambre>800)
								LimpiaPosturas();
							else if (Nivel.contahambre>600)
								animator.SetBool("Anda", true);
							return;
						}
						Debug.Log("Hit tag: "+hitInfo.transform.tag);
						// Toys tagged Juguete get the same treatment as balls.
						if (hitInfo.transform.tag=="Juguete"){
							if (EnAlfombra){
								GetComponent<AudioSource>().Stop();
								GetComponent<AudioSource>().PlayOneShot(miau1);
							}
							LimpiaPosturas();
							Pelota=hitInfo.transform;
							Pelota.GetComponent<Rigidbody>().AddForce((5-Random.Range(0,10)), 50, 1);
							DistMinima=0;
							Nivel.contajuego=Nivel.contajuego+1;
							LimpiaPosturas();
							if (Nivel.contahambre<600)
								animator.SetBool("Trota", true);
							else if (Nivel.contahambre>800)
								LimpiaPosturas();
							else if (Nivel.contahambre>600)
								animator.SetBool("Anda", true);
							return;
						}
						
						// Any other object: the cat walks to it.
						LimpiaPosturas();
						animator.SetBool("Anda", true);
					}
				}
			}
		}	
		// Second particle timeout, reached only when the earlier one did not fire, as with
		// InicioPart 0; it ends with the ring sound.
		if (Particulas.enableEmission==true && ((Time.time-InicioPart)>DuracionParticulas))
		{
			
			Particulas.enableEmission = false;
			GetComponent<AudioSource>().pitch=1;
				GetComponent<AudioSource>().PlayOneShot(RingRing);
			InicioPart=0;
		}
	}

	/// <summary>
	/// Toggles sleep, switching laser mode off first. An awake cat with no request pending gets
	/// lights out, the fall pose and a kinematic body, and ADormir records the time for Update to
	/// finish 3 seconds later. Otherwise it wakes the cat or cancels the pending request, and
	/// restores physics outside the kitchen.
	/// </summary>
	public void MandaADormir() {
		if (Laser)
			LaserBtn();
		if (Nivel.durmiendo==0 && ADormir==0) {
			GameObject.Find("luztecho").GetComponent<Light>().enabled=false;
			LimpiaPosturas();
			ADormir=(int)Time.time;
			animator.SetBool("Cae", true);
			SaveDataPlayer();
			Gato.GetComponent<Rigidbody>().isKinematic=true;
		}else{
			Nivel.durmiendo=0;
			GameObject.Find("luztecho").GetComponent<Light>().enabled=true;
			ADormir=0;
			if (EnCocina==false)
				Gato.GetComponent<Rigidbody>().isKinematic=false;
		}
	}
	/// <summary>
	/// Sets 16 posture booleans to false, so the next SetBool alone decides the pose.
	/// </summary>
	public void LimpiaPosturas() {
		animator.SetBool("Anda",false);
		animator.SetBool("Sentado",false);
		animator.SetBool("Cae",false);
		animator.SetBool("Juega",false);
		animator.SetBool("Trota",false);
		animator.SetBool("Come",false);
		animator.SetBool("DePie",false);
		animator.SetBool("LLora",false);
		animator.SetBool("Duerme",false);
		animator.SetBool("Punch",false);
		animator.SetBool("Suplica",false);
		animator.SetBool("Trepa",false);
		animator.SetBool("Panza",false);
		animator.SetBool("Salta",false);
		animator.SetBool("Corresalta",false);
		animator.SetBool("Tumbadito",false);
	}
	/// <summary>
	/// Plays the beep at normal pitch and waits 0.8 seconds so it is heard before the scene
	/// changes.
	/// </summary>
	public IEnumerator OpenLevel(string level){
		GetComponent<AudioSource>().pitch=1;
		GetComponent<AudioSource>().PlayOneShot(beep);
		yield return new WaitForSeconds(.8f);
		Application.LoadLevel(level);
	}
	
	/// <summary>
	/// Rebuilds state from PlayerPrefs. Missing keys keep current values, except a few that default
	/// to 0 or 1. It then applies the result to the scene: furniture colour, Halloween look, music,
	/// dirt and skin, age, size and the name label. LeeJugadorNube also calls it to apply cloud
	/// data.
	/// </summary>
	public void LoadSavedData (){
		if (PlayerPrefs.HasKey("nivel"))
			Nivel.nivel=PlayerPrefs.GetInt("nivel");
		
		if (PlayerPrefs.HasKey("contacansa"))
			Nivel.contacansa=PlayerPrefs.GetInt("contacansa");
		
		if (PlayerPrefs.HasKey("contahambre"))
			Nivel.contahambre=PlayerPrefs.GetInt("contahambre");
		
		if (PlayerPrefs.HasKey("contasucio"))
			Nivel.contasucio=PlayerPrefs.GetInt("contasucio");
		
		if (PlayerPrefs.HasKey("nombre"))
			Nivel.nombre=PlayerPrefs.GetString("nombre");
		
		if (PlayerPrefs.HasKey("piel"))
			Nivel.piel=PlayerPrefs.GetInt("piel");
		
		if (PlayerPrefs.HasKey("durmiendo"))
			Nivel.durmiendo=PlayerPrefs.GetInt("durmiendo");
		
		if (PlayerPrefs.HasKey("collar"))
			Nivel.collar=PlayerPrefs.GetInt("collar");

		if (PlayerPrefs.HasKey("rascador"))
			Nivel.rascador=PlayerPrefs.GetInt("rascador");

		if (PlayerPrefs.HasKey("comida"))
			Nivel.comida=PlayerPrefs.GetInt("comida");

		if (PlayerPrefs.HasKey("Halloween"))
			Halloween=PlayerPrefs.GetInt("Halloween");

		if (PlayerPrefs.HasKey("microfono"))
			interfaceGato.Microfono=(PlayerPrefs.GetInt("microfono")==1?true:false);

		if (PlayerPrefs.HasKey("MuestraPubli"))
			MuestraPubli=PlayerPrefs.GetInt("MuestraPubli");
		else
			MuestraPubli=1;

		if (PlayerPrefs.HasKey("Desbloq"))
			Desbloqueo=PlayerPrefs.GetInt("Desbloq");
		// Desbloqueo 1 or 555 opens the garden and bedroom and turns ads off.
		if (Desbloqueo==1 || Desbloqueo==555) {
			PlayerPrefs.SetInt("Jardin",1);
			PlayerPrefs.SetInt("Habita",1);
			PlayerPrefs.SetInt("MuestraPubli",0);
			MuestraPubli=0;
		}

		if (PlayerPrefs.HasKey("OtroGatito"))
			Nivel.otrogatito=PlayerPrefs.GetInt("OtroGatito");
		else
			Nivel.otrogatito=0;

		if (PlayerPrefs.HasKey("partyhat"))
			Nivel.partyhat=PlayerPrefs.GetInt("partyhat");
		else
			Nivel.partyhat=0;

		if (PlayerPrefs.HasKey("gafas"))
			Nivel.gafas=PlayerPrefs.GetInt("gafas");
		else
			Nivel.gafas=0;
		if (PlayerPrefs.HasKey("Bixo"))
			Nivel.haybixo=PlayerPrefs.GetInt("Bixo");
		else
			Nivel.haybixo=0;
		if (PlayerPrefs.HasKey("gafaactual"))
			Nivel.gafaactual=PlayerPrefs.GetInt("gafaactual");
		else
			Nivel.gafaactual=0;
		if (PlayerPrefs.HasKey("sombreactual"))
			Nivel.sombreactual=PlayerPrefs.GetInt("sombreactual");
		else
			Nivel.sombreactual=0;
		
		ColorMuebles=0;
		if (PlayerPrefs.HasKey("ColorMuebles"))
			ColorMuebles=PlayerPrefs.GetInt("ColorMuebles");
		// Only indexes 0 to 3 are accepted for the furniture texture arrays.
		if (ColorMuebles>3 || ColorMuebles<0)
			ColorMuebles=0;
		
		SofaMat.mainTexture=TexturasSofa[ColorMuebles];
		AlfombraMat.mainTexture=TexturasAlfombra[ColorMuebles];
		
		if (Halloween==1){
			KitHalloween.active=true;
			GameObject.Find("luztecho").GetComponent<Light>().intensity=0.4f;
			AlfombraMat.mainTexture=AlfombraNegra;
			CuadroMat.mainTexture=cuadroperritohal;
		}else{
			KitHalloween.active=false;
			GameObject.Find("luztecho").GetComponent<Light>().intensity=1;
			CuadroMat.mainTexture=cuadroperrito;
		}
		
		if (Nivel.comida>10)
			GameObject.Find("nivelcomida").SetActive(true);
		
		
		// musica defaults to 1, which unmutes; the source is the kitnavidad object when present,
		// otherwise lampara-pie.
		int musica=1;
		if (PlayerPrefs.HasKey("musica"))
			musica=PlayerPrefs.GetInt("musica");

		if (PlayerPrefs.HasKey("puntos")) 
			Nivel.puntos=PlayerPrefs.GetInt("puntos");
		else
			Nivel.puntos=200;
		
		if (GameObject.Find("kitnavidad")){
			if (musica==1)
				GameObject.Find("kitnavidad").GetComponent<AudioSource>().mute=false;
			else
				GameObject.Find("kitnavidad").GetComponent<AudioSource>().mute=true;
		}
		else{
			if (musica==1)
				GameObject.Find("lampara-pie").GetComponent<AudioSource>().mute=false;
			else
				GameObject.Find("lampara-pie").GetComponent<AudioSource>().mute=true;
		}
		
		// A skin index above 2 counts as dirty; making the cat dirty adds 3 to a clean index.
		Nivel.sucio=false;
		if (Nivel.piel>2)
			Nivel.sucio=true;
		
		// Seconds since the Unix epoch, the same scale as ultimahora and nacimiento.
		DateTime uct = new DateTime(1970, 1, 1, 0, 0, 0,  System.DateTimeKind.Utc);
		
		double Segundos=(DateTime.UtcNow-uct).TotalSeconds;
		if (PlayerPrefs.HasKey("ultimahora"))
			if ((Segundos-PlayerPrefs.GetInt("ultimahora")>36000)){
				Nivel.sucio=true;
				Nivel.contasucio=99;
				if (Nivel.piel<3)
					Nivel.piel=Nivel.piel+3;
			}
		if (Nivel.contasucio>90 && Nivel.sucio==false){
			Nivel.sucio=true;
			if (Nivel.piel<3)
				Nivel.piel=Nivel.piel+3;
		}
		
		// Skins 0 to 5 come from Pieles by index; the GatoRosa option overrides with Pieles[6]
		// when clean or [7] when dirty.
		if (Nivel.piel>-1 && Nivel.piel<6)
			rend.material.mainTexture=Pieles[Nivel.piel];
		if (PlayerPrefs.HasKey("GatoRosa") && PlayerPrefs.GetInt("GatoRosa")==1)
			if (Nivel.sucio)
				rend.material.mainTexture=Pieles[7];
			else
				rend.material.mainTexture=Pieles[6];
		
		int d;
		// First run only: SkinDisponibles gets the bit of the current skin pair, where 0 or 3
		// gives 1, 1 or 4 gives 2, and 2 or 5 gives 4.
		if (!PlayerPrefs.HasKey("SkinDisponibles")){
 		d=0; //Solo una Skin predeterminada
		if (Nivel.piel==0 || Nivel.piel==3)
			d=1;
		if (Nivel.piel==1 || Nivel.piel==4)
			d=2;
		if (Nivel.piel==2 || Nivel.piel==5)
			d=4;
		PlayerPrefs.SetInt("SkinDisponibles",d);
		}
		if (PlayerPrefs.HasKey("nacimiento"))
			Nivel.nacimiento=PlayerPrefs.GetInt("nacimiento");
		else
			Nivel.nacimiento=0;
		if (Nivel.nacimiento>0){
			// Whole days since nacimiento. Every fifth day raises the level once, and DiasVida
			// records the day already counted. A cat 432000 seconds old is 5 days and gains a
			// level if DiasVida was not 5.
			Nivel.diasvida=(int)Mathf.Floor((float)((Segundos-Nivel.nacimiento)/(60*60*24)));//1 dia por dias
			if ((Nivel.diasvida%5==0) && Nivel.diasvida>0 && PlayerPrefs.GetInt("DiasVida")!=Nivel.diasvida)
				Nivel.nivel=Nivel.nivel+1;
			interfaceGato.dias=Nivel.diasvida;
			Debug.Log("Dias vida: "+Nivel.diasvida);
			PlayerPrefs.SetInt("DiasVida",Nivel.diasvida);
		} else{
			DateTime uct1 = new DateTime(1970, 1, 1, 0, 0, 0,  System.DateTimeKind.Utc);
			
			double c = (DateTime.UtcNow - uct1).TotalSeconds;
			PlayerPrefs.SetInt("nacimiento",(int)c);
			Debug.Log("Nacimiento: "+c);
			Nivel.nacimiento=(long)c;
			PlayerPrefs.SetInt("DiasVida",0);

		}
		interfaceGato.mensaje=-1;
		if (Nivel.sucio==true)
			interfaceGato.mensaje=0;
		ActualizaGordo();
		
		// Size grows with age: mult = 2.2 × days / 1800, capped at 0.3, a value reached at about
		// 246 days. Height and length scale by 1+mult, width by 1+mult/2. At 100 days, mult is
		// 0.122, giving 1.061 wide and 1.122 tall and long.
		float mult=2.2f*Nivel.diasvida/1800f;
		Debug.Log("factor de tamaño:"+mult.ToString());
		if (mult>0.3f)
			mult=0.3f;
		if (mult<0)
			mult=0;
		float mineje=1f;
		mineje=mineje+(mult*0.5f);
		Gato.transform.localScale=new Vector3(mineje,Gato.transform.localScale.y,Gato.transform.localScale.z);
		mineje=1f+mult;
		Gato.transform.localScale=new Vector3(Gato.transform.localScale.x,mineje,Gato.transform.localScale.z);
		mineje=1f+mult;
		Gato.transform.localScale=new Vector3(Gato.transform.localScale.x,Gato.transform.localScale.y,mineje);
		PlayerPrefs.SetFloat("factor",mult);
		Rotulo.text=Nivel.nombre;
	}
	
	/// <summary>
	/// Writes the stats to PlayerPrefs without PlayerPrefs.Save; GrabaDatosySale does the explicit
	/// flush. ultimahora, used by the 10-hour dirt rule, is written only when the clock is past
	/// nacimiento.
	/// </summary>
	public void SaveDataPlayer (){
		PlayerPrefs.SetInt("nivel", Nivel.nivel);
		PlayerPrefs.SetInt("contacansa", Nivel.contacansa);
		PlayerPrefs.SetInt("contahambre", Nivel.contahambre);
		PlayerPrefs.SetInt("contasucio", Nivel.contasucio);
		PlayerPrefs.SetString("nombre", Nivel.nombre);
		PlayerPrefs.SetInt("piel", Nivel.piel);
		PlayerPrefs.SetInt("durmiendo", Nivel.durmiendo);
		PlayerPrefs.SetInt("collar", Nivel.collar);
		PlayerPrefs.SetInt("comida", Nivel.comida);
		PlayerPrefs.SetInt("rascador", Nivel.rascador);
		PlayerPrefs.SetInt("puntos", (int)Nivel.puntos);
		PlayerPrefs.SetInt("nacimiento",(int) Nivel.nacimiento);
		PlayerPrefs.SetInt("MuestraPubli",MuestraPubli);
		PlayerPrefs.SetInt("Desbloq",Desbloqueo);
		PlayerPrefs.SetInt("ColorMuebles",ColorMuebles);
		PlayerPrefs.SetInt("Halloween",Halloween);
		PlayerPrefs.SetInt("partyhat",Nivel.partyhat);
		PlayerPrefs.SetInt("gafas",Nivel.gafas);
		PlayerPrefs.SetInt("Bixo",Nivel.haybixo);
		DateTime uct1 = new DateTime(1970, 1, 1, 0, 0, 0,  System.DateTimeKind.Utc);
		
		double c = (DateTime.UtcNow - uct1).TotalSeconds;
		c=Mathf.Floor((float)c);
		if (c>Nivel.nacimiento)
			PlayerPrefs.SetInt("ultimahora",(int)c);
	}
	
	/// <summary>
	/// Maps contahambre to body shape. Below 200: fat mesh, gordo 0, message 1. From 201 to 499:
	/// normal mesh, gordo 1. Above 500: thin mesh, gordo 2, message 2, and the kitchen button
	/// vibrates. Exactly 200 or 500 matches no branch and leaves everything as it was.
	/// </summary>
	public void ActualizaGordo() {
		if (Nivel.contahambre<200){
			((SkinnedMeshRenderer)GetComponentInChildren(typeof(SkinnedMeshRenderer))).sharedMesh=MeshGordo;
			Nivel.gordo=0;
			interfaceGato.mensaje=1;
		} else if (Nivel.contahambre>200 && Nivel.contahambre<500){
			((SkinnedMeshRenderer)GetComponentInChildren(typeof(SkinnedMeshRenderer))).sharedMesh=MeshNormal;
			// Clears messages 1 and 2 but keeps 0, the dirty message set by LoadSavedData.
			if (interfaceGato.mensaje>0)
			interfaceGato.mensaje=-1;
			Nivel.gordo=1;
		} else if (Nivel.contahambre>500){
			((SkinnedMeshRenderer)GetComponentInChildren(typeof(SkinnedMeshRenderer))).sharedMesh=MeshFlaco;
			Nivel.gordo=2;
			interfaceGato.mensaje=2;
			botoncocina.Vibra=true;
		}

	}

	/// <summary>
	/// Exit sequence: hides ads, disables the interface and stops the TV camera. It resets
	/// datosnubeleidos so the next start reads the cloud again. The upload starts without being
	/// awaited. After 0.8 seconds prefs are flushed and nJuego set, a full-screen ad may show, and
	/// after another 0.8 seconds the menu scene loads.
	/// </summary>
	public IEnumerator GrabaDatosySale(){
		FondoPant.SetActive(true);
		GameObject.Find("publicidadadmob").GetComponent("GoogleMobileAdsDemoScript").SendMessage("OcultaTodos");
		interfaceGato.Desactivado=true;
		GameObject.Find("TV").GetComponent("tvsalon").SendMessage("ApagaCamara");
		PlayerPrefs.SetInt("datosnubeleidos",0);
		StartCoroutine(GrabaDatos());
		yield return new WaitForSeconds(.8f);
		PlayerPrefs.SetInt("nJuego",1);
		PlayerPrefs.Save();
		if (MuestraPubli==1)
			GameObject.Find("publicidadadmob").GetComponent("GoogleMobileAdsDemoScript").SendMessage("MuestraCompleto");
		yield return new WaitForSeconds(.8f);
		Application.LoadLevel("menuini");
	}

	/// <summary>
	/// Saves locally, then sends the saved values and the device id as a GET query to the web
	/// service; only the cat name is URL-escaped. Errors are printed and the reply is only logged.
	/// </summary>
	public IEnumerator GrabaDatos(){
		SaveDataPlayer();
		string URL="http://api.example/apis/gatitoz.php?accion=grabajugador&cliente=";
		Debug.Log(URL);
		URL+=SystemInfo.deviceUniqueIdentifier+"&puntos="+PlayerPrefs.GetInt("puntos")
			+"&nombregato="+WWW.EscapeURL(PlayerPrefs.GetString("nombre"))
			+"&nacimiento="+PlayerPrefs.GetInt("nacimiento");
		URL+="&durmiendo="+PlayerPrefs.GetInt("durmiendo")
			+"&nivel="+PlayerPrefs.GetInt("nivel")
			+"&piel="+PlayerPrefs.GetInt("piel");
		URL+="&contasucio="+PlayerPrefs.GetInt("contasucio")
			+"&contahambre="+PlayerPrefs.GetInt("contahambre")
			+"&ultimahora="+PlayerPrefs.GetInt("ultimahora");
		URL+="&diasvida="+Nivel.diasvida
			+"&collar="+PlayerPrefs.GetInt("collar")
			+"&rascador="+PlayerPrefs.GetInt("rascador");
		URL+="&comida="+PlayerPrefs.GetInt("comida")
			+"&gordo="+Nivel.gordo
			+"&version=home003"
			+"&idioma="+Application.systemLanguage;
		URL+="&muestrapubli="+PlayerPrefs.GetInt("MuestraPubli")
			+"&skindisponibles="+PlayerPrefs.GetInt("SkinDisponibles");
		URL+="&colormuebles="+PlayerPrefs.GetInt("ColorMuebles")
			+"&otrogatito="+PlayerPrefs.GetInt("OtroGatito")
			+"&halloween="+Halloween;
		URL+="&gafas="+PlayerPrefs.GetInt("gafas")
			+"&partyhat="+PlayerPrefs.GetInt("partyhat")
			+"&jardin="+PlayerPrefs.GetInt("Jardin");
		URL+="&desbloq="+Desbloqueo
			+"&bixo="+Nivel.haybixo
			+"&habita="+PlayerPrefs.GetInt("Habita");
		Debug.Log(URL);
		WWW w = new WWW (URL);
		yield return w;
		if (w.error!=null){
			print(w.error);
			yield break;
		}
		Debug.Log(w.text);
	}

	/// <summary>
	/// Downloads this device's stored player and overwrites local state, but only when
	/// datosnubeleidos exists and is not 1; without the key it never reads. FAIL, errors or an
	/// empty list change nothing. Most fields go through unguarded int.Parse, so a missing or
	/// non-numeric one throws and ends the coroutine before any pref is written.
	/// </summary>
	public IEnumerator LeeJugadorNube(){
		Debug.Log("intentando leyendo nube ");
		if (PlayerPrefs.HasKey("datosnubeleidos")){
			Debug.Log("PlayerPrefs: "+PlayerPrefs.GetInt("datosnubeleidos"));
			if (PlayerPrefs.GetInt("datosnubeleidos")==1){
				Debug.Log("No leo nube, ya leidos al inicio");
				yield break;
			}
		}else{
			Debug.Log("No leo nube, no hay nada grabado");
			yield break;
		}
		string URL="http://api.example/apis/gatitoz.php?accion=leejugador&cliente="+SystemInfo.deviceUniqueIdentifier;
		Debug.Log("leyendo nube: "+URL);
		WWW w = new WWW (URL);
		yield return w;
		if (w.error!=null){
			print(w.error);
			yield break;
		}
		Debug.Log(w.text);
		if (w.text=="FAIL") yield break;
		jugador=json.fromString(w.text);
		if (jugador.length()==0) yield break;
		Nivel.collar=int.Parse(jugador._get(0).getString("collar"));
		Nivel.comida=int.Parse(jugador._get(0).getString("comida"));
		Nivel.contahambre=int.Parse(jugador._get(0).getString("contahambre"));
		Nivel.contasucio=int.Parse(jugador._get(0).getString("contasucio"));
		Nivel.diasvida=int.Parse(jugador._get(0).getString("diasvida"));
		Nivel.durmiendo=int.Parse(jugador._get(0).getString("durmiendo"));
		Nivel.gordo=int.Parse(jugador._get(0).getString("gordo"));
		Nivel.nacimiento=int.Parse(jugador._get(0).getString("nacimiento"));
		Nivel.nivel=int.Parse(jugador._get(0).getString("nivel"));
		Nivel.puntos=int.Parse(jugador._get(0).getString("puntos"));
		Nivel.rascador=int.Parse(jugador._get(0).getString("rascador"));
		ColorMuebles=int.Parse(jugador._get(0).getString("colormuebles"));
		Halloween=int.Parse(jugador._get(0).getString("halloween"));
		Nivel.otrogatito=int.Parse(jugador._get(0).getString("otrogatito"));
		Nivel.gafas=int.Parse(jugador._get(0).getString("gafas"));
		Nivel.partyhat=int.Parse(jugador._get(0).getString("partyhat"));
		Nivel.haybixo=int.Parse(jugador._get(0).getString("bixo"));
		if (Nivel.diasvida<0)
			Nivel.diasvida=0;
		int skin=int.Parse(jugador._get(0).getString("skindisponibles"));
		int jardin=0;
		try {
			jardin=int.Parse(jugador._get(0).getString("jardin"));
		} catch (Exception) {
			jardin=0;
		}
		int habita=0;
		try {
			habita=int.Parse(jugador._get(0).getString("habita"));
		} catch (Exception) {
			habita=0;
		}
		int MPubli=1;
		if (jugador._get(0).getString("muestrapubli")!=null)
			MPubli=int.Parse(jugador._get(0).getString("muestrapubli"));
		// 555 becomes 1 and is kept over the cloud value.
		if (Desbloqueo==555)
			Desbloqueo=1;
		else {
			try {
				Desbloqueo=int.Parse(jugador._get(0).getString("desbloq"));
			} catch (Exception) {
				Debug.Log("Error leyendo nube");
			}
		}
		// A local unlock outranks the cloud: no ads and both rooms open.
		if (Desbloqueo==1) {
			MPubli=0;
			habita=1;
			jardin=1;
		}
		// The ad object gets a message only when the ad flag actually changes.
		if (MPubli!=MuestraPubli) {
			MuestraPubli=MPubli;
			interfaceGato.MuestraPubli=MuestraPubli;
			if (MPubli==0)
				GameObject.Find("publicidadadmob").GetComponent("GoogleMobileAdsDemoScript").SendMessage("OcultaTodos");
			else
				GameObject.Find("publicidadadmob").GetComponent("GoogleMobileAdsDemoScript").SendMessage("MuestraBanner");
		}
		PlayerPrefs.SetInt("nivel", Nivel.nivel);
		PlayerPrefs.SetInt("contacansa", Nivel.contacansa);
		PlayerPrefs.SetInt("contahambre", Nivel.contahambre);
		PlayerPrefs.SetInt("contasucio", Nivel.contasucio);
		PlayerPrefs.SetString("nombre", Nivel.nombre);
		PlayerPrefs.SetInt("piel", Nivel.piel);
		PlayerPrefs.SetInt("durmiendo", Nivel.durmiendo);
		PlayerPrefs.SetInt("collar", Nivel.collar);
		PlayerPrefs.SetInt("comida", Nivel.comida);
		PlayerPrefs.SetInt("rascador", Nivel.rascador);
		PlayerPrefs.SetInt("puntos", (int)Nivel.puntos);
		PlayerPrefs.SetInt("nacimiento", (int)Nivel.nacimiento);
		PlayerPrefs.SetInt("MuestraPubli", MuestraPubli);
		PlayerPrefs.SetInt("ColorMuebles", ColorMuebles);
		PlayerPrefs.SetInt("partyhat", Nivel.partyhat);
		PlayerPrefs.SetInt("gafas", Nivel.gafas);
		PlayerPrefs.SetInt("datosnubeleidos", 1);
		PlayerPrefs.SetInt("SkinDisponibles", skin);
		// OtroGatito only grows here, so kittens unlocked locally are not lost.
		if (PlayerPrefs.GetInt("OtroGatito")<Nivel.otrogatito)
			PlayerPrefs.SetInt("OtroGatito", Nivel.otrogatito);
		PlayerPrefs.SetInt("Halloween", Halloween);
		PlayerPrefs.SetInt("Jardin", jardin);
		PlayerPrefs.SetInt("Habita", habita);
		PlayerPrefs.SetInt("Desbloq", Desbloqueo);
		PlayerPrefs.SetInt("Bixo", Nivel.haybixo);
		// Applies everything just written to the scene.
		LoadSavedData();
	}

	/// <summary>
	/// Drops the Pelota object at height 1.305 above the cat's x, with a z offset between -0.4 and
	/// 0.72, stops it and sends the cat trotting after it. TLibre ignores collisions for 2 seconds
	/// plus TLibreLimit.
	/// </summary>
	public void TocaPelota(){
		GetComponent<AudioSource>().PlayOneShot(RuidoBoton);
		if (PlayerPrefs.GetInt("KitNavidad")==1)
			GetComponent<AudioSource>().PlayOneShot(Bells);
		if (EnJardin){
			GameObject.Find("Pelota").transform.position=new Vector3(transform.position.x,1.305f,transform.position.z+(Random.Range(-0.4f,0.72f)));
			GameObject.Find("Pelota").GetComponent<Rigidbody>().velocity=new Vector3(0,0,0);

		}else{
			GameObject.Find("Pelota").transform.position=new Vector3(transform.position.x,1.305f,transform.position.z+(Random.Range(-0.4f,0.72f)));
			GameObject.Find("Pelota").GetComponent<Rigidbody>().velocity=new Vector3(0,0,0);
		}
		startPoint=Gato.position;
		endPoint.x=GameObject.Find("Pelota").transform.position.x;
		endPoint.z=GameObject.Find("Pelota").transform.position.z;
		endPoint.y=startPoint.y;
		TAburrido=Time.time;
		DistMinima=0;
		Pelota=GameObject.Find("Pelota").transform;
		Objeto=GameObject.Find("Pelota").transform;
		LimpiaPosturas();
		Muevete=true;
		TLibre=Time.time+2;
		animator.SetBool("Trota", true);
	}
	
	private float maulla;
	private float tiempohablando;
	
	/// <summary>
	/// While chasing the drone in the garden, the cat jumps with an upward impulse of 30 at most
	/// every 5 seconds, and the next 0.2-second poll clears Corresalta. Flies show exactly while
	/// the cat is dirty.
	/// </summary>
	public void CheckMoscas(){
		if (EnJardin){
			if (Objeto!=null){
				if (Objeto.gameObject.name=="Drone"){
					if (animator.GetBool("Corresalta"))
						animator.SetBool("Corresalta",false);
					if (animator.GetBool("Trota"))
						if (Time.time-Salta>5){
							Salta=Time.time;
							Gato.GetComponent<Rigidbody>().AddForce(0,30,0,ForceMode.Impulse);
							animator.SetBool("Corresalta",true);
						}
				}
			}
			}
		
		if (Nivel.sucio){
			if (!Moscas.active)
				Moscas.SetActive(true);
		}
		else{
			if (Moscas.active)
				Moscas.SetActive(false);
		}
	}
	
	/// <summary>
	/// Applies purchase results signalled through interfaceGato.Comprado and the CompraPx pref.
	/// Code 1 adds 50000 points, 3 adds 100000, 4 adds 5000 and 2 takes 50000 back. Each code
	/// resets CompraPx to 0 and saves the points, so it applies once; codes 1, 3 and 2 also report
	/// to the web service.
	/// </summary>
	public void CheckCompra(){
		if (interfaceGato.Comprado==true){
			if (PlayerPrefs.GetInt ("CompraPx")==1) {
				Nivel.puntos=Nivel.puntos+50000;
				PlayerPrefs.SetInt("CompraPx",0);
				PlayerPrefs.SetInt("puntos",(int)Nivel.puntos);
				interfaceGato.Comprado=false;
				GetComponent<AudioSource>().PlayOneShot(beep);
				string URL="http://api.example/apis/gatitoz.php?accion=comprapx&status=OK&cliente="+SystemInfo.deviceUniqueIdentifier+"&orderID=N_HAY";
				Debug.Log(URL);
				WWW w = new WWW (URL);
			}
			if (PlayerPrefs.GetInt ("CompraPx")==3) {
				Nivel.puntos=Nivel.puntos+100000;
				PlayerPrefs.SetInt("CompraPx",0);
				PlayerPrefs.SetInt("puntos",(int)Nivel.puntos);
				interfaceGato.Comprado=false;
				GetComponent<AudioSource>().PlayOneShot(beep);
				string URL="http://api.example/apis/gatitoz.php?accion=comprapx&status=OK&cliente="+SystemInfo.deviceUniqueIdentifier+"&orderID=N_HAY";
				Debug.Log(URL);
				WWW w = new WWW (URL);
			}
			if (PlayerPrefs.GetInt ("CompraPx")==4) {
				Nivel.puntos=Nivel.puntos+5000;
				PlayerPrefs.SetInt("CompraPx",0);
				PlayerPrefs.SetInt("puntos",(int)Nivel.puntos);
				interfaceGato.Comprado=false;
				GetComponent<AudioSource>().PlayOneShot(beep);
			}
			if (PlayerPrefs.GetInt ("CompraPx")==2) {
				Nivel.puntos=Nivel.puntos-50000;
				PlayerPrefs.SetInt("CompraPx",0);
				PlayerPrefs.SetInt("puntos",(int)Nivel.puntos);
				interfaceGato.Comprado=false;
				GetComponent<AudioSource>().PlayOneShot(beep);
				string URL="http://api.example/apis/gatitoz.php?accion=comprapx&status=FAIL&cliente="+SystemInfo.deviceUniqueIdentifier+"&orderID=N_HAY";
				WWW w = new WWW (URL);
			}
			// An unlock stored in Desbloq opens both rooms and turns ads off in prefs, which the
			// next check then applies.
			if (Desbloqueo==0 && PlayerPrefs.GetInt("Desbloq")==1){
				Desbloqueo=1;
				PlayerPrefs.SetInt("MuestraPubli",0);
				PlayerPrefs.SetInt("Jardin",1);
				PlayerPrefs.SetInt("Habita",1);
				interfaceGato.Comprado=false;
			}
			if (PlayerPrefs.GetInt("MuestraPubli",1)==0 && MuestraPubli==1){
				MuestraPubli=0;
				interfaceGato.MuestraPubli=MuestraPubli;
				GameObject.Find("publicidadadmob").GetComponent("GoogleMobileAdsDemoScript").SendMessage("OcultaTodos");
				interfaceGato.Comprado=false;
				
				GetComponent<AudioSource>().PlayOneShot(beep);
				string URL="http://api.example/apis/gatitoz.php?accion=grabapremium&cliente="+SystemInfo.deviceUniqueIdentifier+"&orderID=N_HAY";
				WWW w = new WWW (URL);
				
			}
		}
	}
	/// <summary>
	/// Keeps GuiVisible as the inverse of interfaceGato.MenuPulsado.
	/// </summary>
	public void CheckBotones() {
		if (interfaceGato.MenuPulsado){
			if (GuiVisible==true)
				GuiVisible=false;
		}
		else
			if (GuiVisible==false)
				GuiVisible=true;
	}
	public float psde=0;
	/// <summary>
	/// Turns the camera toward the cat at 4 degrees per second on the horizontal plane, with pitch
	/// 3, roll 0 and yaw clamped to 298 to 340. The zoom offset psde eases toward 10 while the zoom
	/// button is held. Field of view is a room base minus the squared distance minus psde: 3 units
	/// away in the living room without zoom gives 50 - 9 = 41. Asleep it stays at 40.
	/// </summary>
	public void ProcesaCamara() {
		float psi=0;
		Vector3 aimVector = Gato.position - Camera.main.transform.position;
		Vector3 direction = Vector3.RotateTowards(Camera.main.transform.forward, aimVector, 4 * Mathf.Deg2Rad*Time.deltaTime, 0.0f);
		direction = direction.normalized;
		direction.y=0;
		Camera.main.transform.rotation = Quaternion.LookRotation(direction);
		Camera.main.transform.eulerAngles=new Vector3(3,Camera.main.transform.eulerAngles.y,Camera.main.transform.eulerAngles.z);
		Camera.main.transform.eulerAngles=new Vector3(Camera.main.transform.eulerAngles.x,Camera.main.transform.eulerAngles.y,0);
		if (Camera.main.transform.rotation.eulerAngles.y<298)
			Camera.main.transform.eulerAngles=new Vector3(Camera.main.transform.eulerAngles.x,298,Camera.main.transform.eulerAngles.z);
		if (Camera.main.transform.rotation.eulerAngles.y>340)
			Camera.main.transform.eulerAngles=new Vector3(Camera.main.transform.eulerAngles.x,340,Camera.main.transform.eulerAngles.z);
		if (botonzoom.Pillada)
			psi=10;
		else
			psi=0;
		psde=Mathf.Lerp(psde,psi,Time.deltaTime*1.2f);
		if (Nivel.durmiendo==1)
			Camera.main.fieldOfView=40;
		else if (EnCocina)
			Camera.main.fieldOfView=30-aimVector.sqrMagnitude-psde;
		else if (EnHabita)
			Camera.main.fieldOfView=45-aimVector.sqrMagnitude-psde;
		else
			Camera.main.fieldOfView=50-aimVector.sqrMagnitude-psde;
		
	}
	/// <summary>
	/// Consumes one-shot button flags, each reset when handled. The garden and bedroom buttons
	/// toggle: entering moves camera, cat and visible kittens into that room, and leaving returns
	/// them to the saved start pose.
	/// </summary>
	public void CheckEstadoBotones() {
		if (botonzzz.Pillada){
			GetComponent<AudioSource>().PlayOneShot(RuidoBoton);
			botonzzz.Pillada=false;
			MandaADormir();
		}
		if (botonjardin.Pillada){
			GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().PlayOneShot(RuidoBoton);
			EnHabita=false;
			EnCocina=false;
			botonjardin.Pillada=false;
			if (Nivel.durmiendo==0)
				LimpiaPosturas();
			if (EnJardin==false){
				Camera.main.transform.position=new Vector3(-5.7f,0.19f,-2.996974f);
				Gato.position=new Vector3(-6.35f,.001f,-2.54f);
				if (OtroGatito.active==true) {
					OtroGatito.transform.position=new Vector3(-6.0f,OtroGatito.transform.position.y,OtroGatito.transform.position.z);
				}
				if (OtroGatito2.active==true) {
					OtroGatito2.transform.position=new Vector3(-6.0f,OtroGatito2.transform.position.y,OtroGatito2.transform.position.z);
				}
				if (OtroGatito4.active==true) {
					OtroGatito4.transform.position=new Vector3(-6.0f,OtroGatito4.transform.position.y,OtroGatito4.transform.position.z);
				}
				// GameObject.Find returns null for a missing or inactive Birds object, so the
				// check avoids touching its emitter then.
				if (GameObject.Find("Birds"))
					GameObject.Find("Birds").GetComponent<ParticleEmitter>().emit=true;
				EnJardin=true;
			}else{
				Camera.main.transform.position=CamaraPosIni;
				Camera.main.transform.rotation=CamaraRotIni;
				Camera.main.fieldOfView=50;
				Gato.position=PosicionInicial;
				GameObject.Find("luztecho").GetComponent<Light>().intensity=1;

				Gato.position=new Vector3(Gato.position.x,.001f,Gato.position.z);
				EnJardin=false;
				if (OtroGatito.active==true) {
					OtroGatito.transform.position=new Vector3(2.38f,OtroGatito.transform.position.y,OtroGatito.transform.position.z);
				}
				if (OtroGatito2.active==true) {
					OtroGatito2.transform.position=new Vector3(2.15f,OtroGatito2.transform.position.y,OtroGatito2.transform.position.z);
				}
				if (OtroGatito4.active==true) {
					OtroGatito4.transform.position=new Vector3(2.04f,OtroGatito4.transform.position.y,OtroGatito4.transform.position.z);
				}
			}
			}
		if (botonhabitajuego.Pillada){
			GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().PlayOneShot(RuidoBoton);
			EnJardin=false;
			EnCocina=false;
			botonhabitajuego.Pillada=false;
			if (Nivel.durmiendo==0)
				LimpiaPosturas();

			if (EnHabita==false){
				Camera.main.transform.position=new Vector3(10.91f,0.19f,-2.996974f);
				Gato.position=new Vector3(10.6f,.001f,-2.54f);
				if (OtroGatito.active==true) {
					OtroGatito.transform.position=new Vector3(10.38f,OtroGatito.transform.position.y,OtroGatito.transform.position.z);
				}
				if (OtroGatito2.active==true) {
					OtroGatito2.transform.position=new Vector3(11f,OtroGatito2.transform.position.y,OtroGatito2.transform.position.z);
				}
				if (OtroGatito4.active==true) {
					OtroGatito4.transform.position=new Vector3(9f,OtroGatito4.transform.position.y,OtroGatito4.transform.position.z);
				}
				EnHabita=true;
				GameObject.Find("luztecho").GetComponent<Light>().intensity=0.7f;

			}else{
				Camera.main.transform.position=CamaraPosIni;
				Camera.main.transform.rotation=CamaraRotIni;
				Camera.main.fieldOfView=50;
				Gato.position=PosicionInicial;
				Gato.position=new Vector3(Gato.position.x,.001f,Gato.position.z);
				EnHabita=false;
				if (OtroGatito.active==true) {
					OtroGatito.transform.position=new Vector3(2.38f,OtroGatito.transform.position.y,OtroGatito.transform.position.z);
				}
				if (OtroGatito2.active==true) {
					OtroGatito2.transform.position=new Vector3(2.15f,OtroGatito2.transform.position.y,OtroGatito2.transform.position.z);
				}
				if (OtroGatito4.active==true) {
					OtroGatito4.transform.position=new Vector3(2.25f,OtroGatito4.transform.position.y,OtroGatito4.transform.position.z);
				}
				GameObject.Find("luztecho").GetComponent<Light>().intensity=1;
			}
		}
		// Entering the kitchen holds the cat kinematic on the counter, lifts Limite7 out of play
		// and borrows Camara2's pose. Leaving undoes these, stops eating, and restores physics
		// only if the cat is awake.
		if (botoncocina.Pillada){
			GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().PlayOneShot(RuidoBoton);
			EnHabita=false;
			EnJardin=false;
			botoncocina.Vibra=false;
			botoncocina.Pillada=false;
			if (EnCocina==false){
				Gato.GetComponent<Rigidbody>().isKinematic=true;
				Muevete=false;
				Transform limite=GameObject.Find("Limite7").transform;
				// y 200 moves this boundary out of play while in the kitchen; leaving puts it back
				// at 0.3.
				limite.position=new Vector3(limite.position.x,200,limite.position.z);
				Camera.main.transform.position=GameObject.Find ("Camara2").transform.position;
				Camera.main.transform.rotation=GameObject.Find ("Camara2").transform.rotation;
				Gato.position=new Vector3(-2.01f,.565f,-0.2209f);
				Gato.LookAt(Camera.main.transform.position);
				Gato.localRotation=GatoRotIni;
				Gato.rotation=new Quaternion(0,Gato.rotation.y,Gato.rotation.z,Gato.rotation.w);
				EnCocina=true;
				Camera.main.fieldOfView=20;
				LimpiaPosturas();
				GameObject.Find("luztecho").GetComponent<Light>().intensity=1;
			}else{
				EnCocina=false;
				Gato.position=PosicionInicial;
				Gato.position=new Vector3(Gato.position.x,.001f,Gato.position.z);
				GameObject.Find("luztecho").GetComponent<Light>().intensity=1;
				Camera.main.transform.position=CamaraPosIni;
				Camera.main.transform.rotation=CamaraRotIni;
				Camera.main.fieldOfView=50;
				Gato.rotation=new Quaternion(0,Gato.rotation.y,Gato.rotation.z,Gato.rotation.w);
				Gato.localRotation=GatoRotIni;
				Transform limite=GameObject.Find("Limite7").transform;
				limite.position=new Vector3(limite.position.x,.3f,limite.position.z);
				animator.SetBool("Come", false);
				Comiendo=0;
				animator.applyRootMotion=true;
				Gato.position=new Vector3(Gato.position.x,.001f,Gato.position.z);
				if (Nivel.durmiendo==0)
					Gato.GetComponent<Rigidbody>().isKinematic=false;
				Gato.GetComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
			}
		}
	}
}

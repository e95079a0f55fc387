/*
 * Runs a spider forward for at most ten seconds. Squashing it with Chafada leaves a stain,
 * flattens it and reports 2 to the GameManager's SpiderMuerto. Escaping past x -20.5 or timing out
 * reports -1 instead.
 */
using UnityEngine;

public class animaspider : MonoBehaviour {
	
	private Animation anim;
	private float speed;
	private bool Muerta;
	public GameObject Mancha;
	private float direc;
	private float TiempoVida;
	public AudioClip Pisado;
	
	public void Chafada(){
		if(Muerta)return;
		
		
		GetComponent<AudioSource>().PlayOneShot(Pisado);
		//poner la mancha
		GameObject M = (GameObject) Instantiate(Mancha,transform.position,transform.rotation);
		// A spider of scale 1 gives a stain of scale 0.7 and a flattened body 0.91 wide and 0.05
		// tall.
		M.transform.Rotate(0,180,0);
		//achatarlo
		Vector3 V = transform.localScale;
		V *= 0.7f;
		M.transform.localScale = V;
		V *= 1.3f;
		V.y=0.05f;
		transform.localScale = V;
		
		//avisar a game manager de que se ha muerto
		GameObject.Find("GameManager").GetComponent("manager").SendMessage("SpiderMuerto",2);
		//eliminar en 10 segundos
		Destroy(M,10);
		//eliminar en medio segundo
		Destroy(gameObject,0.5f);
		AjustaVel(0.1f);
		Muerta=true;
	}
	
	void Start () {
		speed = Random.Range(0.03f,0.08f);
		transform.localScale *= Random.Range(0.15f,0.35f);
		Muerta=false;
		// Half the spiders drift sideways at 0.1 or -0.1 per second, and the rest keep direc at
		// zero.
		if(Random.Range(0,10)>4){
			if(Random.Range(0,10)>4){
				direc = 0.1f;
			}else{
				direc = -0.1f;
			}
		}
		
		AjustaVel(speed);
		TiempoVida = Time.time;
	}
	
	private void AjustaVel(float vel){
		anim = GetComponent<Animation>();
		foreach (AnimationState state in anim) {
			// Speeds of 0.03 to 0.08 give clip speeds of 2.4 to 6.4.
			state.speed = 80*vel;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(((transform.position.x<-20.5f) || (Time.time-TiempoVida>10)) && !Muerta){
			GameObject.Find("GameManager").GetComponent("manager").SendMessage("SpiderMuerto",-1);
			Destroy(gameObject);
			Muerta =true;
			
		}
		//mueve a la araña
		if(!Muerta)transform.Translate(direc*Time.deltaTime,0,speed*5*Time.deltaTime);
	}
}

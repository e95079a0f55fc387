/*
 * Swims a fish forward and steers it toward InterfacePrin.Destino, at 1.5 times its start speed,
 * whenever Destino is non-zero. It turns away while touching a collider and now and then spins,
 * and its animation speed follows vel.
 */
using UnityEngine;

public class ai_pez : MonoBehaviour {
	
	public Animation anim;
	public float vel=0.5f;
	private float vel_ini;
	private bool rota;
	private int conta;
	
	void  OnCollisionEnter ( Collision hit  ){
		rota = true;
	}
	
	void  OnCollisionExit ( Collision hit  ){
		rota = false;
	}
	
	void Start () {
		vel_ini = vel;
		AjustaVel(vel);
	}
	
	// Update is called once per frame
	void Update () {	
		Quaternion N = transform.rotation;
		N.x = 0;
		transform.rotation = Quaternion.Lerp(transform.rotation,N, 0.5f*Time.deltaTime);
		
		//de vez en cuando hace un giro aleatorio de 360
		if(Mathf.FloorToInt(Time.timeSinceLevelLoad)%5==0){
			conta++;
			if(conta>5 && Random.Range(0,20)>18){
				transform.Rotate(0,1000*vel*Time.deltaTime,0);
				conta = 0;
			}
		}
		
		Vector3 Destino = InterfacePrin.Destino;
		Vector3 Objetivo = Destino - transform.position;
		Vector3 newDir = Vector3.RotateTowards(transform.forward, Objetivo, 20*vel*Time.deltaTime, 0.0f);
	    newDir = newDir.normalized;
		
		if(rota){
			transform.Rotate(0,200*vel*Time.deltaTime,0);
		}
		
		// At vel 0.5 this moves 0.125 units per second, or 0.1875 while chasing a target.
		transform.Translate(0,0,vel/4*Time.deltaTime);
		if(Destino==Vector3.zero){
		    transform.rotation = Quaternion.LookRotation(transform.forward);
			if(vel != vel_ini){
				vel = vel_ini;
				AjustaVel(vel);
			}
		}else{
			transform.rotation = Quaternion.LookRotation(newDir);
			if(vel != vel_ini*1.5f){
				vel = vel_ini*1.5f;
				AjustaVel(vel);
			}
		}
	}
	
	private void AjustaVel(float vel){
		anim = GetComponent<Animation>();
		foreach (AnimationState state in anim) {
            state.speed = vel;
        }
	}
}

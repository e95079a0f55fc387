/*
 * Pulses this object's scale. Each frame multiplies localScale up until x passes Cantidad, then
 * down until x falls below 1.
 */
using UnityEngine;

public class botonvibra : MonoBehaviour {

public Transform Btn;
private Vector3 tamini;
private bool hincha = true;
public float Cantidad=1.1f;

	// Use this for initialization
	void Start () {
		Btn = this.transform;
		tamini = Btn.localScale;
		
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 escalados=Btn.localScale;
		float escalaincr;
		if(hincha){
			// The growth rate is 3.6/(Cantidad*20) per second. With Cantidad 1.1 that is about
			// 0.164, roughly 16% per second.
			escalaincr=(1+((3.6f/(Cantidad*20))*Time.deltaTime));
			escalados*=(escalaincr);
			
			if(escalados.x>Cantidad){
				hincha=false;
			}
		}
		else{
			escalaincr=(1-((3.6f/(Cantidad*20))*Time.deltaTime));
			escalados*=(escalaincr);
		
			if(escalados.x<1){
				hincha=true;
			}
		}
		Btn.localScale=(escalados);
	   
	}
}

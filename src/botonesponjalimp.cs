/*
 * Drags the sponge with the pointer between BotonPulsado and SoltamosBoton, and SoltamosBoton puts
 * it back where it started.
 */
using UnityEngine;


public class botonesponjalimp : MonoBehaviour {
	private bool Pillada;
	private Vector3 PosOrig ;
	private RaycastHit hitInfo;
	private bool Primero;
	// Use this for initialization
	
	void Start () {
		PosOrig = transform.position;
		Primero = false;
	}
	
	public void BotonPulsado(){
		Pillada = true;
	}
	
	public void SoltamosBoton(){
		if(Pillada){
			Pillada = false;
			Primero = false;
			transform.position = PosOrig;
		}
	}
	
	// Update is called once per frame
	void Update () {
		bool Tocado=false;
		if(Pillada){
			Vector3 posx = transform.position;
			// Screen pixel coordinates are used directly as the position.
			posx.x = Input.mousePosition.x;
			posx.y = Input.mousePosition.y;			
			transform.position = posx;
		
			Ray Rayo;
			Rayo = Camera.main.ScreenPointToRay(Input.mousePosition);
			// On each frame the button is held, a ray of up to 50 units from the main camera that
			// hits TapaFrontal sends LimpiaTapa to the interface object.
			Tocado = Physics.Raycast(Rayo,out hitInfo,50);
			if(Tocado){
				if(hitInfo.transform.name == "TapaFrontal"){
						GameObject.Find("interface").GetComponent<InterfacePrin>().SendMessage("LimpiaTapa");
				}
			}
		}
	}
}

/*
 * Toggles a faucet when it is tapped: opening plays an animation and enables particles and sound,
 * and the NivelAgua object slowly rises to its starting height, after which the faucet closes
 * itself and a button is shown.
 */
using UnityEngine;

[System.Serializable]
public class animagrifo : MonoBehaviour 
{
	private float nivelAgua;
	private bool abierto=false;
	public ParticleSystem Particulas;
	public GUITexture texturabtn;
	public GameObject ConoInfo;
	// Use this for initialization
	void Start ()
 	{
		GetComponent<Animation>().CrossFade("cierragrifo");
		// NivelAgua's scene height becomes the fill target, and then the object drops to -0.009 so
		// it starts empty.
		nivelAgua=GameObject.Find("NivelAgua").transform.position.y;
		Vector3 posAgua=GameObject.Find("NivelAgua").transform.position;
		posAgua.y=-0.009f;
		GameObject.Find("NivelAgua").transform.position=posAgua;
		transform.GetComponent<AudioSource>().mute=true;
	}
	
	 void Update()
	{
		RaycastHit hit = new RaycastHit();
		Vector3 position;
		Ray ray;
		
		if(Input.GetMouseButtonDown(0))
		{
   			 Debug.Log("Mouse is down");
			 position = Input.mousePosition;
			 ray = Camera.main.ScreenPointToRay (position);
	 		 // Only colliders within 50 units of the camera count.
	 		 if(Physics.Raycast(ray, out hit, 50))
			 {
				if (hit.transform!=null)
					if (hit.transform.gameObject.name=="grifo")
				  {
				   // Opening waits for any running animation to end; closing does not.
				   if (abierto==false&&GetComponent<Animation>().isPlaying==false)
				   {
					    GetComponent<Animation>().CrossFade("abregrifo");
						abierto=true;
						Particulas.enableEmission=true; 
						transform.GetComponent<AudioSource>().mute=false;
						ConoInfo.SetActive(false);
				   }
   					else
					{
						
						GetComponent<Animation>().CrossFade("cierragrifo");
						abierto=false;
						Particulas.enableEmission=false;
						transform.GetComponent<AudioSource>().mute=true;
					}
				  }
   		}
	   }
		
	   if (abierto==true)
	   {
		   if (nivelAgua>GameObject.Find("NivelAgua").transform.position.y)
		   {	
				Vector3 posAgua=GameObject.Find("NivelAgua").transform.position;
				// Rises 0.002 units per second, so going from -0.009 to a target of 0.001 takes
				// about five seconds.
				posAgua.y=GameObject.Find("NivelAgua").transform.position.y+Time.deltaTime*0.002f;
				GameObject.Find("NivelAgua").transform.position=posAgua;
		   }
		   else
	   		{
				
				// Runs on the first frame the target is reached; clearing abierto makes it run
				// once.
				texturabtn.enabled=true;
				abierto=false;
				GetComponent<Animation>().CrossFade("cierragrifo");
				Particulas.enableEmission=false;
				transform.GetComponent<AudioSource>().mute=true;
				
				
				
			}
		
		}
	
	}
	
	void abregrifo()
	{
		GetComponent<Animation>().CrossFade("abregrifo");

	}
}

/*
 * Spins the object about Y at 50 degrees/s, with random 250 degrees/s bursts that end after 10 s
 * and start at least 15 s apart.
 */
using UnityEngine;
	
[System.Serializable]
public class ControlCubo : MonoBehaviour {

	private bool acelera;
	
	private int tiempo;
		
	
	public void Start () {
	
		tiempo = (int)Time.time;

	}
	
	public void Update () {
	
		if (acelera==true)
			if(Time.time - tiempo > 10)
				acelera = false;
		
		// Integer Random.Range(0,1000) gives 0–999, so 19 values in 1000 pass each frame.
		if (Random.Range(0,1000)>980)
			
			if(!acelera)
				if(Time.time - tiempo > 15)
				{	
					acelera = true;
					tiempo = (int)Time.time;
				}
		int vel = 50;
		
		if(acelera == true)
			vel = 250;

        transform.Rotate(0, vel * Time.deltaTime, 0);

	}
	
}

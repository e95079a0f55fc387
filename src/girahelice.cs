/*
 * Spins the object about y at 8000 degrees per second, scaled by frame time.
 */
using UnityEngine;

public class girahelice : MonoBehaviour {


	public void Start () {
	
	}


	public void Update () {

        transform.Rotate(0, Time.deltaTime * 8000, 0);


	}
}

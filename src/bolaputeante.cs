/*
 * Holds a ball still until the camera's Z floors to 7, then lets gravity act; once the ball drifts
 * more than 2.5 units along Z from its start, it is moved back and held still again.
 */
using UnityEngine;

[System.Serializable]
public class bolaputeante : MonoBehaviour 
{
	
	private Vector3 posini;
	// Use this for initialization
	void Start () 
	{
		posini=transform.position;
		this.GetComponent<Rigidbody>().useGravity=false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Mathf.Floor(Camera.main.transform.position.z)==7)
			this.GetComponent<Rigidbody>().useGravity=true;
		if (Mathf.Abs(this.transform.position.z-posini.z)>2.5f)
		{ 
			transform.position=posini;
			this.GetComponent<Rigidbody>().velocity=Vector3.zero;
			this.GetComponent<Rigidbody>().useGravity=false;
		}
	}
}

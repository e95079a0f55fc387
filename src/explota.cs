/*
 * Plays an explosion with a one-second effect when the player hits this barrel, or a thud when
 * anything else hits it.
 */
using UnityEngine;

public class explota : MonoBehaviour {

	public GameObject explo;
	public AudioClip SExplo;
	public AudioClip golpe;
	private bool vez;
	
	void  OnCollisionEnter ( Collision hit  ){
		// Collisions in the first two seconds after the level loads, and collisions with other
		// barrels, are ignored.
		if(Time.timeSinceLevelLoad<2)return;
		Debug.Log(hit.gameObject.tag);
		if(hit.gameObject.tag=="Barriles")return;
		if(vez)return;
		if(hit.gameObject.tag=="Player"){
			GetComponent<AudioSource>().PlayOneShot(SExplo);
			Object ex = Instantiate(explo,transform.position, transform.rotation);
			Destroy(ex,1.0f);
			vez=true;
		}else{
			GetComponent<AudioSource>().PlayOneShot(golpe);
		}
	}
	
	// Use this for initialization
	void Start () {
		vez=false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

/*
 * On the first contact with a Player-tagged collider, spawns Effect, plays audio, sends
 * PointsToAdd to the interface, then hides and removes itself.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
	
	public int PointsToAdd = 1;
	public GameObject Effect;
	
	private bool com;

	
	void Start () {
		com = false;
	}
	

	
	void OnTriggerEnter (Collider hit) {
		// The flag stops a second overlap from scoring again before destruction.
		if(com){return;}
		if(hit.gameObject.tag!="Player"){return;}
		com=true;

		Instantiate(this.Effect, transform.position, transform.rotation);
		base.GetComponent<AudioSource>().Play();
		GameObject.Find("Interface").GetComponent<interfacejog>().SendMessage("RecibeMoneda",PointsToAdd);
		base.GetComponent<SpriteRenderer>().enabled=false;
		Destroy(gameObject,0.9f);

	}

}

/*
 * Drives a skeleton's Animator from physics contacts: the cat touching it causes an attack, a push
 * and a sound, while balls or a lingering cat cause a jump.
 */
using UnityEngine;

[System.Serializable]
public class esqueleto : MonoBehaviour
 {
	public Animator animator;
	public AudioClip sonido;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	
	void OnCollisionEnter(Collision hit)
 	{
		
		// Names must match exactly; the cat needs a Rigidbody and this object an AudioSource.
		if (hit.gameObject.name=="Gatito"||hit.gameObject.name=="Gatito2")
		{
		animator.SetBool("Attack",true);
		hit.gameObject.GetComponent<Rigidbody>().AddForce(0.2f, 0,0.5f);		
		this.GetComponent<AudioSource>().PlayOneShot(sonido);
		}
		 if (hit.gameObject.name=="Pelota"||hit.gameObject.name=="Pelotas") 
			animator.SetBool("Jump",true);
		 
		 

	
	}
	
	
	
	/// <summary>
	/// Runs every physics step while contact lasts, so the impulse repeats and keeps pushing the
	/// cat.
	/// </summary>
	void OnCollisionStay(Collision hit)
 	{
		if (hit.gameObject.name=="Gatito")
		{
		animator.SetBool("Jump",true);
    	hit.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(1,0,1),ForceMode.Impulse);		
		}
		 

	
	}
	// Update is called once per frame
	void Update ()
 	{
		
	}
}

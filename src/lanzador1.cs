/*
 * Fires fireworks shells, one per Dispara call. Each shell launches from FirePoint with a flash,
 * short-lived sparks, a random mass and a slight random offset. The launcher drops two units on
 * each shot, and Update eases it back to its start position as recoil.
 */
using UnityEngine;
using UnityEngine.UI;

public class lanzador1 : MonoBehaviour {
	public GameObject Carcasa;
	public Transform FirePoint;
	public GameObject ExploDisp;
	public GameObject Chispas;
	public AudioClip Disp;
	Vector3 posini;
	public Text Contador;
	int Conta=100;
	public GameObject Info;
	public void Dispara()
	{
		// Conta starts at 100, and the call that brings it to 0 fires nothing but shows Info, so
		// 99 shells fire in total.
		if(Conta==0)
			return;
		Conta--;
		Contador.text=Conta.ToString();
		if(Conta==0)
		{
			Info.SetActive(true);
			Contador.text="00";
			return;
		}
		GetComponent<AudioSource>().PlayOneShot(Disp);
		
		Instantiate(ExploDisp, FirePoint.position, FirePoint.rotation);
		
		GameObject chispa=(GameObject)Instantiate(Chispas, FirePoint.position, FirePoint.rotation );
		Destroy(chispa, 0.2f);
		
		GameObject projectile = (GameObject)Instantiate (Carcasa, FirePoint.position, FirePoint.rotation );
		Vector3 ex=Vector3.zero;
		ex.x=Random.Range(-0.1f, 0.1f);
		ex.y=Random.Range(-0.01f, 0.01f);
		ex.z=Random.Range(-0.01f, 0.01f);


		transform.Translate(new Vector3(0f, -2f, 0f));

		// The same 1000-unit force moves a heavier shell less, so a mass of 1.5 flies slower than
		// 0.9, varying the bursts' height.
		projectile.GetComponent<Rigidbody>().mass=Random.Range(0.9f, 1.5f);
		projectile.GetComponent<Rigidbody>().AddForce( (FirePoint.forward+ex) * 1000f);
	}
	
	void Start () {
		posini=transform.position;
		Conta=100;
		Info.SetActive(false);
	}


	
	// Update is called once per frame
	void Update () {
		Vector3 posd=Vector3.Lerp(transform.position, posini, Time.deltaTime*50f);;
		transform.position=posd;
	}
}

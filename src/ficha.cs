/*
 * Controls one memory-game card: it flips face up or back when told, stops responding once locked,
 * and flies off the board when the round ends, all three driven by messages from the game manager.
 * Each frame Update runs one motion. The end-of-round escape overrides everything; otherwise the
 * flip or unflip easing runs, and while no flip is in progress the card wobbles slowly around its
 * resting rotation.
 */
using UnityEngine;

public class ficha : MonoBehaviour {
	bool sentido=false;
	Quaternion inic;
	Quaternion Posgiro;
	
	bool Girado;
	Vector3 Posini;
	bool Girando;
	bool Bloqueada;
	
	
	bool Final;
	float VelEscape;
	Vector3 DestinoFinal;
	// Use this for initialization
	void Start () {

		// Turning the card over at start leaves it face down, and the resulting rotation is stored
		// as the rest pose that unflipping eases back to.
		transform.Rotate(new Vector3(0f, 180f, 180f));
		inic= transform.localRotation;
		Girado=false;
		Posini = transform.position;
		Girando=false;
		Bloqueada=false;
		Final=false;
	}

	public void Bloquea()
	{
		Bloqueada=true;
	}

	public void Finaliza()
	{
		VelEscape=Random.Range(0.5f, 3f);
		DestinoFinal= new Vector3(Random.Range(-8, 8), 11f, Random.Range(-5, 5));
		Final=true;
	}

	public void Gira()
	{
		// Once a matched pair is locked, further clicks cannot turn it back.
		if(Bloqueada)
			return;

		if(Girado)
		{
			Girado=false;
			Girando=true;
		}
		else
		{
			Posgiro.Set(0f, 180f, 0f, 0f);
			Vector3 pos=transform.position;
			pos.y=-0.15f;
			transform.position=pos;
			Girado=true;
			Girando=true;
		}
	}

	// Update is called once per frame
	void Update () {
		if(Final)
		{
			transform.position=Vector3.Lerp(transform.position, DestinoFinal, VelEscape* Time.deltaTime);
			transform.Rotate(0f, 0f,  50*Time.deltaTime);
			return;
		}

		if(Girado)
		{
			transform.position=Vector3.Lerp(transform.position, Posini, 10f* Time.deltaTime);
			transform.localRotation=Quaternion.Lerp(transform.localRotation, Posgiro, 0.1f* Time.deltaTime);
		}
		else
		{
			if(Girando)
			{
				transform.localRotation=Quaternion.Lerp(transform.localRotation, inic, 8f* Time.deltaTime);
				// Girando clears only when Quaternion equality with the rest pose holds, and that
				// gates the wobble below.
				if(transform.localRotation==inic)
					Girando=false;
			}
		}

		if(!Girando)
		{
			Quaternion inc = transform.localRotation;
			if(!sentido)
			{
				inc.x += 0.05f* Time.deltaTime;
				transform.localRotation= inc;
				// The x component swings 0.04 either side of its rest value at 0.05 per second,
				// reversing at each bound.
				if(inc.x>0.04f+inic.x)
					sentido=true;
			}
			else
			{
				inc.x -= 0.05f* Time.deltaTime;
				transform.localRotation= inc;
				if(inc.x<inic.x-0.04f)
					sentido=false;
			}
		}
	}
}

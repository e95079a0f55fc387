/*
 * Anda puts the horse back at its start position and turns on the "Anda" animator flag. Update
 * then moves it along its local z axis at 0.8 units per second until its world z drops below 1.66.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class caballo : UnityEngine.MonoBehaviour
{
	public Animator anim;

	private Vector3 Pos;

	public virtual void Anda()
	{
		transform.position = Pos;
		anim.SetBool("Anda", true);
	}

	public virtual void Start()
	{
		Pos = transform.position;
		anim.SetBool("Anda", false);
	}

	public virtual void Update()
	{
		if (anim.GetBool("Anda") == true)
		{
			transform.Translate(0, 0, 0.8f * Time.deltaTime);

			if (transform.position.z < 1.66f)
				anim.SetBool("Anda", false);
		}
	}
}

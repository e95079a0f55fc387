/*
 * Each press flips the shared zoom flag and shows the unlocked sprite while zoom is on; Start
 * turns the flag off again.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class botonzoom : MonoBehaviour
{
	public static bool Pillada;
	public Sprite ImagenLock;
	public Sprite ImagenUnLock;

	public UnityEngine.UI.Image Imagen;

	public virtual void BotonZoomPulsado()
	{
		Pillada = !Pillada;

		if (Pillada)
			Imagen.sprite = ImagenUnLock;
		else
			Imagen.sprite = ImagenLock;
	}

	public virtual void Start()
	{
		Pillada = false;
	}

	public virtual void Update()
	{
	}
}

using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class botonzoom : MonoBehaviour
{
	public static object Pillada;
	public Sprite ImagenLock;
	public Sprite ImagenUnLock;

	public UnityEngine.UI.Image Imagen;

	public virtual void BotonZoomPulsado()
	{
		Pillada = !(Pillada is bool && (bool)Pillada);

		if (object.Equals(Pillada, true))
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

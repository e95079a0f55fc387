/*
 * Shows a lock or unlock sprite from the saved "Habita" preference and handles presses on it.
 * Pressing while unlocked sets the shared Pillada flag; pressing while locked clears it and asks
 * the Purchaser component on the TIENDAGOOGLE object to run CompraHabita.
 */
using UnityEngine;

using System;
using Boo.Lang;

[Serializable]
public class botonhabitajuego : UnityEngine.MonoBehaviour
{
	public static bool Pillada;

	public Sprite ImagenLock;
	public Sprite ImagenUnLock;
	public Sprite ImagenRetorno;

	public UnityEngine.UI.Image Imagen;

	public virtual void PulsaBoton()
	{
		if (Imagen.sprite == ImagenUnLock)
			Pillada = true;
		else
		{
			Pillada = false;
			GameObject.Find("TIENDAGOOGLE").GetComponent("Purchaser").SendMessage("CompraHabita");
		}

		// The preference is read again after the purchase request, so the sprite changes only if
		// "Habita" is already 1 by then.
		if (Imagen.sprite == ImagenLock)
			if (PlayerPrefs.GetInt("Habita") == 1)
				Imagen.sprite = ImagenUnLock;
	}

	public virtual void Start()
	{
		Pillada = false;

		if (PlayerPrefs.HasKey("Habita"))
			if (PlayerPrefs.GetInt("Habita") == 1)
				Imagen.sprite = ImagenUnLock;
			else
				Imagen.sprite = ImagenLock;
		else
		{
			Imagen.sprite = ImagenLock;
			// A missing key is written as 0, so later reads of "Habita" find a stored value.
			PlayerPrefs.SetInt("Habita", 0);
		}
	}

	public virtual void Update()
	{
	}
}

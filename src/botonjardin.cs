/*
 * Shows a lock or unlock sprite from the saved "Jardin" preference. Pressing while unlocked sends
 * ReiniciaPos to the Drone object's vueladron component and sets the shared Pillada flag. Pressing
 * while locked clears the flag and asks Purchaser to run CompraJardin.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class botonjardin : UnityEngine.MonoBehaviour
{
	public static bool Pillada;

	public Sprite ImagenLock;
	public Sprite ImagenUnLock;

	public UnityEngine.UI.Image Imagen;

	public virtual void BotonPulsadoJardin()
	{
		if (Imagen.sprite == ImagenUnLock)
		{
			GameObject.Find("Drone").GetComponent("vueladron").SendMessage("ReiniciaPos");
			Pillada = true;
		}
		else
		{
			Pillada = false;
			GameObject.Find("TIENDAGOOGLE").GetComponent("Purchaser").SendMessage("CompraJardin");
		}

		// The flag is checked again after the purchase request, so the sprite unlocks only if
		// "Jardin" already reads 1.
		if (Imagen.sprite == ImagenLock)
			if (PlayerPrefs.GetInt("Jardin") == 1)
				Imagen.sprite = ImagenUnLock;
	}

	public virtual void Start()
	{
		Pillada = false;
		if (PlayerPrefs.HasKey("Jardin"))
			if (PlayerPrefs.GetInt("Jardin") == 1)
				Imagen.sprite = ImagenUnLock;
			else
				Imagen.sprite = ImagenLock;
		else
		{
			Imagen.sprite = ImagenLock;
			PlayerPrefs.SetInt("Jardin", 0);
		}
	}

	public virtual void Update()
	{
	}
}

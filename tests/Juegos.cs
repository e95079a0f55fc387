// Test helper: the objects the mini-games' scripts look up, and presses on what OnGUI drew.
using System.Linq;
using UnityEngine;

public static class Juegos
{
	/// <summary>Presses the centre of the rect where the last frame's OnGUI drew the text, for one frame.</summary>
	public static void Pulsa(string texto)
	{
		Rect r = Engine.GuiTexts.Last(t => t.Key == texto).Value;
		Engine.PressMouse(r.x + r.width / 2, Screen.height - (r.y + r.height / 2));
		Engine.Frame();
		Engine.ReleaseMouse();
	}

	/// <summary>Balls Out ("minigolf").</summary>
	public static GatoMinigolf Minigolf()
	{
		GameObject camara = Escenas.Objeto("Camara", 2, 1.5f, -3);
		camara.tag = "MainCamera";
		camara.transform.rotation = Quaternion.Euler(25, 0, 0);
		var cam = camara.AddComponent<Camera>();
		camara.AddComponent<AudioSource>();
		Escenas.Objeto("Luz").AddComponent<Light>();
		Escenas.Caja(Escenas.Objeto("Suelo", 2.5f, -0.05f, 2.5f), 6, 0.1f, 6);
		GameObject pelota = Escenas.Caja(Escenas.Objeto("Pelota01", 2.5f, 0.1f, 2.5f), 0.2f, 0.2f, 0.2f);
		pelota.AddComponent<Rigidbody>();
		GameObject gatito = Escenas.Caja(Escenas.Objeto("Gatito", 2, 0.001f, 1), 0.15f, 0.2f, 0.35f);
		gatito.AddComponent<Animator>();
		var juego = gatito.AddComponent<GatoMinigolf>();
		juego.Camara = cam;
		juego.mallagato = gatito.AddComponent<Renderer>();
		juego.Pieles = new Texture2D[7];
		juego.Loading = Escenas.Objeto("Loading");
		juego.Loading.SetActive(false);
		return juego;
	}
}

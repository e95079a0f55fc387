// The host: plays the menu, types NAME, picks kitten KITTEN (0 to 2), presses Play, shows the home
// screen for three seconds, then leaves with Escape.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>Runs frames in real time, so that the server's answers come as they would in the game.</summary>
	static bool CorreHasta(string escena, float segundos)
	{
		for (float t = 0; t < segundos && Application.loadedLevelName != escena; t += Time.deltaTime)
		{
			Engine.Frame();
			System.Threading.Thread.Sleep(16);
		}
		return Application.loadedLevelName == escena;
	}

	public static int Main(string[] args)
	{
		int gato;
		if (args.Length != 2 || !int.TryParse(args[1], out gato) || gato < 0 || gato > 2)
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- NAME KITTEN(0-2)");
			return 2;
		}
		Escenas.Registra();
		Engine.Load("menuini");
		Engine.Frame();
		var play = GameObject.Find("botonplay").GetComponent<botonplay>();
		play.Nombre.text = args[0];
		play.Biseles[gato].SetActive(true);
		play.Juega();
		if (!CorreHasta("encasa1", 10))
		{
			GameObject aviso = GameObject.Find("InfoMsg");
			Console.Error.WriteLine("the menu did not load encasa1" + (aviso ? ": " + aviso.GetComponent<Text>().text : ""));
			return 1;
		}
		CorreHasta("", 3);
		Console.WriteLine("Scene: " + Application.loadedLevelName);
		var ui = GameObject.Find("Interface").GetComponent<interfaceGato>();
		Console.WriteLine("Nivel " + ui.Nivel.text + ", Dias " + ui.Dias.text + ", Suciedad " + ui.Suciedad.text + ", Energia " + ui.Energia.text
			+ ", Comida " + ui.Comida.text + ", Px " + ui.Dinero.text);
		Console.WriteLine("Saved: nombre " + PlayerPrefs.GetString("nombre") + ", piel " + PlayerPrefs.GetInt("piel") + ", TipoGato " + PlayerPrefs.GetInt("TipoGato")
			+ ", nacimiento " + PlayerPrefs.GetInt("nacimiento") + ", puntos " + PlayerPrefs.GetInt("puntos"));
		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Engine.ReleaseKey(KeyCode.Escape);
		if (!CorreHasta("menuini", 10)) { Console.Error.WriteLine("Escape did not load menuini"); return 1; }
		Console.WriteLine("Scene: " + Application.loadedLevelName);
		return 0;
	}
}
